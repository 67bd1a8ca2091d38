using UnityEngine;

/// <summary>
/// Knows the scene's dialogs; for now the free-bucks / need-points panel.
/// </summary>
public class DialogDirector : MonoBehaviour
{
	public UIPanelBase currencyDialog;

	private static DialogDirector _instance;
	/// <summary>
	/// Found in the scene on first access. If none exists it logs an error and returns null.
	/// </summary>
	public static DialogDirector Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = (DialogDirector)FindObjectOfType(typeof(DialogDirector));
				if (!_instance)
				{
					Debug.LogError("Unable to find DialogDirector!");
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Takes the currency dialog away, only when it is the panel showing.
	/// </summary>
	public void DismissCurrencyDialog()
	{
		UIPanelManager manager = UIPanelManager.instance;
		if (manager != null && currencyDialog != null && manager.CurrentPanel == currencyDialog)
		{
			manager.Dismiss();
		}
	}
}
