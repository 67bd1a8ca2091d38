/*
 * Shows an upgrade panel when a Version_RequiresDeluxe message arrives, pausing the game and
 * remembering the current panel. OnUpgradeNo and OnUpgradeYes both resume and bring the remembered
 * panel back; Yes also broadcasts Communication_ShowUpgradePage.
 */
using UnityEngine;

public class UpgradeController : MonoBehaviour
{
	
	public UIPanelBase upgradePanel;

	
	private UIPanelManager _panelManager;
	private UIPanelBase _lastPanel;
	
	public UpgradeController ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		_panelManager = UIPanelManager.instance;
		Messenger.AddListener(GameEvents.Version_RequiresDeluxe, RequiresDeluxe);
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener(GameEvents.Version_RequiresDeluxe, RequiresDeluxe);
	}
	
	void RequiresDeluxe()
	{
		Messenger.Broadcast(GameEvents.Game_Pause);
		// Captured before dismissing so either answer can restore it.
		_lastPanel = _panelManager.CurrentPanel;
		_panelManager.DismissImmediate();
		_panelManager.BringIn(upgradePanel);
	}
	
	void OnUpgradeNo()
	{
		Messenger.Broadcast(GameEvents.Game_Resume);
		_panelManager.Dismiss();
		_panelManager.BringInImmediate(_lastPanel);
	}
	
	void OnUpgradeYes()
	{
		Messenger.Broadcast(GameEvents.Game_Resume);
		_panelManager.DismissImmediate();
		_panelManager.BringInImmediate(_lastPanel);
		Messenger.Broadcast(GameEvents.Communication_ShowUpgradePage);
	}
}
