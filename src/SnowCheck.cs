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

	void OnCollisionEnter(Collision col)
	{
		// Destroying the stone means each one is counted once.
		if (col.gameObject.tag == "Terrain" || col.gameObject.tag == "Sides") {
			GameManager.Instance.stoneFall++;
			Destroy (gameObject);
		}
	}
}
