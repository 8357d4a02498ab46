using UnityEngine;

public class AngelTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only the collider named exactly "NinjaCam" counts as touching the parent angel.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
			Debug.Log("OnTriggerEnter OnTriggerEnter OnTriggerEnter OnTriggerEnter OnTriggerEnter OnTriggerEnter "+other.name);
		if (other.name.Equals ("NinjaCam") && GetComponentInParent<Angel>() ) {

			GetComponentInParent<Angel>().AngelTouch(); 

		}
	}
}
