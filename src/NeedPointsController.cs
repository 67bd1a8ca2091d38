/*
 * Responds to a points-required message by pausing the game, remembering and dismissing the
 * current panel, and bringing in the more-points panel, whose OK action opens the offer wall.
 */
using UnityEngine;

public class NeedPointsController : MonoBehaviour
{
	public UIPanelBase morePointsPanel;
	
	private UIPanelManager _panelManager;
	private UIPanelBase _lastPanel;
	
	private void Start()
	{
		_panelManager = UIPanelManager.instance;
		
		Messenger.AddListener(GameEvents.Points_Required,new Callback(RequiresPoints));

	}

	private void OnDestroy()
	{
		Messenger.RemoveListener(GameEvents.Points_Required, new Callback (RequiresPoints));
	}

	private void RequiresPoints()
	{
		Messenger.Broadcast(GameEvents.Game_Pause);
		
	
		_lastPanel = _panelManager.CurrentPanel;
		
		_panelManager.DismissImmediate();
		
		_panelManager.BringIn(morePointsPanel);
	}

	private void OnOK()
	{
		NativeXUtils.Instance.ShowOfferWall();
	}


}
