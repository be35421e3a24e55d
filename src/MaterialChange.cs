/*
 * Repaints road pieces as this trigger passes them, on levels 5 and 6 only. Each RoadPiece gets
 * rockMat or finalMat, loses its BoxCollider and adds one to isMatChange. At 11 pieces Update
 * freezes the body, fades and completes the level through GameLogic after 1 s. On level 5,
 * Anim-tagged triggers also drive the Takein and TakeOut animation and the particle object.
 */
using UnityEngine;
using System.Collections;

public class MaterialChange : MonoBehaviour {
    public Material startMat, rockMat, finalMat;
    [Header("Only Level5")]
    public Animator anim;
    public GameObject partiCle;
	// Use this for initialization
	void Start ()
    {
        // Counter reset here too, since Update compares it with 11.
        GameManager.Instance.isMatChange = 0;
        partiCle.SetActive(false);
   
    }
    void OnTriggerEnter(Collider col)
    {
        switch (Preferences.Instance.Level)
        {
            case 5:
                if (col.gameObject.tag == "RoadPiece"  && Preferences.Instance.Level == 5)
                {
                    // Removing the piece's BoxCollider stops it from entering the trigger again,
                    // so each piece counts once.
                    Destroy(col.GetComponent<BoxCollider>());
                    col.GetComponent<MeshRenderer>().material = rockMat;
                    GameManager.Instance.isMatChange++;
                }
                if (col.gameObject.tag == "Anim")
                {
                   anim.SetTrigger("Takein");
                   partiCle.SetActive(true);
                }
                break;
            case 6:
                if (col.gameObject.tag == "RoadPiece")
                {
                    Destroy(col.GetComponent<BoxCollider>());
                    col.GetComponent<MeshRenderer>().material = finalMat;
                    GameManager.Instance.isMatChange++;
                }  

                break;
        }
  
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Anim" && Preferences.Instance.Level == 5)
        {
          anim.SetTrigger("TakeOut");
          partiCle.SetActive(false);
        }
    }

	void Update () 
    {
        // Eleven repainted pieces complete the level. PlayerTask watches the same count.
        if (GameManager.Instance.isMatChange == 11 && !GameManager.Instance.isLevelComplete)
        {
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
            Fader.Instance.FadeIn(1f);
            StartCoroutine(LateLevelComplete());
        }
	}

    IEnumerator LateLevelComplete()
    {
        yield return new WaitForSeconds(1);
        Fader.Instance.FadeOut(1f);

        // Rechecked after the delay, because PlayerTask may have completed the level in the
        // meantime.
        if (!GameManager.Instance.isLevelComplete)
        {
            FindObjectOfType<GameLogic>().OnLevelComplete();
        }
    }
}
