/*
 * Turns the Cardboard head each frame. In VR mode the head follows the device. Otherwise head
 * tracking is switched off and the head is turned from the "Mouse X" and "Mouse Y" input axes.
 */
using UnityEngine;

public class BedRoomCustomInputMobile : MonoBehaviour
{
	
	public CardboardHead Head;	

	private bool UseMobileTouchInput = false;	
	private float XSensitivity = 4f;
	private float YSensitivity = 3f;
	
	private void RotateView ()
	{
		LookRotation (Head);
	}

	void Start ()
	{

	}


	public void LookRotation (CardboardHead head)
	{
		float yRot = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("Mouse X") * XSensitivity;
		float xRot = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("Mouse Y") * YSensitivity;
		
		Quaternion localRotation = head.transform.localRotation;
		// For example, Mouse X 0.5 gives 2 degrees of yaw and Mouse Y 1 gives 3 degrees of pitch.
		// Y is negated so that positive input tilts the head up.
		localRotation *= Quaternion.Euler (-xRot, yRot, 0.0f);
		
		Vector3 euler = localRotation.eulerAngles;
		// Rebuilding from x and y alone drops any roll that builds up from compounding rotations.
		localRotation = Quaternion.Euler (euler.x, euler.y, 0.0f);
		
		head.transform.localRotation = localRotation;
	}
	
	void Update ()
	{
		if (Cardboard.SDK.VRModeEnabled) {
			UseMobileTouchInput = false;
			Head.trackPosition = true;
			Head.trackRotation = true;
		} else {
			UseMobileTouchInput = true;
			Head.trackPosition = false;
			Head.trackRotation = false;
		}
		if (UseMobileTouchInput) {
			RotateView ();  
		}
	}

}
