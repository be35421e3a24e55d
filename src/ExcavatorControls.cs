/*
 * Drives an excavator rig from four UI sliders. Update reads which part flag is raised in the
 * shared GameManager and turns that part's transform a fixed step per call. It turns toward the
 * max limit when the slider is above 0.5 and toward the min limit when below, with the shared
 * Sound object on while moving and off at a limit. When the bucket is down while holding a load
 * over the drop location, the load becomes a snow particle burst that DeactivateSnow hides 2.5
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ExcavatorControls : MonoBehaviour {

	[Header("Excavator Parts")]
	public Slider Body;
	public Transform Body_T;
	public Slider Elbow;
	public Transform Elbow_T;
	public Slider Arm;
	public Transform Arm_T;
	public Slider Hand;
	public Transform Hand_T;

	[Header("Movement Ranges")]
	public float minBody;
	public float maxBody;
	public float minElbow;
	public float maxElbow;
	public float minArm;
	public float maxArm;
	public float minHand;
	public float maxHand;

	[Header("Excavator Sound")]
	public GameObject Sound;
	public GameObject SnowParticle;
	public GameObject SnowObject;


	/// <summary>
	/// Scratch value reused by every branch of Update; holds the current rotation remapped to
	/// -180..180 so it can be compared with signed limits.
	/// </summary>
	float angle;

	void Update () {
		// Runs independently of the part chain below; clearing inHand makes the drop happen once
		// per load although the other two flags stay true on later frames.
		if (GameManager.Instance.Exc_Down) {
			if (GameManager.Instance.inHand) {
				if (GameManager.Instance.At_location) {
					SnowParticle.SetActive (true);
					SnowObject.SetActive (false);
					GameManager.Instance.inHand = false;
					StartCoroutine (DeactivateSnow ());
				}
			}
		}

		// Only the first raised flag in the order Body, Elbow, Arm, Hands is acted on in a frame,
		// and a slider value of exactly 0.5 moves nothing.
		if(GameManager.Instance.Exc_Body)
		{
			if(Body.value > 0.5)
			{
				angle = Body_T.transform.localEulerAngles.y;
				// Euler angles read back in 0..360, so 350 becomes -10 and a limit such as minBody
				// = -90 compares directly.
				angle = (angle > 180) ? angle - 360 : angle;
				// The limit is checked before stepping, so a part can pass it by up to one step:
				// at 29 with maxBody 30 it ends at 31.
				if (angle < maxBody)
				{
					Body_T.localEulerAngles += new Vector3 (0, 2f, 0);
					Sound.SetActive (true);
				}
				else if (angle >= maxBody)
				{
					Sound.SetActive (false);
				}
			}
			else if(Body.value < 0.5)
			{
				angle = Body_T.transform.localEulerAngles.y;
				angle = (angle > 180) ? angle - 360 : angle;

				if (angle > minBody)
				{
					Body_T.localEulerAngles -= new Vector3 (0, 2f, 0);
					Sound.SetActive (true);
				}
				else if(angle <= minBody)
				{
					Sound.SetActive (false);
				}
			}
		}else if(GameManager.Instance.Exc_Elbow)
		{
			if(Elbow.value > 0.5)
			{
				angle = Elbow_T.transform.localEulerAngles.x;
				angle = (angle > 180) ? angle - 360 : angle;
				if (angle < maxElbow)
				{
					Elbow_T.localEulerAngles += new Vector3 (2f, 0, 0);
					Sound.SetActive (true);
				}
				else if (angle >= maxElbow)
				{
					Sound.SetActive (false);

				}
			}
			else if(Elbow.value < 0.5)
			{
				angle = Elbow_T.transform.localEulerAngles.x;
				angle = (angle > 180) ? angle - 360 : angle;
				if (angle > minElbow)
				{
					Elbow_T.localEulerAngles -= new Vector3 (2f, 0, 0);
					Sound.SetActive (true);
				}
				else if (angle <= minElbow)
				{
					Sound.SetActive (false);

				}
			}
		}else if(GameManager.Instance.Exc_Arm)
		{
			if(Arm.value > 0.5)
			{
				angle = Arm_T.transform.localEulerAngles.x;
				angle = (angle > 180) ? angle - 360 : angle;
				if (angle < maxArm)
				{
					Arm_T.localEulerAngles += new Vector3 (2f, 0, 0);
					Sound.SetActive (true);
				}
				else if (angle >= maxArm)
				{
					Sound.SetActive (false);

				}
			}
			else if(Arm.value < 0.5)
			{
				angle = Arm_T.transform.localEulerAngles.x;
				angle = (angle > 180) ? angle - 360 : angle;
				if (angle > minArm)
				{
					Arm_T.localEulerAngles -= new Vector3 (2f, 0, 0);
					Sound.SetActive (true);
				}
				else if( angle <= minArm)
				{
					Sound.SetActive (false);

				}
			}
		}else if(GameManager.Instance.Exc_Hands)
		{
			if(Hand.value > 0.5)
			{
				angle = Hand_T.transform.localEulerAngles.x;
				angle = (angle > 180) ? angle - 360 : angle;
				if (angle < maxHand)
				{
					Hand_T.localEulerAngles += new Vector3 (3f, 0, 0);
					// Tested on the raw 0..360 value after the 3 degree step: above 330
					// (normalized above -30) clears Exc_Down, and the lowering branch sets it
					// again inside 289..330 (about -71 to -30).
					if (Hand_T.localEulerAngles.x > 330)
					{
						GameManager.Instance.Exc_Down = false;
					}
					Sound.SetActive (true);
				}
				else if (angle >= maxHand)
				{
					Sound.SetActive (false);

				}
			}
			else if(Hand.value < 0.5)
			{
				angle = Hand_T.transform.localEulerAngles.x;
				angle = (angle > 180) ? angle - 360 : angle;
				if (angle > minHand)
				{
					Hand_T.localEulerAngles -= new Vector3 (3f, 0, 0);
					if(Hand_T.localEulerAngles.x >= 289)
					{
						if(Hand_T.localEulerAngles.x <= 330)
						{
							GameManager.Instance.Exc_Down = true;
						}
					}
					Sound.SetActive (true);
				}
				else if( angle <= minHand)
				{
					Sound.SetActive (false);

				}
			}
		}
	}

	/// <summary>
	/// Each slider raises its part's flag while pressed and clears it when released.
	/// </summary>
	public void MoveBody(bool state)
	{
		GameManager.Instance.Exc_Body = state;
	}

	public void MoveElbow(bool state)
	{
		GameManager.Instance.Exc_Elbow = state;
	}

	public void MoveArm(bool state)
	{
		GameManager.Instance.Exc_Arm = state;
	}

	public void MoveHand(bool state)
	{
		GameManager.Instance.Exc_Hands = state;
	}

	/// <summary>
	/// Started once per drop; the delay lets the particle play before it is hidden.
	/// </summary>
	IEnumerator DeactivateSnow()
	{
		yield return new WaitForSeconds (2.5f);
		SnowParticle.SetActive (false);
	}
}
