using UnityEngine;

public class AngelHelper : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ShowHelpOnAngel ()
	{
		// Does nothing in scenes without an AngelArrowScript; otherwise shows the arrow and
		// reports the first crack.
		if (FindObjectOfType<AngelArrowScript> ()) {
			
			FindObjectOfType<AngelArrowScript> ().arrow.SetActive (true);
			
			FindObjectOfType<NinjaPlayer> ().FirstCrackDestroyed ();

		}
	}
}
