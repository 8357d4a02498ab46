/*
 * One queued on-screen message. Show puts it under the main camera, and three seconds later close
 * tells the controller to move on and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class NinjaMessage : MonoBehaviour
{
	
	
	public NinjaMessageController ninjaMsgCOntrollerHook;
	
	public Text label;
	public string text;
	
	private NinjaMessageController msgController;
	
	void Start ()
	{
		// The controller sets text while the object is still inactive, so it is in place by the
		// time Start copies it here.
		label.text = text;
		msgController = FindObjectOfType<NinjaMessageController> ();
	}
	
	public void Show ()
	{
		// Passing false keeps the prefab's local offset from the camera.
		gameObject.transform.SetParent (Camera.main.transform, false);
		Invoke ("close", 3);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	
	private void close ()
	{
		msgController.ShowNext ();
		Destroy (gameObject);
	}
}
