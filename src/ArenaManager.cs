using UnityEngine;
using System;

/// <summary>
/// Arena battles: one every intervalMin minutes, against the opponent picked on the arena board. A win
/// is raised through OnSubmitNewArenaWiner with the place the player takes.
/// </summary>
public class ArenaManager : MonoBehaviour {

	public const int intervalMin = 30;

	public static event Action<string, string, int, int> OnSubmitNewArenaWiner;

	public int OpponentPower;
	public string OpponentName;
	public int OpponentPosition;

	public DateTime LastArenaBattleTime
	{
		get { return new DateTime(long.Parse(PlayerPrefs.GetString("LastArenaBattleTime", "0"))); }
		set { PlayerPrefs.SetString("LastArenaBattleTime", value.Ticks.ToString()); }
	}

	public bool IsCanArenaBattle()
	{
		return (DateTime.Now - LastArenaBattleTime).TotalMinutes >= intervalMin;
	}

	/// <summary>
	/// Refused inside the interval; otherwise keeps the opponent, stamps the time and goes to the
	/// arena.
	/// </summary>
	public void BeginArenaBattle(int thePower, string theName, int thePosition)
	{
		if (!IsCanArenaBattle())
			return;

		OpponentPower = thePower;
		OpponentName = theName;
		OpponentPosition = thePosition;
		LastArenaBattleTime = DateTime.Now;

		LevelStream.LoadLevel("Stage_Arena", false);
	}

	public void ArenaBattleWin(int thePowerValue)
	{
		if (null != OnSubmitNewArenaWiner)
			OnSubmitNewArenaWiner(WP8Utility.WP8Utility.GetDeviceUniqueId(), PlayerEquipManager.GetPlayerName(), thePowerValue, OpponentPosition);
	}
}
