using UnityEngine;

public class HelpSceneController : MonoBehaviour 
{
	public UIPanel helpPanel;
	
	private UIPanelManager _uiPanelManager;
		
	// Use this for initialization
	void Start () 
	{
		_uiPanelManager = UIPanelManager.instance;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only acts while the help panel is current.
		if(_uiPanelManager.CurrentPanel != helpPanel){
			return;
		}
		
		// Any touch or held left mouse button returns to MainPanel; both may fire in one frame.
		if(Input.touchCount > 0) {
			GoBack();
		}
		
		if(Input.GetMouseButton(0)) {
			GoBack();
		}
	}
	
	private void GoBack() {
		UIPanelManager.instance.BringIn("MainPanel");
	}
}
