using UnityEngine;
using UnityEngine.UI;

public class EndScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void RestartFromMenu()
	{

        // Stereo rendering is switched off before going back to the menu scene.
        Cardboard.SDK.VRModeEnabled = false;
        Application.LoadLevel("modeselection");
        Resources.UnloadUnusedAssets();
    }
}
