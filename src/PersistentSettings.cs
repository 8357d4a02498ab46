using UnityEngine;

/// <summary>
/// The choices that outlive a scene, on the object named "PersistentSettings".
/// </summary>
public class PersistentSettings : MonoBehaviour
{
	public bool PlayJustIntro;
	public bool StereoScopic;
	public string NextLevel;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}
}
