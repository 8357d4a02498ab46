using UnityEngine;

public class NextLevelLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Loads the scene named by PersistentSettings.NextLevel. Nothing happens if no object named
	/// PersistentSettings is found.
	/// </summary>
	public void startLevel()
	{
		GameObject tempSettingObj;

		tempSettingObj = GameObject.Find("PersistentSettings");

		if (tempSettingObj != null) {
			PersistentSettings PersistentSettingsScript = tempSettingObj.GetComponent<PersistentSettings> ();
			Application.LoadLevelAsync (PersistentSettingsScript.NextLevel);	

		}
	}
	
    // Update is called once per frame
	void Update () {
	}
}
