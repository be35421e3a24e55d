/*
 * Drives the gameplay scene through the Play harness: each test enters a level, sends typed
 * commands such as clicks, waits and touches, then checks the host's list of shown objects, the
 * time scale, and the console lines that Do returns. Together the tests pin down the level timer,
 * the pause, game-over and level-complete dialogs with their delayed freeze and ad, the rewarded
 * revive, unlock progress and scene loads.
 */
using UnityEngine;
using Xunit;

public class GamePlayTests : Play
{
    [Fact]
    public void LevelStartsWithItsObjectsVehicleControlsAndStoryBoard()
    {
        // The unlock is raised by hand because this test clicks through the menu itself instead of
        // calling Level.
        Preferences.Instance.LevelUnlock = 3;
        Do("click Play", "click Level3", "wait 3");
        Assert.Contains("StoryBoard3", Shown);
        Assert.Contains("Vehicle at (200, 0, 10), mass 1", Shown);
        Assert.Contains("Dummy3", Shown);
        Assert.Contains("BulldozerControls", Shown);
        Assert.DoesNotContain("ExcavatorControls", Shown);
        // While the story board is open the scene runs at time scale 0; closing it sets 1, and
        // only then does the stone appear.
        Assert.Contains("scene GamePlay, time scale 0", Shown);
        Do("click closeObjective");
        Assert.Contains("Level3/Stone1 at (0, 0, 0), mass 1000", Shown);
        Assert.DoesNotContain("StoryBoard3", Shown);
        Assert.Contains("scene GamePlay, time scale 1", Shown);
        Do("click showStory");
        Assert.Contains("StoryBoard3", Shown);
    }

    [Fact]
    public void EachLevelHasItsTime()
    {
        // Start times in seconds for levels 1 to 6; after one second the timer reads one less, so
        // level 2 shows 239.
        int[] times = { 100, 240, 200, 100, 120, 240 };
        for (int level = 1; level <= 6; level++)
        {
            // The previous pass left the player inside a level, so each pass restarts from the
            // main menu.
            Open();
            Level(level);
            Do("wait 1");
            Assert.Contains("Timer \"" + (times[level - 1] - 1) + "\"", Shown);
            Assert.Equal(level == 4, Shown.Contains("ExcavatorControls"));
        }
    }

    [Fact]
    public void TimeUpOpensGameOverThenFreezesWithAnAd()
    {
        Level(1);
        Do("wait 1");
        Assert.Contains("Timer \"99\"", Shown);
        // Level 1 starts at 100 seconds, so after 1 + 99.5 = 100.5 seconds the time is up.
        Do("wait 99.5");
        Assert.Contains("GameOverDialog", Shown);
        Assert.Contains("scene GamePlay, time scale 1", Shown);
        // The game-over dialog first leaves time running; within three seconds an interstitial is
        // requested and the scene freezes with audio paused.
        Assert.Contains("ad: interstitial 2", Do("wait 3"));
        Assert.Contains("scene GamePlay, time scale 0, audio paused", Shown);
    }

    [Fact]
    public void TimeUpGameOverFiresOnce()
    {
        Level(1);
        // Pause and resume come before the game-over freeze lands; four seconds later time still
        // runs and the dialog is still shown.
        Do("wait 100.5", "click OnGamePause", "click OnGameResume", "wait 4");
        Assert.Contains("GameOverDialog", Shown);
        Assert.Contains("scene GamePlay, time scale 1", Shown);
    }

    [Fact]
    public void PauseFreezesAfterASecondAndResumeGoesOn()
    {
        Level(1);
        Do("click OnGamePause");
        Assert.Contains("PausedDialog", Shown);
        Assert.Contains("ad: interstitial 2", Do("wait 1"));
        Assert.Contains("scene GamePlay, time scale 0, audio paused", Shown);
        Do("wait 5");
        Assert.Contains("Timer \"99\"", Shown);
        Do("click OnGameResume");
        Assert.DoesNotContain("PausedDialog", Shown);
        Assert.Contains("scene GamePlay, time scale 1", Shown);
    }

    [Fact]
    public void ResumeWithinASecondCancelsTheFreeze()
    {
        Level(1);
        Do("click OnGamePause", "wait 0.5", "click OnGameResume");
        // Resuming half a second after pausing means the one-second freeze never comes, so no ad
        // is requested.
        Assert.DoesNotContain("ad: interstitial 2", Do("wait 2"));
        Assert.Contains("scene GamePlay, time scale 1", Shown);
    }

    [Fact]
    public void RewardRevivesWithAHundredSeconds()
    {
        Level(1);
        Do("wait 104");
        Do("reward");
        Assert.DoesNotContain("GameOverDialog", Shown);
        Assert.Contains("scene GamePlay, time scale 1", Shown);
        Do("wait 1");
        // The revive restarts the clock at 100 seconds: one second later it reads 99, and 99.5
        // more run it out again.
        Assert.Contains("Timer \"99\"", Shown);
        Do("wait 99.5");
        Assert.Contains("GameOverDialog", Shown);
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextAndFreezesWithAnAd()
    {
        Level(2);
        Do("touch Vehicle Finish", "wait 1");
        Assert.Contains("LevelCompleteDialog", Shown);
        // Level(2) left the unlock at 2, and completing level 2 raises it to 3.
        Assert.Equal(3, Preferences.Instance.LevelUnlock);
        Assert.Contains("ad: interstitial 2", Do("wait 3"));
        Assert.Contains("scene GamePlay, time scale 0, audio paused", Shown);
    }

    [Fact]
    public void BeatingAnEarlierLevelUnlocksNothing()
    {
        Preferences.Instance.LevelUnlock = 4;
        Level(2);
        Do("touch Vehicle Finish", "wait 2");
        Assert.Contains("LevelCompleteDialog", Shown);
        // The unlock only moves forward: with 4 unlocked, finishing level 2 leaves it at 4.
        Assert.Equal(4, Preferences.Instance.LevelUnlock);
    }

    [Fact]
    public void ReplayNextLevelAndMainMenuLoadTheirScene()
    {
        Level(2);
        Do("touch Vehicle Finish", "wait 5", "click OnGameReplay");
        Assert.Contains("StoryBoard2", Shown);
        Do("click closeObjective", "touch Vehicle Finish", "wait 5", "click OnNextLevel");
        Assert.Contains("StoryBoard3", Shown);
        Assert.Equal(3, Preferences.Instance.Level);
        Do("click OnGamePause", "click MainMenu");
        Assert.Contains("MainMenu/Play", Shown);
    }

    [Fact]
    public void InGameHelpOpensAndCloses()
    {
        Level(1);
        Assert.DoesNotContain("HelpScreen", Shown);
        Do("click showHelp");
        Assert.Contains("HelpScreen", Shown);
        Do("click hideHelp");
        Assert.DoesNotContain("HelpScreen", Shown);
    }
}
