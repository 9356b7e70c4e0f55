using UnityEngine;

/// <summary>
/// The object kept across scenes that holds the game's managers; each static property returns the
/// manager component on that object, or null when there is no instance.
/// </summary>
public class Game_Common : MonoBehaviour {

	public static Game_Common instance;

	/// <summary>
	/// Order matters: the player data reads the item table, and the levels read the player's money.
	/// </summary>
	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		DataManager.Init();
		PlayerDataManager.Init();
		LevelsDataManager.Init();
	}

	static T Get<T>()
	{
		return null != instance ? instance.GetComponent<T>() : default(T);
	}

	public static DataManager DataManager
	{
		get { return Get<DataManager>(); }
	}

	public static PlayerDataManager PlayerDataManager
	{
		get { return Get<PlayerDataManager>(); }
	}

	public static LevelsDataManager LevelsDataManager
	{
		get { return Get<LevelsDataManager>(); }
	}

	public static WeaponSystemManager WeaponSystemManager
	{
		get { return Get<WeaponSystemManager>(); }
	}

	public static AudioManager AudioManager
	{
		get { return Get<AudioManager>(); }
	}

	public static ArenaManager ArenaManager
	{
		get { return Get<ArenaManager>(); }
	}

	public static RandomShopSystemManager RandomShopSystemManager
	{
		get { return Get<RandomShopSystemManager>(); }
	}
}
