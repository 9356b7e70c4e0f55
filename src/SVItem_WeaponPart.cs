/*
 * Carries one upgrade and its weapon info on a part-list item for click handlers.
 */
using UnityEngine;

public class SVItem_WeaponPart : MonoBehaviour 
{
	public Upgrade UpgradeJS;
	public WeaponInfo WeaponInfoJS;
}
