/*
 * Shows the level-select screen. Start locks every button past the unlocked count, and picking a
 * level stores it in Preferences, shows a wait panel and the device activity indicator, then loads
 * the GamePlay scene after 3 s.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

public class LevelSelection : MonoBehaviour
{
    public Sprite lockSprite;
    public List<Button> selectionButtons = new List<Button>();
    public GameObject pleaseWait;
    
    // Use this for initialization
    void Start()
    {
        pleaseWait.SetActive(false);
        
        for (int i = 0; i < selectionButtons.Count; i++)
        {
            // Button indices are 0-based and LevelUnlock is a count. LevelUnlock 2 enables buttons
            // 0 and 1, that is levels 1 and 2, and disables the rest and shows the lock sprite on
            // their "Lock" child.
            if (i < Preferences.Instance.LevelUnlock)
            {
                selectionButtons[i].enabled = true;
            }
            else
            {
                selectionButtons[i].enabled = false;
                selectionButtons[i].gameObject.transform.FindChild("Lock").GetComponent<Image>().sprite = lockSprite;
                selectionButtons[i].gameObject.transform.FindChild("Lock").GetComponent<Image>().enabled = true;
            }
        }

    }

    void LateUpdate()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
        }    
    }


    void LevelsCommon(int LevelNumber)
    {
        // Stored before the scene load, because the gameplay scene's Awake methods read Level to
        // choose what to activate.
        Preferences.Instance.Level = LevelNumber;
        pleaseWait.SetActive(true);
        StartDialog();
        StartCoroutine(LateGamePlay());
    }

    public void Level1()
    {
        LevelsCommon(1);
    }

    public void Level2()
    {
        LevelsCommon(2);
    }

    public void Level3()
    {
        LevelsCommon(3);
    }

    public void Level4()
    {
        LevelsCommon(4);
    }

    public void Level5()
    {
        LevelsCommon(5);
    }

    public void Level6()
    {
        LevelsCommon(6);
    }

    IEnumerator LateGamePlay()
    {
        // Scaled-time delay, which runs because MainMenuUI.Start sets timeScale to 1.
        yield return new WaitForSeconds(3f);
        Application.LoadLevel("GamePlay");
    }

    public static void StartDialog()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);
        Handheld.StartActivityIndicator();
    }


}
