/*
 * Sets up the player for the current level in Awake. It activates the player and dummy at index
 * Level-1, places the player at the matching spawn, and enables bulldozer controls on level 3 or
 * excavator controls on level 4. On level 6, once isRollerReach is raised, Update hands play over
 * to the roller.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{

    public GameObject[] players, dummyActive;
    public Transform[] playerSpown;
    public GameObject excavatorControlls, bullDozerControlls;
    [Header("Level 6 Roller")]
    public GameObject roller;
    public Transform rollerSpown;
    public RCCCarCamera rccCamera;
    void Awake()
    {
        // players, dummyActive and playerSpown are indexed by Level-1, so each needs at least
        // Level entries.
        players[Preferences.Instance.Level - 1].SetActive(true);
        dummyActive[Preferences.Instance.Level - 1].SetActive(true);
        players[Preferences.Instance.Level - 1].transform.position = playerSpown[Preferences.Instance.Level - 1].position;
        players[Preferences.Instance.Level - 1].transform.rotation = playerSpown[Preferences.Instance.Level - 1].rotation;
        // The roller stays uncontrollable until the handover in Update enables it.
        roller.GetComponent<RCCCarControllerV2>().enabled = false;

        switch (Preferences.Instance.Level)
        {
            case 3:
                bullDozerControlls.SetActive(true);
                break;
            case 4:
                excavatorControlls.SetActive(true);
                break;
        }
    }

    void Update()
    {
        // isRollerReach is cleared at once so the handover runs a single time. The camera is
        // retargeted to the roller and the message shows through GameLogic's general panel.
        if (Preferences.Instance.Level == 6 && GameManager.Instance.isRollerReach)
        {
            GameManager.Instance.isGeneral = true;
            GameManager.Instance.GeneralText = "Now Using Roller Finalize The Road";
            GameManager.Instance.isRollerReach = false;
            roller.SetActive(true);
            roller.transform.position = rollerSpown.position;
            roller.transform.rotation = rollerSpown.rotation;
            rccCamera.playerCar = roller.transform;
            roller.GetComponent<RCCCarControllerV2>().enabled = true;
        }
    }

}
