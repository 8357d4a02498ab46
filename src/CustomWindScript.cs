using UnityEngine;

public class CustomWindScript : MonoBehaviour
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
	/// Drifts the object along +x at 0.2 units per second; deltaTime in FixedUpdate gives the fixed
	/// step, so 50 steps move it 0.2.
	/// </summary>
	void FixedUpdate ()
	{
		Vector3 vector3 = this.gameObject.transform.position;
		vector3.x += 0.2f * UnityEngine.Time.deltaTime;
		this.gameObject.transform.position = vector3;
	}
}
