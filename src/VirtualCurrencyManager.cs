/// <summary>
/// The player's bucks. The stored total lives in PrefsManager; this also counts what the current
/// game earned, from pins and from bonuses, until the next new game.
/// </summary>
public class VirtualCurrencyManager
{
	private static VirtualCurrencyManager _instance;
	public static VirtualCurrencyManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new VirtualCurrencyManager();
			}
			return _instance;
		}
	}

	private VirtualCurrencyManager()
	{
		Messenger.AddListener(GameEvents.Game_NewGame, ResetGameBucks);
	}

	public int CurrentBucks
	{
		get { return PrefsManager.GetTotalBucks(); }
	}

	public int CurrentGameBucks { get; private set; }
	public int CurrentBonusBucks { get; private set; }

	public void AddBucks(int amount)
	{
		PrefsManager.AddBucks(amount);
		CurrentGameBucks += amount;
		Messenger<int>.Broadcast(GameEvents.Bucks_Added, amount);
	}

	public void AddBonusBucks(int amount)
	{
		PrefsManager.AddBucks(amount);
		CurrentBonusBucks += amount;
		Messenger<int>.Broadcast(GameEvents.Bucks_Added, amount);
	}

	private void ResetGameBucks()
	{
		CurrentGameBucks = 0;
		CurrentBonusBucks = 0;
	}
}
