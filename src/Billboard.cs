using UnityEngine;

public class Billboard : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
		// Keeps the object facing the main camera each frame, with world up as up.
		transform.LookAt (Camera.main.transform.position,Vector3.up);
	}
}
