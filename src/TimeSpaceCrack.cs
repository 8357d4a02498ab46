using UnityEngine;

/// <summary>
/// A time crack that the player fixes with the screwdriver.
/// </summary>
public class TimeSpaceCrack : MonoBehaviour
{
	public static int DestroyedCracksCount;
	public bool Interactable = true;

	/// <summary>
	/// Called by the crack's gaze or click event; fixing spends one ScrewDriver energy.
	/// </summary>
	public void OnFixClick ()
	{
		if (!Interactable || NinjaPlayer.UserParams.ScrewDriver < 1f)
			return;
		NinjaPlayer.UserParams.ScrewDriver--;
		DestroyedCracksCount++;
		if (DestroyedCracksCount == 1 && FindObjectOfType<AngelHelper> ())
			FindObjectOfType<AngelHelper> ().ShowHelpOnAngel ();
		Destroy (gameObject);
	}
}
