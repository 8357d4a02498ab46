using UnityEngine;

public class LoaderItemScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
		// Moves the object directly under the root of its own hierarchy.
		gameObject.transform.SetParent (gameObject.transform.root);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
