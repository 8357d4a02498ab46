using UnityEngine;

public class ObjectCollisionSound : MonoBehaviour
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
	/// Plays on every trigger entry, restarting the clip if it is already playing.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		GetComponent<AudioSource> ().Play ();
		
	}

}
