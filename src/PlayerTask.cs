/*
 * Reacts to player triggers, collisions and level goals. A Finish trigger on levels 1, 2 and 6
 * snaps the vehicle onto the marker, freezes it and fades out. Levels 1 and 2 then complete, while
 * level 6 hides the vehicle and raises isRollerReach for the roller handover. Update completes the
 * level when stoneFall reaches 5 or isMatChange reaches 11, and touching Terrain leads to game
 * over. Both outcomes reach GameLogic after a 1 s fade and recheck their flag first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class PlayerTask : MonoBehaviour
{
   void OnTriggerEnter(Collider col)
    {
       switch (Preferences.Instance.Level)
            {
                case 1:
                    // On level 1 the Finish counts only after LevelManager.closeObjective has set
                    // isToturialComplete when the story board closed.
                    if (col.tag == "Finish" && GameManager.Instance.isToturialComplete)
                    {
                        Fader.Instance.FadeIn(1f);
                        // The marker is destroyed so it cannot fire again, and its transform is
                        // read first to snap the vehicle onto it.
                        Destroy(col.gameObject);
                        gameObject.transform.position = col.transform.position;
                        gameObject.transform.rotation = col.transform.rotation;
                        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
                        StartCoroutine(LateLevelComplete());
                    }
                    break;
                case 2:
                    if (col.tag == "Finish")
                    {
                        Fader.Instance.FadeIn(1f);
                        Destroy(col.gameObject);
                        gameObject.transform.position = col.transform.position;
                        gameObject.transform.rotation = col.transform.rotation;
                        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
                        StartCoroutine(LateLevelComplete());
                    }
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 6:
                    if (col.tag == "Finish")
                    {
                        Fader.Instance.FadeIn(1f);
                        Destroy(col.gameObject);
                        gameObject.transform.position = col.transform.position;
                        gameObject.transform.rotation = col.transform.rotation;
                        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
                        // Level 6 continues instead of completing. The vehicle's driving is
                        // switched off and LateContinue hides it after 1.5 s and raises
                        // isRollerReach.
                        gameObject.GetComponent<RCCCarControllerV2>().enabled = false;
                        StartCoroutine(LateContinue());
                    }
                    break;
                    
        }
    }

    void Update()
    {
        // Goal counters from other scripts: 5 for stoneFall, or 11 for isMatChange, which
        // MaterialChange also watches.
        if (GameManager.Instance.stoneFall == 5 || GameManager.Instance.isMatChange == 11)
        {
            if(!GameManager.Instance.isLevelComplete)
            {
            Fader.Instance.FadeIn(1f);
                    StartCoroutine(LateLevelComplete());
            }
        } 
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Terrain" && !GameManager.Instance.isGameOver)
        {
            Fader.Instance.FadeIn(1f);
            StartCoroutine(LateGameOver());
        }
        
        switch (Preferences.Instance.Level)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
        }
    }

    void OnCollisionExit(Collision col)
    {
        switch (Preferences.Instance.Level)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
        }
    }
 
    IEnumerator LateGameOver()
    {
        yield return new WaitForSeconds(1);
        Fader.Instance.FadeOut(1f);

        if (!GameManager.Instance.isGameOver)
        {
            FindObjectOfType<GameLogic>().OnGameOver();
        }
    }

    IEnumerator LateLevelComplete()
    {
        yield return new WaitForSeconds(1);
        // Fades back after the 1 s wait whether or not the level was already completed elsewhere.
        Fader.Instance.FadeOut(1f);

        if (!GameManager.Instance.isLevelComplete)
        {
            FindObjectOfType<GameLogic>().OnLevelComplete();
        }
    }

    IEnumerator LateContinue()
    {
        yield return new WaitForSeconds(1.5f);
        Fader.Instance.FadeOut(1f);
        gameObject.SetActive(false);
        // PlayerManager sees this flag and brings in the roller at its spawn.
        GameManager.Instance.isRollerReach = true;
    }

}
