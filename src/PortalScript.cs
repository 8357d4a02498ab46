using UnityEngine;

/// <summary>
/// The portal out of the level, inactive until enough cracks are fixed.
/// </summary>
public class PortalScript : MonoBehaviour
{
	// The level's mission-completed panel, inactive until the player enters.
	public MissionCompleted MissionCompletedPanel;

	public void Enable ()
	{
		gameObject.SetActive (true);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.name.Equals ("NinjaCam"))
			MissionCompletedPanel.gameObject.SetActive (true);
	}
}
