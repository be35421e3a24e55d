using UnityEngine;

public class SnowCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.Instance.isBullDozerActive) {
			// Light only while the bulldozer is active, heavy otherwise.
			gameObject.GetComponent<Rigidbody> ().mass = 1;
		} else {
			gameObject.GetComponent<Rigidbody> ().mass = 1000;
		}
	
	}

	bool counted;

	void OnCollisionEnter(Collision col)
	{
		// Destroy waits for the end of the frame, so a stone that meets terrain and sides in one
		// physics step is kept from counting twice by the flag.
		if (!counted && (col.gameObject.tag == "Terrain" || col.gameObject.tag == "Sides")) {
			counted = true;
			GameManager.Instance.stoneFall++;
			Destroy (gameObject);
		}
	}
}
