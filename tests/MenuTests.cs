/*
 * Drives the main menu through the Play base class: Open starts it, first running an optional
 * setup that seeds PlayerPrefs, Restart opens it again on what was saved, and clicks call
 * Menu_Manager's methods to browse weapons, levels and sub-levels, to buy and upgrade, to spend
 * energy and to change settings. Each test reads the outcome back from UI texts, sliders, image
 * fills, shown objects and PlayerPrefs, and a Restart inside a test checks that a change was saved
 * and not only held in memory. Without setup the player has 100 cash, full energy, the Hunting
 * Rifle and Forest.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void OpeningTheMenuShowsTheWeaponLevelLocksEnergyAndCash()
    {
        // With no saved prefs only sub-level 0 is open, and the starting 100 cash is written to
        // PlayerPrefs, not just shown.
        Open();
        Assert.Equal("MainMenu", Scene);
        Assert.Equal("Hunting Rifle", Text("m_WeaponNameText"));
        Assert.Equal("Select Weapon", Text("m_SelectWeaponText"));
        Assert.Equal("Forest", Text("m_LevelNameText"));
        Assert.Equal("Select Level", Text("m_SelectLevelText"));
        Assert.True(Shown("subLevelUnlockButtons0"));
        Assert.True(Shown("subLevelLocks1"));
        Assert.Equal(1, Fill("m_PlayerEnergy"));
        Assert.Equal("100", Text("m_PlayerCurrencyText"));
        Assert.Equal(100, PlayerPrefs.GetInt("Currency"));
    }

    [Fact]
    public void OpeningTheMenuRestoresTheSavedProgress()
    {
        Open(() =>
        {
            // Savanna unlocked with Level Number 1 selects it, Savanna1 opens its sub-level 1, and
            // weapon 1, the Shotgun, owned and selected, shows its seeded ammo level of 3.
            PlayerPrefs.SetInt("Savanna", 1);
            PlayerPrefs.SetInt("Level Number", 1);
            PlayerPrefs.SetInt("Savanna1", 1);
            PlayerPrefs.SetInt("Shotgun", 1);
            PlayerPrefs.SetInt("Weapon Number", 1);
            PlayerPrefs.SetInt("weaponAmmo1", 3);
            PlayerPrefs.SetInt("weaponRange0", 2);
            PlayerPrefs.SetInt("PlayerHealthUpgrade", 4);
            PlayerPrefs.SetInt("Currency", 250);
            PlayerPrefs.SetFloat("PlayerEnergy", 0.4f);
        });
        Assert.Equal("Shotgun", Text("m_WeaponNameText"));
        Assert.Equal("Select Weapon", Text("m_SelectWeaponText"));
        Assert.Equal(3, Value("m_AmmoSlider"));
        Assert.Equal("Savanna", Text("m_LevelNameText"));
        Assert.Equal("Select Level", Text("m_SelectLevelText"));
        Assert.True(Shown("subLevelUnlockButtons1"));
        Assert.True(Shown("subLevelLocks2"));
        Assert.Equal(4, Value("m_HealthSlider"));
        Assert.Equal("250", Text("m_PlayerCurrencyText"));
        // 0.4 saved, and the first refill tick adds 0.2.
        Assert.Equal(0.6, Fill("m_PlayerEnergy"), 3);
        // Each weapon keeps its own upgrade keys: stepping back to weapon 0, the Hunting Rifle,
        // shows the range of 2 seeded under weaponRange0.
        Do("click Menu_Manager.PreviousWeapon");
        Assert.Equal(2, Value("m_RangeSlider"));
    }

    [Fact]
    public void BrowsingWeaponsWrapsShowsPricesAndSavesTheUnlockedOne()
    {
        Open(() => PlayerPrefs.SetInt("Shotgun", 1));
        // Weapons go Hunting Rifle (0), Shotgun (1), Sniper (2). Only an owned weapon is stored as
        // Weapon Number, so the locked Sniper at $800 shows its model and buy button but leaves
        // the number at 1.
        Do("click Menu_Manager.NextWeapon");
        Assert.Equal("Shotgun", Text("m_WeaponNameText"));
        Assert.Equal("Select Weapon", Text("m_SelectWeaponText"));
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon Number"));
        Do("click Menu_Manager.NextWeapon");
        Assert.Equal("$800", Text("m_SelectWeaponText"));
        Assert.True(Shown("m_BuyWeaponButton"));
        Assert.True(Shown("weaponsModels2"));
        Assert.False(Shown("weaponsModels1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon Number"));
        // Next from the last weapon wraps to the first, and Previous from the first wraps to the
        // last.
        Do("click Menu_Manager.NextWeapon");
        Assert.Equal("Hunting Rifle", Text("m_WeaponNameText"));
        Do("click Menu_Manager.PreviousWeapon");
        Assert.Equal("Sniper", Text("m_WeaponNameText"));
    }

    [Fact]
    public void BuyingAWeaponTakesItsPriceOrSaysNotEnoughCash()
    {
        Open();
        // The Shotgun costs $300, so with the default 100 cash the buy shows m_NotEnoughCash and
        // not the confirm window.
        Do("click Menu_Manager.NextWeapon", "click Menu_Manager.BuyWeapon");
        Assert.Equal("Buy Shotgun\nfor\n$300", Text("m_BuyWeaponText"));
        Assert.True(Shown("m_NotEnoughCash"));
        Assert.False(Shown("m_WeaponBuyConfirmWindow"));

        // A second Open with 1000 cash starts fresh. Confirming leaves 1000 − 300 = 700, and after
        // Restart the Shotgun is still owned and the cash is still 700.
        Open(() => PlayerPrefs.SetInt("Currency", 1000));
        Do("click Menu_Manager.NextWeapon", "click Menu_Manager.BuyWeapon");
        Assert.True(Shown("m_WeaponBuyConfirmWindow"));
        Do("click Menu_Manager.ConfirmBuyWeapon");
        Assert.Equal("700", Text("m_PlayerCurrencyText"));
        Assert.Equal("Select Weapon", Text("m_SelectWeaponText"));
        Restart();
        Do("click Menu_Manager.NextWeapon");
        Assert.Equal("Select Weapon", Text("m_SelectWeaponText"));
        Assert.Equal("700", Text("m_PlayerCurrencyText"));
    }

    [Fact]
    public void AWeaponUpgradeIsBoughtKeptAndItsButtonHidesAtNine()
    {
        // The damage slider shows the 8 seeded under weaponReloadingTime0, so one $50 damage
        // upgrade lifts it to 9, the level at which m_UpgradeDamage hides.
        Open(() => PlayerPrefs.SetInt("weaponReloadingTime0", 8));
        Assert.True(Shown("m_UpgradeDamage"));
        Do("click Menu_Manager.Button_Damage");
        Assert.Equal("Upgrade Damage\nfor\n$50", Text("m_WeaponUpgradeConfirmText"));
        Assert.True(Shown("m_WeaponUpgradesConfirmWindow"));
        Do("click Menu_Manager.Button_AcceptUpgrade");
        Assert.Equal(9, Value("m_DamageSlider"));
        Assert.False(Shown("m_UpgradeDamage"));
        // An ammo upgrade for another $50 spends the rest (100 − 50 − 50 = 0), so Range then meets
        // m_NotEnoughCash.
        Do("click Menu_Manager.Button_Ammo", "click Menu_Manager.Button_AcceptUpgrade");
        Assert.Equal(1, Value("m_AmmoSlider"));
        Assert.Equal("0", Text("m_PlayerCurrencyText"));
        Do("click Menu_Manager.Button_Range");
        Assert.True(Shown("m_NotEnoughCash"));
        Restart();
        Assert.Equal(9, Value("m_DamageSlider"));
        Assert.Equal(1, Value("m_AmmoSlider"));
    }

    [Fact]
    public void PlayerUpgradesCostThePlayerPriceAndAreKept()
    {
        Open(() => PlayerPrefs.SetInt("Currency", 1000));
        // Each player upgrade costs $60, so the four bought here take 1000 down to 760.
        Do("click Menu_Manager.Button_Health");
        Assert.Equal("Increase Health\nfor\n$60", Text("m_PlayerUpgradeConfirmText"));
        Assert.True(Shown("m_PlayerUpgradesConfirmWindow"));
        Do("click Menu_Manager.Button_AcceptPlayerUpgrade",
            "click Menu_Manager.Button_Hunger", "click Menu_Manager.Button_AcceptPlayerUpgrade",
            "click Menu_Manager.Button_Thirst", "click Menu_Manager.Button_AcceptPlayerUpgrade",
            "click Menu_Manager.Button_Restore", "click Menu_Manager.Button_AcceptPlayerUpgrade");
        Assert.Equal("760", Text("m_PlayerCurrencyText"));
        Restart();
        // After the restart each player stat is at 1 while the four weapon stats are still 0:
        // player upgrades leave weapon upgrade levels untouched.
        foreach (var slider in new[] { "m_HealthSlider", "m_HungerSlider", "m_ThirstSlider", "m_RestoreSlider" })
            Assert.Equal(1, Value(slider));
        foreach (var slider in new[] { "m_AmmoSlider", "m_FireRateSlider", "m_RangeSlider", "m_DamageSlider" })
            Assert.Equal(0, Value(slider));
    }

    [Fact]
    public void BrowsingLevelsWrapsAndSetsEachGameType()
    {
        Open();
        // Levels go Forest (Hunt), Savanna (Survive, locked, $500), Mountains (Campign). Stepping
        // onto a level sets levelData.gameType even while that level is locked.
        Do("click Menu_Manager.NextLevel");
        Assert.Equal("Savanna", Text("m_LevelNameText"));
        Assert.Equal("$500", Text("m_SelectLevelText"));
        Assert.True(Shown("m_LevelLockUI"));
        Assert.True(Shown("levelImages1"));
        Assert.Equal(GameType.Type.Survive, Scenes.levelData.gameType.gameType);
        // Two steps back from Savanna wrap past Forest to Mountains, the last level. Next from
        // there wraps to Forest, which is unlocked, so its button says Select Level.
        Do("click Menu_Manager.PreviousLevel", "click Menu_Manager.PreviousLevel");
        Assert.Equal("Mountains", Text("m_LevelNameText"));
        Assert.Equal(GameType.Type.Campign, Scenes.levelData.gameType.gameType);
        Do("click Menu_Manager.NextLevel");
        Assert.Equal("Select Level", Text("m_SelectLevelText"));
        Assert.Equal(GameType.Type.Hunt, Scenes.levelData.gameType.gameType);
    }

    [Fact]
    public void UnlockingALevelTakesItsPriceOrSaysNotEnoughCash()
    {
        Open();
        // Savanna's unlock costs $500, more than the default 100 cash.
        Do("click Menu_Manager.NextLevel", "click Menu_Manager.UnlockLevel");
        Assert.Equal("Unlock Savanna\nfor\n$500", Text("m_BuyLevelText"));
        Assert.True(Shown("m_NotEnoughCash"));

        Open(() => PlayerPrefs.SetInt("Currency", 1000));
        Do("click Menu_Manager.NextLevel", "click Menu_Manager.UnlockLevel");
        Assert.True(Shown("m_UnlockLevelConfirmWindow"));
        // LevelMenu closes the confirm window without buying; unlocking again and confirming
        // leaves 500 of the 1000.
        Do("click Menu_Manager.LevelMenu");
        Assert.False(Shown("m_UnlockLevelConfirmWindow"));
        Do("click Menu_Manager.UnlockLevel", "click Menu_Manager.ConfirmUnlockLevel");
        Assert.Equal("Select Level", Text("m_SelectLevelText"));
        Assert.Equal("500", Text("m_PlayerCurrencyText"));
        // After Restart, Savanna is still the selected level and still unlocked, so both the
        // choice and the unlock were saved.
        Restart();
        Assert.Equal("Savanna", Text("m_LevelNameText"));
        Assert.Equal("Select Level", Text("m_SelectLevelText"));
    }

    [Fact]
    public void SubLevelPagesWrapAndShowTheLocks()
    {
        // Forest1 set to 1 opens sub-level 1's button and hides its lock, while sub-level 2 stays
        // locked.
        Open(() => PlayerPrefs.SetInt("Forest1", 1));
        Do("click Menu_Manager.SubLevelMenu");
        Assert.Equal("1/3", Text("m_SubLevelPageText"));
        Assert.True(Shown("subLevelUnlockButtons1"));
        Assert.False(Shown("subLevelLocks1"));
        Assert.True(Shown("subLevelLocks2"));
        // The sub-level buttons span three pages. Page 2 shows subLevelButtonsParent1 in place of
        // parent 0, and two steps back from page 2 wrap around to 3/3.
        Do("click Menu_Manager.NextSubLevel");
        Assert.Equal("2/3", Text("m_SubLevelPageText"));
        Assert.True(Shown("subLevelButtonsParent1"));
        Assert.False(Shown("subLevelButtonsParent0"));
        Do("click Menu_Manager.PreviousSubLevel", "click Menu_Manager.PreviousSubLevel");
        Assert.Equal("3/3", Text("m_SubLevelPageText"));
    }

    [Fact]
    public void PlayingASubLevelTakesEnergyAndLoadsTheLevel()
    {
        Open();
        // Playing sub-level 1 takes 0.2 energy at once (1 to 0.8). After 0.04 s the loading panel
        // shows 25% in both its label and its fill, and within a second Forest is loaded on
        // sub-level 1.
        Do("click Menu_Manager.Button_SubLevel 1", "wait 0.04");
        Assert.True(Shown("m_LoadingPanel"));
        Assert.Equal("Loading 25%", Text("loadingLabel"));
        Assert.Equal(0.25, Fill("loadingUI"), 3);
        Assert.Equal(0.8, PlayerPrefs.GetFloat("PlayerEnergy"), 3);
        Do("wait 1");
        Assert.Equal("Forest", Scene);
        Assert.Equal(1, Scenes.levelData.subLevelNumber);

        Open();
        // From full energy, five plays at 0.2 each spend it all, so the sixth click shows
        // m_NoEnergyPanel.
        for (int i = 0; i < 6; i++) Do("click Menu_Manager.Button_SubLevel 0");
        Assert.True(Shown("m_NoEnergyPanel"));
    }

    [Theory]
    [InlineData(0, 3, "<5 min Ene 0")]
    [InlineData(0, 7, "5 min Ene 0.2")]
    [InlineData(0, 12, "10 min Ene 0.4")]
    [InlineData(0, 17, "15 min Ene 0.6")]
    [InlineData(0, 20, "20 min Ene 0.8")]
    [InlineData(0, 75, ">20 min Ene 1")]
    [InlineData(1, 7, "5 min Ene 1")]
    public void TimeAwayRefillsTheEnergy(float saved, int minutesAway, string logged)
    {
        // Energy comes back by 0.2 for each full 5 minutes since PlayDate, up to 1. For example,
        // 12 minutes gives the 10-minute step and 0.4, 75 minutes gives 1, and a saved 1 stays at
        // 1. The NewLine keeps "Ene 0" from matching the start of a line such as "Ene 0.2".
        Assert.Contains(logged + Environment.NewLine, Printed(() => Open(() =>
        {
            PlayerPrefs.SetFloat("PlayerEnergy", saved);
            PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddMinutes(-minutesAway)));
        })));
    }

    [Fact]
    public void TheMenuRefillsEnergyEveryTenSecondsUpToFull()
    {
        // The menu adds 0.2 as it opens and another 0.2 every 10 s, stopping at 1. The Restart
        // shows that the full bar was saved.
        Open(() => PlayerPrefs.SetFloat("PlayerEnergy", 0.4f));
        Assert.Equal(0.6, Fill("m_PlayerEnergy"), 3);
        Do("wait 10");
        Assert.Equal(0.8, Fill("m_PlayerEnergy"), 3);
        Do("wait 10");
        Assert.Equal(1, Fill("m_PlayerEnergy"), 3);
        Do("wait 10");
        Assert.Equal(1, Fill("m_PlayerEnergy"), 3);
        Restart();
        Assert.Equal(1, Fill("m_PlayerEnergy"), 3);
    }

    [Fact]
    public void AdsGiveFreeEnergyOrOpenTheLevel()
    {
        // Button1_FreeEnergy shows an interstitial ad, and the bar, saved at 0.2, reads 0.6
        // afterward. Button1_FreeCash shows the same ad, and Button_FreeEnergy starts loading a
        // level instead.
        Open(() => PlayerPrefs.SetFloat("PlayerEnergy", 0.2f));
        Assert.Contains("Ad: interstitial", Printed("click Menu_Manager.Button1_FreeEnergy"));
        Assert.Equal(0.6, Fill("m_PlayerEnergy"), 3);
        Assert.Contains("Ad: interstitial", Printed("click Menu_Manager.Button1_FreeCash"));
        Do("click Menu_Manager.Button_FreeEnergy");
        Assert.True(Shown("m_LoadingPanel"));
    }

    [Fact]
    public void SettingsAreSavedAndShownAgainInTheMenuAndTheLevel()
    {
        Open();
        // Option 1 of audioDropdown saves Audio as OFF and option 1 of joyStickDropdown saves
        // Joystick as 1; MutePressed 0.5 sets the listener volume directly.
        Do("select audioDropdown 1", "select joyStickDropdown 1", "click Menu_Manager.MutePressed 0.5");
        Assert.Equal("OFF", PlayerPrefs.GetString("Audio"));
        Assert.Equal(1, PlayerPrefs.GetInt("Joystick"));
        Assert.Equal(0.5f, AudioListener.volume);
        Restart();
        Assert.Equal(1, Option("audioDropdown"));
        Assert.Equal(1, Option("joyStickDropdown"));
        // The level scene restores the same two choices, and there joystick option 1 enables the
        // DynamicRegion on joyStickOption. The stub dropdown fires onValueChanged only when its
        // value changes, so going from 1 back to 0 disables the region and saves 0.
        Do("click Menu_Manager.Button_SubLevel 0", "wait 1");
        Assert.Equal(1, Option("audioDropdown"));
        Assert.Equal(1, Option("joyStickDropdown"));
        var joystick = Scenes.Named("joyStickOption").GetComponent<ControlFreak2.DynamicRegion>();
        Assert.True(joystick.enabled);
        Do("select joyStickDropdown 0");
        Assert.False(joystick.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("Joystick"));
    }

    [Fact]
    public void LinksOpenTheirAddressesAndQuitEndsTheGame()
    {
        Open();
        // Each link click prints one OpenURL line, so splitting the output gives three lines plus
        // an empty string after the last newline.
        var opened = Printed("click Menu_Manager.Facebook", "click Menu_Manager.MoreApps", "click Menu_Manager.RateUs")
            .Split(Environment.NewLine);
        Assert.Equal(new[] {
            "OpenURL https://www.facebook.com/example-studio/",
            "OpenURL market://details?id=com.example.animalhunt&showAll=1",
            "OpenURL market://details?id=com.example.animalhunt", "" }, opened);
        // Run gives false for QuitApplication, which the test takes as the game having ended.
        Assert.False(Commands.Run("click Menu_Manager.QuitApplication"));
    }
}
