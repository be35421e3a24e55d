using UnityEngine;

/// <summary>
/// Saved progress and settings, kept in PlayerPrefs so they outlive any scene. Like GameManager it
/// is not a MonoBehaviour.
/// </summary>
public class Preferences {

	static Preferences instance = null;

	/// <summary>
	/// Raised when a rewarded ad has been watched after game over. GameLogic revives the player and
	/// clears it.
	/// </summary>
	public bool Reward;

	private Preferences ()
	{
	}

	/// <summary>
	/// Created on first access.
	/// </summary>
	public static Preferences Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new Preferences ();
			}
			return instance;
		}
	}

	/// <summary>
	/// The level being played, 1-based.
	/// </summary>
	public int Level
	{
		get { return PlayerPrefs.GetInt ("Level", 1); }
		set { PlayerPrefs.SetInt ("Level", value); }
	}

	/// <summary>
	/// How many levels are unlocked, from level 1 on.
	/// </summary>
	public int LevelUnlock
	{
		get { return PlayerPrefs.GetInt ("LevelUnlock", 1); }
		set { PlayerPrefs.SetInt ("LevelUnlock", value); }
	}

	/// <summary>
	/// Main menu visits, counted by MainMenuUI.
	/// </summary>
	public int RateUs
	{
		get { return PlayerPrefs.GetInt ("RateUs", 0); }
		set { PlayerPrefs.SetInt ("RateUs", value); }
	}

	/// <summary>
	/// 1 once the player has tapped a rate button.
	/// </summary>
	public int isRate
	{
		get { return PlayerPrefs.GetInt ("isRate", 0); }
		set { PlayerPrefs.SetInt ("isRate", value); }
	}
}
