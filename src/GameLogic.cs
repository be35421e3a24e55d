/*
 * Runs one gameplay session. Start resets the shared GameManager flags, picks a countdown length
 * for the level and starts a once-per-second tick. Update turns a zero timer into game over,
 * applies a reward revive and mirrors the general-message panel. Game over, pause and level
 * complete each show a dialog and then start a delayed pause that freezes time and audio and may
 * show an ad; OnGameResume cancels that pending pause and unfreezes. Replay, next level and main
 * menu load a scene and show the loading panel, while PlayerTask and MaterialChange reach
 * OnLevelComplete and OnGameOver through FindObjectOfType.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameLogic : MonoBehaviour
{
    /// <summary>
    /// FinalScene replaces LevelCompleteDial on level 6, the last level; the other three are the
    /// dialogs for pause, game over and level complete.
    /// </summary>
    public GameObject pausedDial, GameOverDial, LevelCompleteDial, FinalScene;
    public GameObject helpScreen;
    public GameObject Loading;
    public GameObject playerBulldozer;
    public Text timerText, generalText;
    public GameObject generalPanel;
    public GameObject arrow6;
    /// <summary>
    /// Seconds left in the countdown. The switch in Start has no default, so a level outside 1–6
    /// keeps this inspector value.
    /// </summary>
    public int levelTime = 200;
    
        
    void Start ()
    {
        helpScreen.SetActive(false);
        arrow6.SetActive(false);
        Loading.SetActive(false);
        // Clears the shared counters and flags before play. Other scripts compare stoneFall with 5
        // and isMatChange with 11 to detect completion, so stale values would end the level at
        // once.
        GameManager.Instance.stoneFall = 0;
        GameManager.Instance.isBullDozerActive = false;
        GameManager.Instance.isGameOver = false;
        GameManager.Instance.isLevelComplete = false;
        GameManager.Instance.isRollerReach = false;
        GameManager.Instance.isMatChange = 0;
        GameManager.Instance.lookCount = 0;
        GameManager.Instance.isGeneral = false;
        GameManager.Instance.isToturialComplete = false;

        // Maps levels 1–6 to countdown lengths. For example, Level 2 gives 240 seconds and Level 4
        // gives 100.
        switch (Preferences.Instance.Level)
        {
            
            case 1:
            levelTime = 100;
            break;
            
            case 2:
            levelTime = 240;
            break;
            
            case 3:
            levelTime = 200;
            break;
            
            case 4:
            levelTime = 100;
            break;
            
            case 5:
            levelTime = 120;
            break;
            
            case 6:
            levelTime = 240;
            break;
        }

        // Restores audio, because OnLateGamePause leaves it paused before a replay or next-level
        // load. Time is restored by LevelManager, which freezes it for the story board.
        AudioListener.pause = false;

        // Ticks once per second after a 1 s delay. InvokeRepeating runs on scaled time, so the
        // countdown stops while timeScale is 0, and so while the story board is shown.
        InvokeRepeating("timer", 1f, 1f);
        ConsoliAds.Instance.HideBanner();
    }

    /// <summary>
    /// Called by InvokeRepeating. It takes one second off and shows the new value, and Update
    /// watches for the value reaching zero.
    /// </summary>
    void timer()
    {
        levelTime -= 1;
        timerText.text = levelTime.ToString();
    }

	void Update ()
    {
        // The panel follows isGeneral every frame, so any script can show or hide a message
        // through GameManager alone, as PlayerManager does on level 6.
        if(GameManager.Instance.isGeneral)
        {
            generalPanel.SetActive(true);
            generalText.text = GameManager.Instance.GeneralText;
        }
        else
        {
            generalPanel.SetActive(false);
        }

        // The isGameOver check keeps OnGameOver from firing every frame once the count is at or
        // below zero. OnGameOver also sets the flag, for callers that skip this path.
        if (levelTime <= 0 && !GameManager.Instance.isGameOver)
        {
            GameManager.Instance.isGameOver = true;
            OnGameOver();
        }

        // Reward revives the player after game over: it closes the dialog, unfreezes the game,
        // clears isGameOver so the run can end again and grants a fresh 100 seconds. Reward is
        // cleared so it applies once.
        if(Preferences.Instance.Reward)
        {
            GameManager.Instance.isGameOver = false;
            // OnGameResume only hides the pause dialog, so the game over dialog is closed here
            // separately.
            GameOverDial.SetActive(false);
            OnGameResume();
            levelTime = 100;
            Preferences.Instance.Reward = false;
        }

        if (GameManager.Instance.isRollerReach)
        {
           // Shown once the roller handover flag is raised. Nothing in this class hides it again.
           arrow6.SetActive(true);
        }
    }

    /// <summary>
    /// Waits t seconds of scaled time, then runs the normal completion path.
    /// </summary>
    IEnumerator LateLevelComplete(int t)
    {
        yield return new WaitForSeconds(t);
        OnLevelComplete();
    }

    public void OnGamePause()
    {
        pausedDial.SetActive(true);

        // The dialog appears at once, and time freezes 1 s later with ad sequence 2.
        StartCoroutine(OnLateGamePause(1, 2));
    }

    public void OnGameOver()
    {
        GameManager.Instance.isGameOver = true;
        GameOverDial.SetActive(true);

        // Gives 3 s before freezing, so the dialog and the scene keep running briefly.
        StartCoroutine(OnLateGamePause(3, 2));
    }

    public void OnLevelComplete()
    {
        GameManager.Instance.isLevelComplete = true;
        // Level 6 ends the game. It shows the final scene and unlocks nothing.
        if(Preferences.Instance.Level == 6)
        {
            FinalScene.SetActive(true);
            StartCoroutine(OnLateGamePause(2,2));
        }
        else
        {
            
            // Unlocks only when the highest unlocked level is finished. For example, finishing
            // Level 3 with LevelUnlock 3 makes it 4, while replaying Level 2 leaves it at 4.
            if(Preferences.Instance.Level == Preferences.Instance.LevelUnlock && Preferences.Instance.Level < 6)
            {
                Preferences.Instance.LevelUnlock += 1;
            }
            
            LevelCompleteDial.SetActive(true);
            StartCoroutine(OnLateGamePause(3,2));
        }
        
    }

    public void OnGameResume()
    {
        Preferences.Instance.Reward = false;
        // Stops a pending OnLateGamePause, so resuming within its delay is not refrozen
        // afterwards. It also stops this object's LateLevelComplete.
        StopAllCoroutines();
        
        pausedDial.SetActive(false);
        Time.timeScale = 1;
        AudioListener.pause = false;
    }

    public void OnGameReplay()
    {

        Application.LoadLevel(Application.loadedLevel);
        Loading.SetActive(true);
    }

    public void OnNextLevel()
    {
        // Incremented before the reload, because LevelManager and PlayerManager read Level in
        // Awake to set up the next level.
        Preferences.Instance.Level += 1;
        Application.LoadLevel(Application.loadedLevel);
        Loading.SetActive(true);
    }

    public void MainMenu()
    {
        Application.LoadLevel("MainMenu");
        Loading.SetActive(true);
    }

    /// <summary>
    /// Waits t seconds of scaled time, then freezes time and audio. An ad with the given sequence
    /// number is shown unless the cts_unlock_remove_ads flag is set.
    /// </summary>
    IEnumerator OnLateGamePause(int t, int sequence)
    {
        yield return new WaitForSeconds(t);
        
        Time.timeScale = 0;
        AudioListener.pause = true;

        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowAd(sequence);
        }
    }

    public void showHelp()
    {
        helpScreen.SetActive(true);
    }

    public void hideHelp()
    {
        helpScreen.SetActive(false);
    }

    /// <summary>
    /// Fires the Active or Deactive trigger on the child "Loader" animator and records the state in
    /// isBullDozerActive for other scripts.
    /// </summary>
    public void Bulldozer(bool state)
    {
        if (state)
        {
            playerBulldozer.transform.FindChild("Loader").GetComponent<Animator>().SetTrigger("Active");
            GameManager.Instance.isBullDozerActive = true;
        }
        else if (!state)
        {
            playerBulldozer.transform.FindChild("Loader").GetComponent<Animator>().SetTrigger("Deactive");
            GameManager.Instance.isBullDozerActive = false;
        }
    }
}
