// In game: levels won and lost, the old spawner, survival, the arena, the HUD and its buttons, the
// in-game offer and the zombies' reactions, through the host's scenes and a player's presses.
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test builds its state through Play, drives a scene with presses, clicks, keys and
	/// waits, then checks UI text under UI Root, saved PlayerPrefs and the manager singletons, and
	/// each one ends with Play.NoErrors.
	/// </summary>
	public class InGameTests
	{
		/// <summary>
		/// The trailing slash lets a child's name be appended straight onto the prefix.
		/// </summary>
		const string Hud = "UI Root/HUD/";

		/// <summary>
		/// Sets and saves the selection through PlayerEquipManager before Play.Go, so the stage
		/// scene starts with the selection already stored; the scene name comes from the stage, so
		/// stage 0 loads Stage_0.
		/// </summary>
		static void Level(int theStage, int theLevel)
		{
			Play.Begin();
			PlayerEquipManager.instance.PlayerSelectedLevel.StageIndex = theStage;
			PlayerEquipManager.instance.PlayerSelectedLevel.LevelIndex = theLevel;
			PlayerEquipManager.instance.SaveLevelSelected();
			Play.Go("Stage_" + theStage);
		}

		[Fact]
		public void LevelWonByHoldingFirePaysTheListedAwardAndOpensTheNext()
		{
			Level(0, 1);
			// Level 1 of stage 0 is checked against award entry 1, so the expected labels and
			// balances come from that entry and not from fixed numbers.
			DataType.LevelAwardData award = Game_Common.LevelsDataManager.LevelAwardDataArray[1];
			// The balances are captured before the win so that the asserts below measure only what
			// the award adds.
			int cash = Play.Cash, gold = Play.Gold;
			// press holds the fire button down rather than clicking it once, so firing goes on
			// until the Success panel opens.
			Play.Run("press " + Hud + "Btn_Fire");
			Play.Until(() => Play.Active("UI Root/Success"));
			// Points that come after the win (a second kill in the same frame) pay nothing more.
			LevelManager.instance.AddPoint(10);
			Assert.Equal(award.CashAward.ToString(), Play.Text("UI Root/Success/Label_Cash"));
			Assert.Equal(award.FirstGoldAward.ToString(), Play.Text("UI Root/Success/Label_Gold"));
			Assert.Equal(award.GameItemNum_1.ToString(), Play.Text("UI Root/Success/Item_1/Label"));
			// For this award the second item slot is expected to stay hidden.
			Assert.False(Play.Active("UI Root/Success/Item_2"));
			Assert.Equal(cash + award.CashAward, Play.Cash);
			Assert.Equal(gold + award.FirstGoldAward, Play.Gold);
			Assert.Equal(award.GameItemNum_1, Game_Common.PlayerDataManager.GetGameItemNum(award.GameItemId_1));
			// Winning unlocks level 2 and stores it as the selected index, which Btn_Next then
			// loads in the same Stage_0 scene.
			Assert.True(Game_Common.LevelsDataManager.IfLevelUnLock(0, 2));
			Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevelIndex"));

			Play.Click("UI Root/Success/Btn_Next");
			Play.Wait(0.2f);
			Assert.Equal("Stage_0", Application.loadedLevelName);
			Assert.Equal(2, PlayerEquipManager.instance.PlayerSelectedLevel.LevelIndex);
			Play.NoErrors();
		}

		[Fact]
		public void LevelLostByWaitingPaysTheScoreAndRestarts()
		{
			Level(0, 0);
			int cash = Play.Cash;
			// Nothing is pressed, so the level runs until the player loses.
			Play.Until(() => Play.Active("UI Root/Fail"));
			Assert.Equal("Score: 0", Play.Text("UI Root/Fail/Label_Score"));
			// A score of 0 still pays 100 cash, the same base that survival adds in score / 10 +
			// 100.
			Assert.Equal("100", Play.Text("UI Root/Fail/Label_Cash"));
			Assert.Equal(cash + 100, Play.Cash);
			// Losing leaves the next level locked.
			Assert.False(Game_Common.LevelsDataManager.IfLevelUnLock(0, 1));

			Play.Click("UI Root/Fail/Btn_Restart");
			Play.Wait(0.2f);
			Assert.Equal("Stage_0", Application.loadedLevelName);
			Assert.False(Play.Active("UI Root/Fail"));
			Play.NoErrors();
		}

		[Fact]
		public void OldSpawnerLevelIsWonByHoldingFireAndHardPaysMore()
		{
			Level(2, 0);
			// Difficulty is written after Level has already loaded Stage_2, so the scene is loaded
			// a second time to read it.
			PlayerPrefs.SetInt("Difficulty", (int)LevelManager.EGameDifficulty.EGD_Hard);
			Play.Go("Stage_2");
			Assert.True(LevelManager.instance.isOldSpawn);
			Play.Run("press " + Hud + "Btn_Fire");
			Play.Until(() => Play.Active("UI Root/Success"));
			Assert.Equal("Score: 40", Play.Text("UI Root/Success/Label_Score"));
			// Hard pays half as much again as award entry 8, in integer arithmetic: a listed 500
			// gives 500 * 3 / 2 = 750, and a listed 333 gives 999 / 2 = 499.
			Assert.Equal((Game_Common.LevelsDataManager.LevelAwardDataArray[8].CashAward * 3 / 2).ToString(), Play.Text("UI Root/Success/Label_Cash"));
			Play.NoErrors();
		}

		[Fact]
		public void SurvivalPaysOnDeathAndHoldsTheExitUntilTheScoreIsSubmitted()
		{
			Play.Begin();
			Play.Go("Stage_Survivor");
			int cash = Play.Cash;
			Assert.Equal("Survivor", Play.Text(Hud + "Label_Message"));
			Play.Run("press " + Hud + "Btn_Fire");
			// Label_HUDPoint shows a kill's points with a leading plus sign.
			Play.Until(() => Play.Active(Hud + "Label_HUDPoint"));
			Assert.StartsWith("+", Play.Text(Hud + "Label_HUDPoint"));
			// The run continues until a zombie carries the boss marker, and then until the Result
			// panel opens.
			Play.Until(() => Commands.Find("Zombie(Clone)/BossSign(Clone)") != null);
			Play.Until(() => Play.Active("UI Root/Result"));
			// The score is parsed from the label after its fixed "Score: " prefix.
			int score = int.Parse(Play.Text("UI Root/Result/Label_Score").Substring("Score: ".Length));
			Assert.True(score > 0);
			// Cash is a tenth of the score, rounded down, plus 100: a score of 250 pays 25 + 100 =
			// 125.
			Assert.Equal((score / 10 + 100).ToString(), Play.Text("UI Root/Result/Label_Cash"));
			Assert.Equal(cash + score / 10 + 100, Play.Cash);

			// The first Btn_Main click stays in Stage_Survivor and opens Submit, so the exit waits
			// until a name is sent.
			Play.Click("UI Root/Result/Btn_Main");
			Assert.Equal("Stage_Survivor", Application.loadedLevelName);
			Assert.True(Play.Active("UI Root/Submit"));
			Play.Run("type UI Root/Submit/Input_PlayerName Zed");
			Play.Click("UI Root/Submit/Btn_Submit");
			Assert.False(Play.Active("UI Root/Submit"));
			Assert.Equal("Zed", FakeLeaderBoard.instance.GetPlayerScore().PlayerName);
			Assert.Equal(score, FakeLeaderBoard.instance.GetPlayerScore().PlayerScore);
			// Once the score has been submitted, the same button loads MainScene.
			Play.Click("UI Root/Result/Btn_Main");
			Play.Wait(0.1f);
			Assert.Equal("MainScene", Application.loadedLevelName);
			Play.NoErrors();
		}

		[Fact]
		public void ArenaWinReachingThePowerTakesThePlaceAndALossDoesNot()
		{
			Play.Begin();
			string won = null;
			// The handler packs name, place and power into one string, so a single assert checks
			// all three, and null means no submission was made.
			ArenaManager.OnSubmitNewArenaWiner += (id, name, power, place) => won = name + "@" + place + ":" + power;
			Game_Common.ArenaManager.BeginArenaBattle(150, "Bot 10", 9);
			Play.Wait(0.2f);
			Assert.Equal("Stage_Arena", Application.loadedLevelName);
			// A battle that has started blocks the next one until the time check allows it again.
			Assert.False(Game_Common.ArenaManager.IsCanArenaBattle());
			Play.Run("press " + Hud + "Btn_Fire");
			Play.Until(() => Play.Active("UI Root/Result"));
			Assert.Equal("You win! Place 9 is yours.", Play.Text("UI Root/Result/Label"));
			// The submitted power is 200, although 150 was passed to BeginArenaBattle.
			Assert.Equal("Player@9:200", won);

			// Setting LastArenaBattleTime to the earliest date lets the second battle start at
			// once.
			Game_Common.ArenaManager.LastArenaBattleTime = System.DateTime.MinValue;
			won = null;
			// Against a power of 100000, with no firing, the battle is lost and the event must
			// stay silent.
			Game_Common.ArenaManager.BeginArenaBattle(100000, "Bot 1", 0);
			Play.Wait(0.2f);
			Play.Until(() => Play.Active("UI Root/Result"));
			Assert.Equal("You lose.", Play.Text("UI Root/Result/Label"));
			Assert.Null(won);
			Play.NoErrors();
		}

		[Fact]
		public void HudShowsHealthAmmoCountsAndTheHitEffect()
		{
			Level(0, 0);
			Play.Wait(2.5f);
			// 12/3 is rounds in the clip over spare clips for the starting M9; one ammo purchase
			// turns it into 12/4.
			Assert.Equal("12/3", Play.Text(Hud + "Label_AMMO"));
			Assert.Equal("3", Play.Text(Hud + "Label_Bomb"));
			Assert.Equal(1f, Play.Find(Hud + "HP").GetComponent<UISprite>().fillAmount);
			PlayerWeapons.player.SendMessage("ApplyDamage", 25f);
			Play.Wait(0.1f);
			// 25 damage takes the fill from 1 to 0.75, a quarter of the bar.
			Assert.Equal(0.75f, Play.Find(Hud + "HP").GetComponent<UISprite>().fillAmount);
			Assert.True(Play.Active(Hud + "RedWindow"));
			// The hurt overlay is already fading, and the red window is gone by 1.2 s after the
			// hit.
			Assert.True(Play.Find(Hud + "RedWindow/Hurt").GetComponent<UISprite>().color.a < 1);
			Play.Wait(1.1f);
			Assert.False(Play.Active(Hud + "RedWindow"));
			Play.NoErrors();
		}

		[Fact]
		public void BombAndHealSpendTheirCounts()
		{
			Level(0, 0);
			Play.Click(Hud + "Btn_Bomb");
			// One bomb of the starting three is spent, the count is saved to BombNum, and
			// Bomb(Clone) is placed at z = 3, checked to three decimals.
			Assert.Equal("2", Play.Text(Hud + "Label_Bomb"));
			Assert.Equal(2, PlayerPrefs.GetInt("BombNum"));
			Assert.NotNull(Commands.Find("Bomb(Clone)"));
			Assert.Equal(3f, Commands.Find("Bomb(Clone)").transform.position.z, 3);

			PlayerHealth.singleton.health = 20;
			Play.Click(Hud + "Btn_Heal");
			// A heal restores health to 100 and takes the count from 3 to 2.
			Assert.Equal(100f, PlayerHealth.singleton.health);
			Assert.Equal("2", Play.Text(Hud + "Label_Heal"));
			// With HealOwnedNum at 0 the button has no effect, so health stays at 20.
			StoreManager.instance.HealOwnedNum = 0;
			PlayerHealth.singleton.health = 20;
			Play.Click(Hud + "Btn_Heal");
			Assert.Equal(20f, PlayerHealth.singleton.health);
			Play.NoErrors();
		}

		[Fact]
		public void AimTogglesAndTheGunSwitchEquipsAnOwnedGun()
		{
			Play.Begin();
			// AK47 is owned before the scene loads, so it appears second in the switch list.
			PlayerPrefs.SetInt("Weapon_AK47_Owned", 1);
			Play.Go("Stage_0");
			Play.Wait(2.5f);
			Play.Click(Hud + "Btn_Aim");
			Assert.True(Play.Active(Hud + "Aim"));
			Play.Click(Hud + "Btn_SwitchGun");
			// Opening the switch panel closes the aim view and stops camera rotation until a gun
			// is chosen.
			Assert.False(Play.Active(Hud + "Aim"));
			Assert.False(MobileInputManager.instance.bCanRotate);
			// #2 selects the second clone that carries the same name.
			Assert.Equal("AK47", Play.Text("UI Root/SwitchGun/Grid/GunItem(Clone)#2/Label_Name"));
			Play.Click("UI Root/SwitchGun/Grid/GunItem(Clone)#2");
			Assert.False(Play.Active("UI Root/SwitchGun"));
			Assert.True(MobileInputManager.instance.bCanRotate);
			// The chosen gun replaces slot 0 and is saved as the equipped weapon.
			Assert.Equal("AK47", PlayerWeapons.PW.weapons[0].name);
			Assert.Equal("AK47", PlayerEquipManager.instance.GetEquipedWeaponName());
			Play.NoErrors();
		}

		[Fact]
		public void AmmoIsBoughtInGameUntilTheClipsAreFull()
		{
			Level(0, 0);
			Play.Wait(2.5f);
			int cash = Play.Cash;
			Play.Click(Hud + "Btn_BulletBuy");
			// One purchase costs 100 cash and adds a clip, so 12/3 becomes 12/4, saved under
			// Weapon_M9_Clips.
			Assert.Equal("12/4", Play.Text(Hud + "Label_AMMO"));
			Assert.Equal(cash - 100, Play.Cash);
			Assert.Equal(4, PlayerPrefs.GetInt("Weapon_M9_Clips"));
			// With six clips the next press leaves cash unchanged.
			PlayerWeapons.PW.weapons[0].GetComponent<GunScript>().clips = 6;
			Play.Click(Hud + "Btn_BulletBuy");
			Assert.Equal(cash - 100, Play.Cash);
			Play.NoErrors();
		}

		[Fact]
		public void InGameOfferSellsAGunForGoldElseOpensTheGoldShop()
		{
			Level(0, 0);
			Play.Wait(2.5f);
			Play.Click(Hud + "Btn_Offer");
			// The first offer is one M1911 for 8 gold, which leaves 2 of the starting 10.
			Assert.Equal("x 1", Play.Text("UI Root/Offer/Label_GoodNum"));
			Assert.Equal("8", Play.Text("UI Root/Offer/Btn_Buy/Label"));
			Play.Click("UI Root/Offer/Btn_Buy");
			Assert.True(StoreManager.instance.GetWIBySaveStr("M1911").owned);
			Assert.Equal(2, Play.Gold);
			Assert.False(Play.Active("UI Root/GoldShop"));

			// With 2 gold left the next purchase opens the gold shop in place of the offer, and
			// Btn_Later there brings the offer back.
			Play.Click(Hud + "Btn_Offer");
			Play.Click("UI Root/Offer/Btn_Buy");
			Assert.True(Play.Active("UI Root/GoldShop"));
			Assert.False(Play.Active("UI Root/Offer"));
			Play.Click("UI Root/GoldShop/Btn_Later");
			Assert.True(Play.Active("UI Root/Offer"));
			Play.Click("UI Root/Offer/Btn_Later");
			Assert.False(Play.Active("UI Root/Offer"));
			Play.NoErrors();
		}

		[Fact]
		public void OfferSellsBombsOrHealsWhenNoDearerGunIsLeft()
		{
			Play.Begin();
			// With these five guns owned, the offer falls back to five bombs or five heals.
			foreach (string gun in new[] { "M1911", "AK47", "FAL", "MAS-36", "MK11" }) PlayerPrefs.SetInt("Weapon_" + gun + "_Owned", 1);
			// Gold goes from 10 to 20, the base for the balance check after the purchase.
			PlayerDataManager.MoneyManager.AddGold(10);
			Play.Go("Stage_0");
			Play.Click(Hud + "Btn_Offer");
			Assert.Equal("x 5", Play.Text("UI Root/Offer/Label_GoodNum"));
			// The offered good is read from the sprite name, and its unit price is chosen to
			// match.
			string good = Play.Find("UI Root/Offer/Good").GetComponent<UI2DSprite>().sprite2D.name;
			int price = good == "Bomb" ? StoreManager.instance.BombGoldPrice : StoreManager.instance.HealGoldPrice;
			Assert.Equal((5 * price).ToString(), Play.Text("UI Root/Offer/Btn_Buy/Label"));
			Play.Click("UI Root/Offer/Btn_Buy");
			Assert.Equal(20 - 5 * price, Play.Gold);
			// Five bought on top of the starting three gives 8.
			Assert.Equal("8", Play.Text(Hud + (good == "Bomb" ? "Label_Bomb" : "Label_Heal")));
			Play.NoErrors();
		}

		[Fact]
		public void WeaponComesWithItsUpgradesAndStrengthening()
		{
			Play.Begin();
			// The scope's owned and applied flags and two strengthen steps are stored before the
			// scene loads the gun.
			PlayerPrefs.SetInt("Weapon_Config_M9_Scope_Owned", 1);
			PlayerPrefs.SetInt("Weapon_Config_M9_Scope_Applied", 1);
			Game_Common.PlayerDataManager.WeaponStrengthen("M9", 1);
			Game_Common.PlayerDataManager.WeaponStrengthen("M9", 1);
			Play.Go("Stage_0");
			Play.Wait(1.1f);
			GunScript gun = PlayerWeapons.PW.weapons[0].GetComponent<GunScript>();
			// Range 60 is M9's 40 plus the scope's 20, and damage 12 is M9's 10 after the two
			// strengthen calls.
			Assert.Equal(60f, gun.range);
			Assert.Equal(12f, gun.damage);
			Assert.Equal("Scope", StoreManager.instance.GetWIBySaveStr("M9").appliedUpgrades[0]);
			Play.NoErrors();
		}

		[Fact]
		public void ZombiesAnimateSoundAndScore()
		{
			Level(0, 0);
			// Waits for the first zombie, with 5 passed as the limit.
			Play.Until(() => Commands.Find("Zombie(Clone)") != null, 5);
			GameObject zombie = Commands.Find("Zombie(Clone)");
			Assert.Equal("zombie_spawn", zombie.GetComponent<AudioSource>().played[0].name);
			// After its attack the zombie is back to walking within 0.6 s.
			Play.Until(() => zombie.GetComponent<Animation>().playing == "attack", 20);
			Assert.Contains(zombie.GetComponent<AudioSource>().played, c => c.name == "zombie_attack");
			Play.Wait(0.6f);
			Assert.Equal("walk", zombie.GetComponent<Animation>().playing);
			// A stun during an attack keeps the hurt clip past the attack's end, until the stun is over.
			zombie.SendMessage("EnemyAttack");
			Play.Wait(0.3f);
			zombie.SendMessage("ApplyDamage", 1f);
			Assert.Equal("hurt", zombie.GetComponent<Animation>().playing);
			// The hurt clip is still playing 0.24 s after the hit, and walk has returned 0.1 s
			// later.
			Play.Wait(0.24f);
			Assert.Equal("hurt", zombie.GetComponent<Animation>().playing);
			Play.Wait(0.1f);
			Assert.Equal("walk", zombie.GetComponent<Animation>().playing);
			zombie.SendMessage("ApplyDamage", 100f);
			Play.Wait(0.1f);
			// 100 damage destroys the zombie, and Unity's overloaded == reports a destroyed object
			// as null.
			Assert.True(zombie == null);
			Play.Run("press " + Hud + "Btn_Fire");
			Play.Until(() => Play.Active("UI Root/Success"));
			Assert.Equal("Score: 20", Play.Text("UI Root/Success/Label_Score"));
			Play.NoErrors();
		}

		[Fact]
		public void TestButtonsQKeyAndTouchLook()
		{
			Level(0, 0);
			Play.Wait(2.5f);
			PlayerHealth.singleton.health = 50;
			Play.Click(Hud + "Btn_TestHeal");
			// Btn_TestHeal adds 10 health, so 50 becomes 60.
			Assert.Equal(60f, PlayerHealth.singleton.health);
			Play.Click(Hud + "Btn_TestEquip");
			Assert.Equal("M9", PlayerWeapons.PW.weapons[0].name);

			// The Q key puts AK47 in slot 0 and saves it as equipped, and M9's object is inactive
			// 1.1 s later.
			Play.Run("key Q");
			Assert.Equal("AK47", PlayerWeapons.PW.weapons[0].name);
			Assert.Equal("AK47", PlayerEquipManager.instance.GetEquipedWeaponName());
			Play.Wait(1.1f);
			Assert.False(StoreManager.instance.GetWIBySaveStr("M9").gameObject.activeSelf);

			// touch feeds the look axes as movement times frame time: 10 gives 10 * FrameTime on
			// Mouse X and -5 gives -5 * FrameTime on Mouse Y, checked to four decimals.
			Play.Run("touch 10 -5");
			Assert.Equal(10 * Commands.FrameTime, InputDB.GetAxis("Mouse X"), 4);
			Assert.Equal(-5 * Commands.FrameTime, InputDB.GetAxis("Mouse Y"), 4);
			Play.NoErrors();
		}
	}
}
