using UnityEngine;

public class StereoscopicSettings : MonoBehaviour
{
		private PersistentSettings settings;

		// Use this for initialization
		void Start ()
		{		
				// When no settings object exists, the current VR mode is left unchanged.
				GameObject settingsobject = GameObject.Find ("PersistentSettings");
				if (settingsobject != null) {
						settings = settingsobject.GetComponent<PersistentSettings> ();
						Cardboard.SDK.VRModeEnabled = settings.StereoScopic;

				}
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
