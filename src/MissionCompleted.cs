/*
 * Runs the end-of-mission flow each time its object is enabled. It saves the level's
 * destroyed-crack score and total in PlayerPrefs and shows the player's stats. It then restarts
 * the level, moves to Nextlevel after four seconds, or unlocks LevelToUnlock and loads SceneToLoad
 * at once. Custom analytics events record restarts and finishes, and the next level is loaded
 * either directly or additively through a LevelSwitcher scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class MissionCompleted : MonoBehaviour {
	public Text text1;
	public Text text2;
	public string Nextlevel;
	public string LevelToUnlock;
	public string SceneToLoad;
	public bool LoadWithLevelSwitcher;
	public string SwitcherMessage;
	public bool Restart;
	public Text TextCoins;
	public Text TextSpeed;
	public Text TextScrewDriver;
	public Text TextBackwardWalking;
	public GameObject SceneObjectToHide;
	// Use this for initialization
	void Start () {
	}

	void Update () {
	}
	void OnEnable(){

		int cracks = FindObjectOfType<TimeCracksContainer>().GetCracksCount();
		Debug.Log ("destroyed #" + TimeSpaceCrack.DestroyedCracksCount + "/" + cracks);

		string levelName = Application.loadedLevelName;
		// Keys are the scene name plus _SCORE and _TOTAL; for example, a scene named Level1 stores
		// Level1_SCORE.
		PlayerPrefs.SetInt (levelName + "_SCORE", TimeSpaceCrack.DestroyedCracksCount);
		PlayerPrefs.SetInt (levelName + "_TOTAL", cracks);
		TextCoins.text = "Coins: " + NinjaPlayer.UserParams.Coins;
		TextSpeed.text = "Walking speed: " + NinjaPlayer.UserParams.Speed;
		TextScrewDriver.text = "ScrewDriver Energy: " + NinjaPlayer.UserParams.ScrewDriver;
		TextBackwardWalking.text = "Backward Walking: " + NinjaPlayer.UserParams.BackwardWalkingDuration;
		// Restart takes priority over Nextlevel, and a null or empty Nextlevel falls through to
		// the final branch.
		if (Restart) {
			SendAnalyticsRestartingLevel (Application.loadedLevelName);
			RestartLevelLater ();

		} else if (Nextlevel != null && Nextlevel.Length > 0) {
			text1.text = "Nice Job!";
			text2.text = "Moving to the next dimension";
			Debug.Log ("loading next level: " + Nextlevel);
			
			Invoke ("loadNextLevel", 4);

			SendAnalyticsFinishedLevel (Application.loadedLevelName);
		} else {
			//This will force the fader of the next scene to be activated
			PlayerPrefs.SetInt (LevelToUnlock + "_UNLOCKED", 1);
			// An empty LevelToUnlock only logs an error, and the scene load still goes ahead.
			if (LevelToUnlock.Length == 0) {
				Debug.LogError ("You forgot to specify the name of the level to unlock in themissioncompleted script in scene: " + Application.loadedLevelName);
			}
			text1.text = "Nice Job!";
			text2.text = "Your are great!";
			Debug.Log ("loading  endscreen scene");

			Application.LoadLevelAsync (SceneToLoad);
			SendAnalyticsFinishedLevel (Application.loadedLevelName);

		}


	}

	void restartlevel(){
		
		// The count is static and nothing in this class resets it, so it is zeroed here before the
		// level starts again.
		TimeSpaceCrack.DestroyedCracksCount = 0;

		Debug.Log("invoked  restartlevel");
		//includes threadpriority and Time.timescale = 1
		MissionGenerator.Instance.StartLevel (0);
		gameObject.SetActive (false);

	}
	
	void loadNextLevel(){
		

		
		string levelNametoMark = Nextlevel;
		// Falls back to LevelToUnlock when Nextlevel is empty.
		if (levelNametoMark.Length == 0) {
			levelNametoMark = LevelToUnlock;
		}
		
		
		PlayerPrefs.SetInt (levelNametoMark + "_UNLOCKED", 1);
		
		if (!LoadWithLevelSwitcher) {

			Application.LoadLevelAsync(Nextlevel );

		} else {

			// The switcher scene gets the target level through PersistentSettings, which is
			// created here if no such object exists yet.
			GameObject settingsobject = GameObject.Find ("PersistentSettings");
			if (settingsobject == null) {
				settingsobject = new GameObject ("PersistentSettings");
				settingsobject.AddComponent<PersistentSettings> ();

			}
			PersistentSettings settings = settingsobject.GetComponent<PersistentSettings> ();
			settings.NextLevel = Nextlevel;

			Application.LoadLevelAdditiveAsync ("LevelSwitcher");
			FindObjectOfType<AudioTheme>().StopAll();
			if (SceneObjectToHide != null)
				SceneObjectToHide.SetActive(false);

		}
		// Removes only this component, not its GameObject, so this mission flow cannot start again
		// from it.
		Destroy (this);

	}

	IEnumerator Fadein(){
		
		CanvasGroup cg = gameObject.GetComponent<CanvasGroup> ();
		
		float alpha = 0;
		while (alpha <= 1) {
			cg.alpha = alpha;
			yield return null;
			alpha += 0.01f;
		}
	}
	void RestartLevelLater(){
		
		text1.text = "They got you";
		text2.text = "You are trapped in this dimension";
		
		// Toggling the text objects off and on fires their OnDisable and OnEnable callbacks again.
		text1.gameObject.SetActive (false);
		text2.gameObject.SetActive (false);
		text1.gameObject.SetActive (true);
		text2.gameObject.SetActive (true);

		Invoke ("restartlevel", 4);
		
	}
					 
	/// <summary>
	/// Both analytics senders use the same event name and differ only in the dictionary key:
	/// restarting level versus finished level.
	/// </summary>
	void SendAnalyticsRestartingLevel(string scenename){
		
		string eventname = "level_missionfinish";
		
		var eventData = new Dictionary<string, object>();
		eventData.Add ("restarting level", scenename);

		Analytics.CustomEvent (eventname, eventData);
		
		
	}
	void SendAnalyticsFinishedLevel(string scenename){
		
		string eventname = "level_missionfinish";
		
		var eventData = new Dictionary<string, object>();
		eventData.Add ("finished level", scenename);
		
		Analytics.CustomEvent (eventname, eventData);


	}
}
