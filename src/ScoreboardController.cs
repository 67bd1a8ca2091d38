/*
 * Drives the on-screen scoreboard: lays out the ten frame cards to span the screen width and shows
 * the player's virtual currency total. Start subscribes to currency, new-game, pin and bonus
 * messages, then lays out the cards and draws the total once. Handlers for strikes, spares and
 * fallen pins award currency through VirtualCurrencyManager before redrawing. OnDestroy removes
 * the same listeners.
 */
using UnityEngine;

public class ScoreboardController : MonoBehaviour
{
	private ScoreManager _scoreMgr;
	private SpriteText _totalScoreSprite;

	// Use this for initialization
	void Start ()
	{
		_scoreMgr = ScoreManager.Instance;
		if (_scoreMgr == null)
		{
			Debug.LogError ("ScoreManager:Not Found");
		}
		// Requires an object named TotalScoreNumber with a SpriteText; if Find returns null this
		// line throws.
		_totalScoreSprite = GameObject.Find ("TotalScoreNumber").GetComponent<SpriteText>();
		
		
		//listen for bonus notifications
		Messenger<int>.AddListener(GameEvents.Bucks_Added, UpdateBucks);	
		Messenger<int>.AddListener(GameEvents.Bucks_Removed, UpdateBucks);	
		Messenger.AddListener(GameEvents.Game_NewGame, UpdateBucks);	
		Messenger<int>.AddListener(GameEvents.Pin_Fell, PinDown);
		
		
		Messenger.AddListener(GameEvents.Pin_Spare, SpareHit);
		Messenger.AddListener(GameEvents.Pin_AnyStrike, StrikeHit);
		
		LayoutScoreCards();
		UpdateBucks();
	}
	


	void OnDestroy()
	{
		Messenger<int>.RemoveListener(GameEvents.Bucks_Added, UpdateBucks);	
		Messenger<int>.RemoveListener(GameEvents.Bucks_Removed, UpdateBucks);	
		Messenger.RemoveListener(GameEvents.Game_NewGame, UpdateBucks);	
		Messenger<int>.RemoveListener(GameEvents.Pin_Fell, PinDown);
		Messenger.RemoveListener(GameEvents.Pin_Spare, SpareHit);
		Messenger.RemoveListener(GameEvents.Pin_AnyStrike, StrikeHit);

	}
	
	void LayoutScoreCards()
	{
		float totalWidth =0;
		float lessOverlap =0;
		float localWidthX =0;
		float overlap = 0.1f;
		GameObject lastObject = null;
		
		//space the cards
		for(int i=2; i<10; i++)
		{
			// Frames 2 to 9 go to local x = (width − overlap) × (i − 1), each using its own scaled
			// mesh width; width 1 and overlap 0.1 put Frame02 at 0.9 and Frame09 at 7.2. A missing
			// frame ends the whole method, skipping the scaling below.
			string baseFramePath = string.Format("Frames/Frame{0:0#}", i);
			lastObject = GameObject.Find(baseFramePath);
			if(lastObject == null)
			{
				return;	
			}			
			Mesh mesh = lastObject.GetComponent<MeshFilter>().mesh;
			localWidthX = mesh.bounds.size.x * lastObject.transform.localScale.x;		
			lessOverlap = localWidthX - overlap;
			Common.MoveLocalX(lastObject, lessOverlap * (i-1));
		}
		
		//now frame 10
		totalWidth = (localWidthX) * 9 - overlap*8;
		// totalWidth treats all nine standard cards as Frame09's width: 9 × 1 − 8 × 0.1 = 8.2 for
		// width 1.
		GameObject last10 = GameObject.Find("Frames/Frame10");
		Mesh mesh10 = last10.GetComponent<MeshFilter>().mesh;
		float localWidth10 = mesh10.bounds.size.x * last10.transform.localScale.x;		
		// Offset from Frame09 is half the previous step plus half Frame10's width, less the
		// overlap; with width 1 and Frame10 width 2 that is 0.45 + 1 − 0.1 = 1.35, placing Frame10
		// at 8.55, and totalWidth becomes 10.2.
		lessOverlap = lessOverlap/2+localWidth10/2 - overlap;
		Common.MoveLocalX(last10, lastObject.transform.localPosition.x+lessOverlap);
		totalWidth += localWidth10;

		//Determine the transform for the whole scoreboard to match the screen
		GameObject frames = GameObject.Find ("Frames");
		GameObject uiCam = GameObject.Find("UICamera");
		if(uiCam == null)
		{
			return;	
		}
		Camera theCamera = uiCam.GetComponent<Camera>();
		
		Vector3 upperRight = theCamera.WorldToScreenPoint(new Vector3(totalWidth, 0, 0));
		Vector3 cameraWorld = theCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		float worldScreenHeight = theCamera.orthographicSize * 2f / theCamera.pixelHeight;
		// Horizontal factor that makes totalWidth span the screen; e.g. 0.01 world units per pixel
		// × 1024 pixels / 10.2 ≈ 1.004. Only x is scaled.
		float widthScale = worldScreenHeight * Screen.width / totalWidth;	// same on both sides.
		
		Debug.Log("Pixels to world:"+ widthScale);
		frames.transform.localScale = new Vector3(
			(widthScale) * frames.transform.localScale.x,
			frames.transform.localScale.y,
			frames.transform.localScale.z);
			
		// Shifts the row left by half its scaled width minus half the first card's; with
		// totalWidth 10.2, card width 1 and factor 1, dx is −4.6.
		float dx =(totalWidth * widthScale/2 - (localWidthX * widthScale/2))*-1;
		frames.transform.position = new Vector3(dx, frames.transform.position.y, frames.transform.position.z);
	}
	
	void StrikeHit()
	{
		Debug.Log("ScoreboardController::StrikeHit");
		// Strikes and spares add CommerceSettings bonuses while each fallen pin adds one buck;
		// each handler redraws right away.
		VirtualCurrencyManager.Instance.AddBonusBucks(CommerceSettings.StrikeBonus);
		UpdateBucks();
	}
	
	void SpareHit()
	{
		Debug.Log("ScoreboardController::SpareHit");
		VirtualCurrencyManager.Instance.AddBonusBucks(CommerceSettings.SpareBonus);
		UpdateBucks();
	}
	
	void PinDown(int pinNumber)
	{
		VirtualCurrencyManager.Instance.AddBucks(1);
		UpdateBucks();
	}
	
	void UpdateBucks()
	{
		UpdateBucks(-1);
	}
	void UpdateBucks(int bucks)
	{
		// The argument is ignored; the text always comes from CurrentBucks, passed to
		// Common.FormatCost with 1000000 as its second argument.
		_totalScoreSprite.Text = Common.FormatCost( VirtualCurrencyManager.Instance.CurrentBucks, 1000000);
	}
}
