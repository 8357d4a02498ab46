using UnityEngine;

public class SecretPath : MonoBehaviour
{
	public GameObject InvisibleObject;

	void Start ()
	{
	
	}

	/// <summary>
	/// Runs each time this object is enabled, revealing the hidden object and angel 0 together.
	/// </summary>
	void OnEnable ()
	{
		InvisibleObject.SetActive (true);
		FindObjectOfType<AngelGroup> ().GetAngel (0).gameObject.SetActive (true);
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
