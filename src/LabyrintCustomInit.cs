using UnityEngine;


public class LabyrintCustomInit : MonoBehaviour
{
	public PortalScript portal;
	// Use this for initialization
	void Start ()
	{
		
	}

	/// <summary>
	/// Enabling the portal here and again each frame keeps it active if something else disables it.
	/// </summary>
	void OnEnable ()
	{
		portal.gameObject.SetActive (true);
	}

	// Update is called once per frame
	void Update ()
	{
		portal.gameObject.SetActive (true);
	}
}
