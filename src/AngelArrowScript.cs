using UnityEngine;

/// <summary>
/// Holds the hint arrow that AngelHelper switches on.
/// </summary>
public class AngelArrowScript : MonoBehaviour
{

	public GameObject arrow;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
