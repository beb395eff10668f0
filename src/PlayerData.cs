/*
 * Holds player currency, weapon and stat values as a Unity ScriptableObject asset edited in the
 * inspector; Range attributes only limit the inspector sliders and are not enforced when code
 * writes these fields.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerData : ScriptableObject {

	[Header("Game Settings")]
	public int playerCurrency;

	public int selectedWeaponNumber;

	public string playerName = "Player";

	public string[] weaponNames;
	public int[] weaponPrice;
	public int [] upgradeWeaponPrice;
	public bool[] weaponUnlocked;

	[Range(0.0f, 1f)]
	public float playerEnergy;
	[Range(0, 100)]
	public int playerLevel;
	/// <summary>
	/// On an array field, Range gives each element its own 0 to 9 slider.
	/// </summary>
	[Range(0, 9)]
	public int[] weaponRange;
	[Range(0, 9)]
	public int[] weaponDamage;
	[Range(0, 9)]
	public int[] weaponFireRate;
	[Range(0, 9)]
	public int[] weaponAmmo;

	public int upgradePlayerPrice;
	[Range(0, 9)]
	public int playerHealth;
	[Range(0, 9)]
	public int playerThrist;
	[Range(0, 9)]
	public int playerHunger;
	[Range(0, 9)]
	public int playerRestore;
}
