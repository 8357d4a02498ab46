using UnityEngine;

public class BackButtonHandler : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Escape is what the Android back button reports.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ReturnToMainScreen ();
		}
	}
	
	public void ReturnToMainScreen ()
	{
		// Loads synchronously, so the current scene stops until the new one is ready.
		Application.LoadLevel ("modeselection");
	}
}
