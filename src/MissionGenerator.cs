using UnityEngine;

/// <summary>
/// Starts the level: runs its own init, lets the cracks be fixed after the help, and restarts it.
/// </summary>
public class MissionGenerator : MonoBehaviour
{
	public static MissionGenerator Instance;

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		LevelSpecificInit init = GetComponent<LevelSpecificInit> ();
		if (init != null)
			init.InitializeLevel ();
	}

	/// <summary>
	/// Loads the level's scene again, delay seconds from now.
	/// </summary>
	public void StartLevel (int delay)
	{
		Application.backgroundLoadingPriority = ThreadPriority.High;
		Time.timeScale = 1f;
		Invoke ("LoadLevel", delay);
	}

	void LoadLevel ()
	{
		Application.LoadLevelAsync (Application.loadedLevelName);
	}

	public void FinishHelp ()
	{
		FindObjectOfType<TimeCracksContainer> ().TimeCrakcsInteractable (true);
	}
}
