/*
 * Plays levels through the Play base class: Level opens one, Do and Printed run text commands such
 * as "click Object.Method args", "wait seconds" and "trigger Object Tag", and the asserts read
 * shown panels, UI texts, PlayerPrefs, Time.timeScale and the scene name. Waits advance game time
 * and add up, so each one is sized to land just past a timer in the game.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void AHuntIsWonByAShotToTheHead()
    {
        Level(0);
        Assert.False(Shown("cutScenePanel"));
        Assert.Equal("0min:59sec", Text("timeText"));
        Assert.Equal("Target: 1", Text("targetText"));
        // One 50-damage click on Head kills the only target, and Printed returns what that click
        // logged.
        Assert.Contains("Sound HeadShot", Printed("click Head.Damage 50"));
        Do("wait 1");
        Assert.Equal("Target: 0", Text("targetText"));
        // The fade is logged within 2.1 s more, and by then, 3.1 s after the shot, the win panel
        // is up.
        Assert.Contains("Fade to RGBA(0.000, 0.000, 0.000, 1.000) over 2 s", Printed("wait 2.1"));
        Assert.True(Shown("winPanel"));
        Assert.Equal("Reward +100 Cash", Text("winReward"));
        // Cash went from the default 100 to 200, so the 100 shown in winReward was saved before
        // the return to the menu.
        Assert.Equal(200, PlayerPrefs.GetInt("Currency"));
        Do("click InGameMenu.MainMenu", "wait 0.1");
        Assert.Equal("200", Text("m_PlayerCurrencyText"));
        Assert.True(Shown("subLevelUnlockButtons1"));
    }

    [Fact]
    public void AHuntIsLostWhenTheTimeRunsOut()
    {
        Level(0);
        // The clock starts at 59 s, so 60 s of waiting runs it to zero; the ad and the lose panel
        // follow within 3.1 s more.
        Do("wait 60");
        Assert.Equal("0min:0sec", Text("timeText"));
        Assert.Contains("Ad: Chartboost reward", Printed("wait 3.1"));
        Assert.True(Shown("losePanel"));
        Assert.False(Shown("winPanel"));
    }

    [Fact]
    public void SurviveRespawnsAnimalsUntilTheTotalIsKilled()
    {
        Level(1);
        // The Survive level needs 3 kills, and an animal comes back about 5 s after each one,
        // which is why Head is found again and the waits are 5.1 s.
        Assert.Equal("Target: 3", Text("targetText"));
        Do("click Head.Damage 50", "wait 5.1");
        Assert.Equal("Target: 2", Text("targetText"));
        Assert.NotNull(GameObject.Find("Head"));
        Do("click Head.Damage 50", "wait 5.1");
        Assert.False(Shown("winPanel"));
        // The third kill ends the level: the win panel shows 3.1 s later, and Savanna1 is stored
        // as 1, the flag the menu reads to open that sub-level.
        Do("click Head.Damage 50", "wait 3.1");
        Assert.True(Shown("winPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("Savanna1"));
    }

    [Fact]
    public void ACampaignIsWonByKillingItsGroupAndLostByKillingAFawn()
    {
        // Level(2, 1) opens the campaign on sub-level 1, whose panel alone is shown; its two
        // targets are the Deer and the Boar.
        Level(2, 1);
        Assert.True(Shown("CampignSubLevel1"));
        Assert.False(Shown("CampignSubLevel0"));
        Assert.Equal("Target: 2", Text("targetText"));
        Do("click Deer.Damage 100", "wait 1");
        Assert.Equal("Target: 1", Text("targetText"));
        Do("click Boar.Damage 100", "wait 3.1");
        Assert.True(Shown("winPanel"));

        Level(2);
        Do("click Fawn.Damage 100", "wait 3.1");
        Assert.True(Shown("losePanel"));
    }

    [Fact]
    public void FleshEnteringTheGameOverTriggerLosesTheRound()
    {
        Level(0);
        // Only the Flesh tag loses the round; the Player tag leaves no lose panel after 3.1 s.
        Do("trigger GameOverTrigger Player", "wait 3.1");
        Assert.False(Shown("losePanel"));
        Do("trigger GameOverTrigger Flesh", "wait 3.1");
        Assert.True(Shown("losePanel"));
    }

    [Fact]
    public void ThePauseMenuFollowsTimeScale()
    {
        Level(0);
        // The pause shows after a 0.02 s wait: timeScale 0, the pause panel up and the input rig
        // hidden. A second pause after Resume does the same again.
        Do("click Menu_Manager.Pause", "wait 0.02");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("pauseMenuPanel"));
        Assert.False(Shown("inputRig"));
        Do("click InGameMenu.Options");
        Assert.True(Shown("optionsMenu"));
        Assert.False(Shown("pauseMenu"));
        Do("click InGameMenu.BackFromOptions");
        Assert.True(Shown("pauseMenu"));
        Do("click InGameMenu.Resume", "wait 0.02");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("pauseMenuPanel"));
        Assert.True(Shown("inputRig"));
        Do("click Menu_Manager.Pause", "wait 0.02");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void InfoAndCountdownShowThroughThePopup()
    {
        Level(0);
        Do("click InGameMenu.ShowInfo Deer spotted");
        Assert.Equal("Deer spotted", Text("infoText"));
        Do("wait 2.1");
        Assert.True(Shown("infoText"));
        Do("wait 0.3");
        Assert.False(Shown("infoText"));
        // The countdown starts at 3, and the checks at 1.1 s (Go 2) and 3.1 s (Go 0) fit one step
        // a second; the text is hidden by 3.7 s.
        Do("click InGameMenu.ShowCountdown Go 3 0.5");
        Assert.Equal("Go 3", Text("infoText"));
        Do("wait 1.1");
        Assert.Equal("Go 2", Text("infoText"));
        Do("wait 2");
        Assert.Equal("Go 0", Text("infoText"));
        Do("wait 0.6");
        Assert.False(Shown("infoText"));
        Do("click InGameMenu.UpdateTargetInfo Find the deer");
        Assert.Equal("Find the deer", Text("targetText"));
    }

    [Fact]
    public void LeavingALevelCostsEnergy()
    {
        Level(0);
        // Each way out of a level costs 0.2 energy: 0.6 after NextLevel, 0.4 after one Restart, 0
        // after two more. At 0, NextLevel stays put.
        Do("click InGameMenu.NextLevel", "wait 1");
        Assert.Equal("Forest", Scene);
        Assert.Equal(1, Scenes.levelData.subLevelNumber);
        Assert.Equal(0.6, PlayerPrefs.GetFloat("PlayerEnergy"), 3);
        Do("click InGameMenu.Restart", "wait 0.1");
        Assert.Equal("Forest", Scene);
        Assert.Equal(0.4, PlayerPrefs.GetFloat("PlayerEnergy"), 3);
        Do("click InGameMenu.Restart", "wait 0.1", "click InGameMenu.Restart", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetFloat("PlayerEnergy"), 3);
        Do("click InGameMenu.NextLevel", "wait 1");
        Assert.True(Shown("noEnergy"));
        Assert.Equal("Forest", Scene);
        Assert.Equal(1, Scenes.levelData.subLevelNumber);
        Do("click InGameMenu.MainMenu", "wait 0.1");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ExitCostsEnergyAndQuits()
    {
        Level(0);
        // Run gives false for Exit, which the test takes as quitting; the 0.6 shows Exit charges
        // energy as NextLevel does.
        Assert.False(Commands.Run("click InGameMenu.Exit"));
        Assert.Equal(0.6, PlayerPrefs.GetFloat("PlayerEnergy"), 3);
    }

    [Fact]
    public void MenuButtonsInALevelMoveThroughTheLoadingScene()
    {
        Level(0);
        Do("click Menu_Manager.RestartLevel", "wait 0.02");
        Assert.Equal("Loading", Scene);
        Do("wait 1");
        Assert.Equal("Forest", Scene);
        Do("click Menu_Manager.GoToMainMenu", "wait 1");
        Assert.Equal("MainMenu", Scene);
        // Once the main menu has loaded again, Menu_Manager.Instance must be that scene's new
        // component.
        Assert.Same(Scenes.Named("Menu_Manager").GetComponent<Menu_Manager>(), Menu_Manager.Instance);
        Do("click LoadScene.LoadMainMenu", "wait 0.02");
        Assert.Equal("Loading", Scene);
        Do("wait 1");
        Assert.Equal("MainMenu", Scene);
        Do("click Menu_Manager.Button_SubLevel 0", "wait 1");
        Assert.Equal("Forest", Scene);
    }

    [Fact]
    public void TheCamerasFollowAndLookAtTheirTargets()
    {
        Open();
        Do("click Menu_Manager.Button_SubLevel 0", "wait 3");
        // The cut-scene camera sits 10 units along x from the animal (Head's parent), at the same
        // z and higher than 9.
        var animal = GameObject.Find("Head").transform.parent.position;
        var cutScene = Scenes.Named("CutSceneCam").transform.position;
        Assert.Equal(animal.x + 10, cutScene.x, 1);
        Assert.Equal(animal.z, cutScene.z, 1);
        Assert.True(cutScene.y > 9);
        // Forward comes out as (0, -3, 6)/√45: the target lies 3 below and 6 ahead along z, about
        // 26.6° down, with no turn to the side.
        var view = Scenes.Named("MainCamera").transform.rotation * Vector3.forward;
        Assert.Equal(0, view.x, 3);
        Assert.Equal(-3 / Math.Sqrt(45), view.y, 3);
        Assert.Equal(6 / Math.Sqrt(45), view.z, 3);
    }

    [Fact]
    public void ALevelStartsAtNormalSpeedAndItsNpcFindsTheGameManager()
    {
        Level(0);
        // Restarting while paused must still start the new level at timeScale 1.
        Do("click Menu_Manager.Pause", "click InGameMenu.Restart", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("New Level", Printed("wait 7"));
        Assert.Same(Scenes.Named("GameManager").GetComponent<GameManager>(), Scenes.Named("NPC").GetComponent<NPCDeath>().gameManager);
    }
}
