/*
 * Keeps one AudioSource on this object switching between a main theme and a run-away theme; each
 * switch stops playback, swaps the clip and plays again.
 */
using UnityEngine;

public class AudioTheme : MonoBehaviour
{

	public AudioClip MainTheme;
	public AudioClip RunAwayTheme;

	// Use this for initialization
	void Start ()
	{
		// The main theme starts the first time the object becomes active.
		PlayMainTheme ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void PlayMainTheme ()
	{
		GetComponent<AudioSource> ().Stop ();
		GetComponent<AudioSource> ().clip = MainTheme;
		GetComponent<AudioSource> ().Play ();
	}
	
	public void PlayRunTheme ()
	{
		GetComponent<AudioSource> ().Stop ();
		GetComponent<AudioSource> ().clip = RunAwayTheme;
		GetComponent<AudioSource> ().Play ();

	}


	public void StopAll ()
	{
		GetComponent<AudioSource> ().Stop ();
	}
}
