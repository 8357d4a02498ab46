/*
 * Starts loading SceneName asynchronously. If a PersistentSettings object asks to play just the
 * intro, the flag is cleared instead, and the mode selection scene loads five seconds later with
 * VR mode off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loader : MonoBehaviour {

	public string SceneName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void LoadGame(){

		GameObject settingsobject = GameObject.Find ("PersistentSettings");
		if (settingsobject != null) {
			PersistentSettings settings = settingsobject.GetComponent<PersistentSettings>();
			if (settings.PlayJustIntro==true){
				settings.PlayJustIntro=false;
				Invoke("ReturnToMainScreen",5);
			}
			else 
				Application.LoadLevelAsync(SceneName);
		} else 
			Application.LoadLevelAsync(SceneName);
	}
	public void ReturnToMainScreen(){
		Cardboard.SDK.VRModeEnabled = false;
		Application.LoadLevelAsync ("modeselection");
	}
}
