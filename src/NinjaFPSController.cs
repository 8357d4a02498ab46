using UnityEngine;

/// <summary>
/// Walks the player along the main camera's view, kept level.
/// </summary>
public class NinjaFPSController : MonoBehaviour
{
	public static float NinjaSpeed;
	public bool Backward;

	void Start ()
	{
		// The player stands until the level's title sets the speed.
		NinjaSpeed = 0f;
	}

	void Update ()
	{
		Vector3 view = Camera.main.transform.forward;
		view.y = 0;
		float step = NinjaSpeed * NinjaPlayer.UserParams.Speed * Time.deltaTime;
		transform.position = transform.position + view.normalized * (Backward ? -step : step);
	}
}
