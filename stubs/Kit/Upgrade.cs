// Stand-in for the FPS weapon kit's gun upgrade: a part sold in the store whose effect adds to the
// stats of one gun.
using UnityEngine;

public class Upgrade : MonoBehaviour
{
	public string upgradeName = string.Empty;
	public string upgradeType = string.Empty;
	public Sprite DisplayImage;
	public bool owned;
	public bool applied;
	public float buyPrice;
	public int buyGoldPrice;

	public GunScript gun;
	public float damageAdd;
	public float fireRateAdd;
	public float rangeAdd;
	public float reloadTimeAdd;
	public int ammoPerClipAdd;

	bool m_EffectOn;

	public string GetSaveStr()
	{
		return upgradeName;
	}

	/// <summary>
	/// Puts the effect on the gun unless it is on already; the applied flag does not decide that,
	/// so the gun never gets it twice.
	/// </summary>
	public void ApplyUpgrade()
	{
		if (!m_EffectOn) AddEffect(1);
		m_EffectOn = true;
		applied = true;
	}

	public void RemoveUpgrade()
	{
		if (m_EffectOn) AddEffect(-1);
		m_EffectOn = false;
		applied = false;
	}

	void AddEffect(int theSign)
	{
		gun.damage += theSign * damageAdd;
		gun.fireRate += theSign * fireRateAdd;
		gun.range += theSign * rangeAdd;
		gun.reloadTime += theSign * reloadTimeAdd;
		gun.ammoPerClip += theSign * ammoPerClipAdd;
	}
}
