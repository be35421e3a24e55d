using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
    public List<GameObject> Levels = new List<GameObject>();
    public GameObject[] storyBoard;
    
    void Awake()
    {
        // Level is 1-based. A level beyond the list falls back to the last entry, with no story
        // board and no pause. Either way this sets the time scale, which OnLateGamePause leaves at 0
        // before a replay or next-level load.
        if (Preferences.Instance.Level <= Levels.Count)
        {
            Levels[Preferences.Instance.Level - 1].gameObject.SetActive(true);
            storyBoard[Preferences.Instance.Level - 1].SetActive(true);
            // The game stays frozen until closeObjective hides the story board.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
            Levels[Levels.Count - 1].gameObject.SetActive(true);
        }
    }

    public void closeObjective()
    {
        StopAllCoroutines();
        storyBoard[Preferences.Instance.Level - 1].SetActive(false);
        // The story board is the level's tutorial, so closing it completes the tutorial.
        GameManager.Instance.isToturialComplete = true;
        Time.timeScale = 1;
    }

    public void showStory()
    {
        storyBoard[Preferences.Instance.Level - 1].SetActive(true);
    }
}
