using UnityEngine;

/// <summary>
/// The player: its parameters, kept from level to level while the game runs, and what happens to it.
/// </summary>
public class NinjaPlayer : MonoBehaviour
{
	public class Parameters
	{
		public int Coins;
		public float Speed = 1f;
		public float ScrewDriver;
		public float BackwardWalkingDuration;
	}

	public static Parameters UserParams = new Parameters ();

	// The level's failure panel, inactive until the player is hit.
	public MissionCompleted FailurePanel;

	/// <summary>
	/// Shows the failure panel; a hit while it shows changes nothing.
	/// </summary>
	public void UserHit ()
	{
		FailurePanel.gameObject.SetActive (true);
	}

	public void LevelNameIsOver ()
	{
		HelpAnimation help = FindObjectOfType<HelpAnimation> ();
		if (help)
			help.ShowHelp1 ();
	}

	public void FirstCrackDestroyed ()
	{
		FindObjectOfType<AudioTheme> ().PlayRunTheme ();
	}
}
