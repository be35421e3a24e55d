/*
 * Checks the main menu on a fresh install: ads and the screen log on opening, the rate-us prompt
 * keyed to the visit count, the level select with its locks and three-second load, help and exit
 * panels, outside links, and the remove-ads purchase. Each visit is a new Open, which the Play
 * constructor also runs once, keeping its output in opening.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuOpensWithAdsAndCountsTheVisit()
    {
        Assert.Contains("ad: banner shown", opening);
        Assert.Contains("ad: interstitial 0", opening);
        Assert.Contains("ad: screen logged: Main Menu", opening);
        Assert.Contains("MainMenu/Play", Shown);
        foreach (string panel in new[] { "LevelSelection", "ExitDialog", "RateUsDialog", "HelpScreen" })
            Assert.DoesNotContain(panel, Shown);
        // The constructor's visit counts as the first.
        Assert.Equal(1, Preferences.Instance.RateUs);
    }

    [Fact]
    public void RateUsPromptFollowsTheVisitCount()
    {
        // There is no prompt on the first visit; the second shows it, and Later only defers it to
        // the next visit.
        Assert.DoesNotContain("RateUsDialog", Shown);
        Open();
        Assert.Contains("RateUsDialog", Shown);
        Do("click RateUsLater");
        Assert.DoesNotContain("RateUsDialog", Shown);
        Open();
        Assert.Contains("RateUsDialog", Shown);
        Do("click RateUs");
        // After RateUs is chosen, the prompt appears only when the loop counter is a multiple of
        // 7, that is at 7 and 14.
        for (int visit = 3; visit <= 15; visit++)
        {
            Open();
            Assert.Equal(visit % 7 == 0, Shown.Contains("RateUsDialog"));
        }
    }

    [Fact]
    public void PlayOpensAndClosesTheLevelSelect()
    {
        // Opening the level select requests interstitial 1, and closing it requests interstitial
        // 0.
        Assert.Contains("ad: interstitial 1", Do("click Play"));
        Assert.Contains("LevelSelection", Shown);
        Assert.DoesNotContain("MainMenu", Shown);
        Assert.Contains("ad: interstitial 0", Do("click CloseLevelSelection"));
        Assert.Contains("MainMenu", Shown);
        Assert.DoesNotContain("LevelSelection", Shown);
    }

    [Fact]
    public void HelpOpensAndCloses()
    {
        Do("click Help");
        Assert.Contains("HelpScreen", Shown);
        Do("click CloseHelp");
        Assert.DoesNotContain("HelpScreen", Shown);
    }

    [Fact]
    public void ExitDialogOpensFromButtonOrEscapeAndYesQuits()
    {
        Do("click Exit");
        Assert.Contains("ExitDialog", Shown);
        Do("click NoExit");
        Assert.DoesNotContain("ExitDialog", Shown);
        Do("key Escape");
        Assert.Contains("ExitDialog", Shown);
        // Yes prints quit and sets the engine's quit flag, which the constructor clears before
        // each test.
        Assert.Contains("quit", Do("click YesExit"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void RateButtonsOpenTheStoreAndNoOpensAnEscapedMail()
    {
        Open();
        // No opens a mail link with a percent-encoded subject and leaves isRate at 0; rating now
        // opens the store, sets isRate to 1 and closes the dialog.
        Assert.Contains("open URL: mailto:support@example.com?subject=Feeback%3AConstruction%20Game%7CV1.0%7CAndroid&body=", Do("click RateUsNO"));
        Assert.Equal(0, Preferences.Instance.isRate);
        Assert.Contains("open URL: https://example.com/store-page", Do("click RateUsNow"));
        Assert.Equal(1, Preferences.Instance.isRate);
        Assert.DoesNotContain("RateUsDialog", Shown);
        Preferences.Instance.isRate = 0;
        Assert.Contains("open URL: https://example.com/store-page", Do("click RateUs"));
        Assert.Equal(1, Preferences.Instance.isRate);
    }

    [Fact]
    public void MoreFunOpensTheMoreGamesPage()
    {
        Assert.Contains("open URL: https://example.com/more-games", Do("click MoreFun"));
    }

    [Fact]
    public void RemoveAdsAndRestoreAnswerUnpaidSoAdsStay()
    {
        // The store answers unpaid, so nothing is bought or restored and the next visit still
        // requests interstitial 0.
        Assert.Contains("store: product 0 unpaid", Do("click RemoveAds"));
        Assert.Contains("store: restore, nothing paid", Do("click Restore"));
        Assert.Contains("ad: interstitial 0", Open());
    }

    [Fact]
    public void BoughtRemoveAdsHidesTheMenuAds()
    {
        // With the store answering paid, the next visit and the Play click request no banner and
        // no interstitial.
        GSF_InAppController.Instance.answersPaid = true;
        Do("click RemoveAds");
        string visit = Open();
        Assert.DoesNotContain("ad: banner shown", visit);
        Assert.DoesNotContain("ad: interstitial", visit + Do("click Play"));
    }

    [Fact]
    public void LevelSelectLoadsUnlockedLevelsAfterThreeSeconds()
    {
        Preferences.Instance.LevelUnlock = 2;
        Do("click Play");
        Assert.Contains("LevelSelection/Level3 (disabled)", Shown);
        Assert.Contains("LevelSelection/Level3/Lock shows lock", Shown);
        // With 2 unlocked, level 3 is disabled behind its lock and clicking it finds no active
        // button.
        Assert.Contains("no active button Level3", Do("click Level3"));
        Assert.Contains("activity indicator started", Do("click Level2"));
        Assert.Contains("LevelSelection/PleaseWait", Shown);
        Do("wait 2.9");
        // At 2.9 seconds the main menu is still loaded; at 3.0 level 2 is loaded and
        // Preferences.Level reads 2.
        Assert.Contains("scene MainMenu, time scale 1", Shown);
        Do("wait 0.1");
        Assert.Contains("Level2", Shown);
        Assert.Equal(2, Preferences.Instance.Level);
    }
}
