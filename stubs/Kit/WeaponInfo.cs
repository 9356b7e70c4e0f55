// Stand-in for the FPS weapon kit's store entry for a gun: its name, prices, picture and upgrades.
using System.Collections.Generic;
using UnityEngine;

public class WeaponInfo : MonoBehaviour
{
	public string gunName = string.Empty;
	public bool owned;
	public Upgrade[] upgrades = new Upgrade[0];
	public int buyPrice;
	public int buyGoldPrice;
	public int ammoPrice;
	public Sprite DisplayImage;

	/// <summary>
	/// Names of the upgrades that were applied at the last updateApplied.
	/// </summary>
	public string[] appliedUpgrades = new string[0];

	public string GetSaveStr()
	{
		return gunName;
	}

	public void updateApplied()
	{
		var names = new List<string>();
		foreach (Upgrade u in upgrades)
			if (u.applied) names.Add(u.upgradeName);
		appliedUpgrades = names.ToArray();
	}
}
