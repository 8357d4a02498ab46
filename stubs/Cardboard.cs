// Stand-in for the Cardboard SDK (the headset device): the VR mode switch and the head's tracking
// switches. No device is read, so the head only turns when a script turns it.
using UnityEngine;

public class Cardboard : MonoBehaviour
{
    static Cardboard sdk;
    public bool VRModeEnabled = true;

    public static Cardboard SDK
    {
        get
        {
            if (sdk == null) sdk = new GameObject("Cardboard").AddComponent<Cardboard>();
            return sdk;
        }
    }
}

public class CardboardHead : MonoBehaviour
{
    public bool trackPosition = true;
    public bool trackRotation = true;
}
