using UnityEngine;

/// <summary>
/// A weeping angel: it knows whether it is seen and hands that on to its navigator.
/// </summary>
public class Angel : MonoBehaviour
{
	public bool IsVisible;

	void OnBecameVisible ()
	{
		SetVisible (true);
	}

	void OnBecameInvisible ()
	{
		SetVisible (false);
	}

	void SetVisible (bool visible)
	{
		IsVisible = visible;
		GetComponent<AngelNavigator> ().AngelIsVisible = visible;
	}

	public float GetDistanceFromCamera ()
	{
		return Vector3.Distance (transform.position, Camera.main.transform.position);
	}

	public void AngelTouch ()
	{
		FindObjectOfType<NinjaPlayer> ().UserHit ();
	}

	public void StopAngel (bool value)
	{
		GetComponent<AngelNavigator> ().Stop (value);
	}
}
