// Stand-in for the FPS weapon kit's gun: fires at the nearest zombie in range while Fire1 is held,
// spends a round a shot and reloads from its spare clips.
using System.Collections;
using UnityEngine;

public class GunScript : MonoBehaviour
{
	public float damage;
	/// <summary>
	/// Seconds between shots.
	/// </summary>
	public float fireRate;
	public float range;
	public float reloadTime;
	public int ammoPerClip;
	public int clips;
	public int maxClips;
	public float ammoLeft;
	public bool infiniteAmmo;

	bool m_Reloading;
	float m_NextShotTime;

	public GunScript GetPrimaryGunScript()
	{
		return this;
	}

	/// <summary>
	/// One more spare clip, up to maxClips.
	/// </summary>
	public void AddAMMO()
	{
		if (clips < maxClips) clips++;
	}

	/// <summary>
	/// Only the gun in the player's first slot fires, and only while the player is active.
	/// </summary>
	void Update()
	{
		if (PlayerWeapons.PW == null || PlayerWeapons.PW.weapons[0] != gameObject || !PlayerWeapons.playerActive || m_Reloading) return;
		if (InputDB.GetButton("Fire1") && Time.time + 1e-4f >= m_NextShotTime)
		{
			m_NextShotTime = Time.time + fireRate;
			Fire();
		}
		if (!infiniteAmmo && ammoLeft < 1 && clips > 0) StartCoroutine(Reload());
	}

	void Fire()
	{
		if (!infiniteAmmo && ammoLeft < 1) return;
		if (!infiniteAmmo) ammoLeft -= 1;
		EnemyDamageReceiver target = EnemyDamageReceiver.Nearest(PlayerWeapons.player.transform.position, range);
		if (target != null) target.SendMessage("ApplyDamage", damage);
	}

	IEnumerator Reload()
	{
		m_Reloading = true;
		yield return new WaitForSeconds(reloadTime);
		clips--;
		ammoLeft = ammoPerClip;
		m_Reloading = false;
	}

	/// <summary>
	/// Hiding the gun stops a reload under way; it starts again once the gun is shown.
	/// </summary>
	void OnDisable()
	{
		m_Reloading = false;
	}
}
