/*
 * Drives the main menu. Start sets the panels, unfreezes time and audio, decides from two stored
 * counters whether to show the rate-us prompt, sets up banner and ads, and counts the visit.
 * Buttons switch between the menu and level selection, open the more-fun, rate and feedback-mail
 * links, show help or the exit dialog, and pass purchases to the in-app controller.
 */
using UnityEngine;

public class MainMenuUI : MonoBehaviour
{
    public GameObject mainMenu, levelSelection, exitDial, rateUsDial, HelpScreen;
    #region START AND UPDATE
    void Start()
    {
        mainMenu.SetActive(true);
        levelSelection.SetActive(false);
        exitDial.SetActive(false);
        rateUsDial.SetActive(false);
        HelpScreen.SetActive(false);

        // Unfreezing is needed because gameplay's OnLateGamePause leaves timeScale at 0 and audio
        // paused when MainMenu is loaded from a dialog.
        Time.timeScale = 1;
        AudioListener.pause = false;

        // RateUs counts Start runs and isRate becomes 1 once the player rates. The first visit, at
        // 0, never prompts, an unrated player is prompted on every later visit, and after rating
        // the prompt shows only when the count is a multiple of 7, for example 7 or 14.
        if (Preferences.Instance.RateUs == 0)
        {
            rateUsDial.SetActive(false);
        }
        else
        {
            if (Preferences.Instance.isRate == 1)
            {
                if (Preferences.Instance.RateUs % 7 == 0)
                {
                     rateUsDial.SetActive(true);
                }
                else
                {
                    rateUsDial.SetActive(false);
                }
                
            }
            else
            {
                rateUsDial.SetActive(true);
            }
        }
        
        ConsoliAds.Instance.HideBanner();
        // Ads stay hidden by default. Only when the cts_unlock_remove_ads flag is unset are the
        // banner and ad sequence 0 shown.
        ConsoliAds.Instance.hideAds = true;
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.hideAds = false;
            ConsoliAds.Instance.ShowBanner();
            ConsoliAds.Instance.ShowAd(0);
        }
        ConsoliAds.Instance.LogScreen("Main Menu");
        // Incremented after the check, so the first visit reads 0.
        Preferences.Instance.RateUs += 1;
    }

    void Update()
    {
        // GetKey is true on every frame the key is held; it only opens the exit dialog, which
        // NoExit closes.
        if (Input.GetKey(KeyCode.Escape))
        {
            exitDial.SetActive(true);
        }
    }
    #endregion

    #region PLAY
    public void Play()
    {
        mainMenu.SetActive(false);
        levelSelection.SetActive(true);
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            // Entering level selection uses ad sequence 1, and returning to the menu uses sequence
            // 0.
            ConsoliAds.Instance.ShowAd(1);
        }
    }
    #endregion

    #region MORE FUN
    public void MoreFun()
    {
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }
    #endregion

    #region RATE US
    public void RateUs()
    {
        Preferences.Instance.isRate = 1;
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }
    #endregion

    #region HELP
    public void Help()
    {
        HelpScreen.SetActive(true);
    }

    public void CloseHelp()
    {
        HelpScreen.SetActive(false);
    }

    #endregion

    #region EXIT
    public void Exit()
    {
        exitDial.SetActive(true);
    }
    #endregion

    #region CLOSE LEVEL SELECTION
    public void CloseLevelSelection()
    {
        mainMenu.SetActive(true);
        levelSelection.SetActive(false);
        
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowAd(0);
        }
    }
    #endregion

    #region NO EXIT
    public void NoExit()
    {
        exitDial.SetActive(false);
    }
    #endregion

    #region YES EXIT
    public void YesExit()
    {
        Application.Quit();
    }
    #endregion

    #region RATE US
    public void RateUsNow()
    {
        Preferences.Instance.isRate = 1;
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        rateUsDial.SetActive(false);
    }

    public void RateUsLater()
    {
        rateUsDial.SetActive(false);
    }

    public void RateUsNO()
    {
        string email = ConsoliAds.Instance.supportEmail;
        // The subject joins product name, bundle version and platform with "|" and is escaped for
        // use in a mailto link.
        string subject = MyEscapeURL("Feeback:" + ConsoliAds.Instance.productName + "|V" + ConsoliAds.Instance.bundleVersion + "|" + ConsoliAds.Instance.platform);
        string body = MyEscapeURL("");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
    #endregion
  #region INAPp
    public void RemoveAds()
    {
        
        GSF_InAppController.Instance.BuyInAppProduct(0);
    }

    public void Restore()
    {
        GSF_InAppController.Instance.RestorePurchases();
    }
    #endregion
}
