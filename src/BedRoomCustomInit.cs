using UnityEngine;

public class BedRoomCustomInit : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Turns headset mode off before loading the mode selection scene, so the next scene starts in
	/// non-VR view.
	/// </summary>
	public void GoBackHome ()
	{
		Cardboard.SDK.VRModeEnabled = false;
		Application.LoadLevelAsync ("modeselection");
	}
}
