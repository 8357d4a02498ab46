using UnityEngine;

public class CustomHeightController : MonoBehaviour
{
	
	public float MinHight = -10f;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Treats dropping below MinHight as a hit, every frame until the object is back above it.
		if (this.gameObject.transform.position.y < MinHight) {
			FindObjectOfType<NinjaPlayer> ().UserHit ();
		}
	}
}
