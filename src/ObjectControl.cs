/*
 * Tracks the bucket's trigger contacts: a Stone shows the lifted load and sets inHand, the Truck
 * while loaded reveals the next load view, and Location entry and exit toggle At_location. Update
 * ends the level after four fallen stones or two delivered loads.
 */
using UnityEngine;
using System.Collections;

public class ObjectControl : MonoBehaviour {

	public GameObject Lift_Object;
	public GameObject look1;
	public GameObject look2;

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Stone") {
			Lift_Object.SetActive (true);
			GameManager.Instance.inHand = true;
		} else if (col.gameObject.tag == "Truck" && GameManager.Instance.lookCount == 0 && GameManager.Instance.inHand) {
			Lift_Object.SetActive (false);
			look1.SetActive (true);
			GameManager.Instance.lookCount = 1;
			GameManager.Instance.inHand = false;
		}
		else if (col.gameObject.tag == "Truck" && GameManager.Instance.lookCount == 1 && GameManager.Instance.inHand) {
			Lift_Object.SetActive (false);
			look2.SetActive (true);
			GameManager.Instance.inHand = false;
			GameManager.Instance.lookCount = 2;
		}
		else if (col.gameObject.tag == "Location") {
			GameManager.Instance.At_location = true;
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Location") {
			GameManager.Instance.At_location = false;
		}
	}


	void Update()
	{
		if (GameManager.Instance.stoneFall == 4 || GameManager.Instance.lookCount == 2) {
			if (!GameManager.Instance.isLevelComplete) {
				Fader.Instance.FadeIn (1);
				StartCoroutine (LateLevelComplete ());
			}	
		}
	}

	IEnumerator LateLevelComplete()
	{
		yield return new WaitForSeconds (1.5f);
		Fader.Instance.FadeOut (1);
		// Rechecked after the wait, since Update can start this coroutine on several frames before
		// isLevelComplete changes.
		if (!GameManager.Instance.isLevelComplete) {
			FindObjectOfType<GameLogic> ().OnLevelComplete ();
		}
	}
}
