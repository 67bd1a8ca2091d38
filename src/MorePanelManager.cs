/*
 * Runs the "more" menu panel. Start caches the panel manager, the version and bucks texts and the
 * main panel, then hooks the "Bring In Forward" transition. Each time that transition ends, the
 * app version and current bucks are written. The click handlers switch to the help screen or the
 * main panel, or call the currency and company-page services.
 */
using UnityEngine;

public class MorePanelManager : MonoBehaviour 
{
	public UIPanel morePanel;
	
	private 	UIPanelManager 		_panelManager;
	private		SpriteText 			_versionText;
	private 	SpriteText 			_bucksText;
	private 	UIPanel				_mainPanel;

	// Use this for initialization
	void Start () 
	{
		_panelManager = UIPanelManager.instance;
		
		_versionText = Common.FindSpriteText("VersionText");
		_bucksText = Common.FindSpriteText("BucksText");
		_mainPanel = Common.FindComponent<UIPanel>("MainPanel");
		
		transEndDelegate	= new EZTransition.OnTransitionEndDelegate(TransitionComplete);
		morePanel.GetTransition("Bring In Forward").AddTransitionEndDelegate(transEndDelegate);
	}
	
	protected EZTransition.OnTransitionEndDelegate 	transEndDelegate;
	
	private void TransitionComplete(EZTransition transition) {

		// The texts refresh on every arrival, so a bucks change made elsewhere shows the next time
		// the panel comes in.
		if(_versionText != null) {
			_versionText.Text = "v." + AppInfoHelper.GetVersion();
		}
		
		if(_bucksText != null) {
			_bucksText.Text = "Bucks:" + VirtualCurrencyManager.Instance.CurrentBucks; 
		} else {
			Debug.LogError("Can't find BucksText");
		}
	}
	
	private void OnHelpClick() {
		// The current panel is cleared immediately before the help screen is brought in.
		_panelManager.DismissImmediate();
		_panelManager.BringIn("HelpScreen");
	}
	
	private void OnRedeemClick() {
		NativeXUtils.Instance.RedeemCurrency();
	}
	
	private void OnGetFreeClick() {
		NativeXUtils.Instance.ShowOfferWall();
	}
	
	private void OnAboutClick() {
		Messenger.Broadcast(GameEvents.Communication_ShowCompanyPage);
	}
	
	private void OnCloseClick()	{
		_panelManager.BringIn(_mainPanel);
	}
}
