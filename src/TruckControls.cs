/*
 * Moves a truck's trailer and rear door from two UI sliders, stepping the raised part's x rotation
 * toward its limits like the excavator does, with Truck_Trailer taking priority over Truck_Door.
 * The shared Sound object is on only while a part moves. Lowering past fixed angles swaps the
 * visible load and flags the door as down.
 */
using UnityEngine;
using UnityEngine.UI;

public class TruckControls : MonoBehaviour {
	[Header("Truck Parts")]
	public Slider Trailer;
	public Transform Trailer_T;
	public Slider Door;
	public Transform Door_T;

	[Header("Movement Ranges")]
	public float minTrailer;
	public float maxTrailer;
	public float minDoor;
	public float maxDoor;

	[Header("Truck Sound")]
	public GameObject Sound;
	public GameObject TruckSnow1;
	public GameObject TruckSnow2;
	

	float angle;

	void Start () {
	
	}

	void Update () {
		if(GameManager.Instance.Truck_Trailer)
		{
			if(Trailer.value > 0.5)
			{
				angle = Trailer_T.transform.localEulerAngles.x;
				angle = (angle > 180) ? angle - 360 : angle;
				if (angle < maxTrailer)
				{
					// 0.3 degrees per call, much slower than the excavator's 2 degree steps.
					Trailer_T.localEulerAngles += new Vector3 (.3f, 0, 0);
					Sound.SetActive (true);
				}
				else if(angle >= maxTrailer)
				{
					Sound.SetActive (false);				
				}

			}
			else if(Trailer.value < 0.5)
			{
				angle = Trailer_T.transform.localEulerAngles.x;
				angle = (angle > 180) ? angle - 360 : angle;

				if (angle > minTrailer)
				{
					Trailer_T.localEulerAngles -= new Vector3 (.3f, 0, 0);
					// Tested on the angle read before this step, so the swap to TruckSnow2 happens
					// once the trailer is already at -35 or lower.
					if(angle <= -35)
					{
						TruckSnow1.SetActive (false);
						TruckSnow2.SetActive (true);
					}
					Sound.SetActive (true);
				}
				else if(angle <= minTrailer)
				{
					Sound.SetActive (false);
				}
			}
		}
		else if(GameManager.Instance.Truck_Door)
		{
			// The door's slider is the reverse of the trailer's: below 0.5 raises the angle toward
			// maxDoor.
			if(Door.value < 0.5)
			{
				angle = Door_T.transform.localEulerAngles.x;
				angle = (angle > 180) ? angle - 360 : angle;
				if (angle < maxDoor)
				{
					Door_T.localEulerAngles += new Vector3 (1f, 0, 0);
					Sound.SetActive (true);
				}
				else if(angle >= maxDoor)
				{
					Sound.SetActive (false);

				}

			}
			else if(Door.value > 0.5)
			{
				angle = Door_T.transform.localEulerAngles.x;
				angle = (angle > 180) ? angle - 360 : angle;

				if (angle > minDoor)
				{
					Door_T.localEulerAngles -= new Vector3 (1f, 0, 0);
					// Uses the pre-step angle; this class never clears DoorDown.
					if(angle <= -70)
					{
						GameManager.Instance.DoorDown = true;
					}
					Sound.SetActive (true);
				}
				else if(angle <= minDoor)
				{
					Sound.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Each slider raises its part's flag while pressed and clears it when released.
	/// </summary>
	public void MoveTrailer(bool state)
	{
		GameManager.Instance.Truck_Trailer = state;
	}

	public void MoveDoor(bool state)
	{
		GameManager.Instance.Truck_Door = state;
	}
}
