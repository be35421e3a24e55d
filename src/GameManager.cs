/*
 * Holds the global flags and counters that the excavator, truck and trigger scripts read and write
 * to coordinate the level, through one lazily created shared instance.
 */
using UnityEngine;

public class GameManager {

	static GameManager instance = null;

	public bool Exc_Body;
	public bool Exc_Elbow;
	public bool Exc_Arm;
	public bool Exc_Hands;
	public bool Exc_Camera;
	public bool inHand;
	public bool ObjectFall;
	public bool Exc_Down;
	public bool At_location;
	public bool Truck_Door;
	public bool Truck_Trailer;
	public bool AtDrop;
	public bool DoorDown;
	public bool nextMsg;
	public bool isGameOver;
	public bool isLevelComplete;
	public bool isToturialComplete;
	public int stoneFall;
	public bool isBullDozerActive;
	public bool isRollerReach;
	public int isMatChange;
	public int lookCount;
	public bool isGeneral;
	public string GeneralText = string.Empty;

	private GameManager ()
	{
	}

	public static GameManager Instance
	{
		get
		{
			// Created on first access; the private constructor keeps this the only instance.
			if(instance == null)
			{
				instance = new GameManager ();
			}
			return instance;
		}
	}

}
