using UnityEngine;

public class CursedPlanetSpecificInit : MonoBehaviour, LevelSpecificInit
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
	/// Raises ScrewDriver to at least 3 and never lowers a larger value.
	/// </summary>
	public void InitializeLevel ()
	{
		if (NinjaPlayer.UserParams.ScrewDriver < 3f) {
			NinjaPlayer.UserParams.ScrewDriver = 3f;
		}
	}
}
