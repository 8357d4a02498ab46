/*
 * Shows messages one at a time. AddMessage enqueues an inactive clone of the prefab. Each
 * message's close calls ShowNext, which dequeues and destroys the head and then shows the next
 * one.
 */
using System.Collections;
using UnityEngine;
public class NinjaMessageController : MonoBehaviour
{
	
	
	public NinjaMessage NinjaMessageHook;
	
	
	private Queue MessagesQueue;
	
	

	// Use this for initialization
	void Start ()
	{
	
	}
	
	/// <summary>
	/// Found on the first AddMessage call and reused afterwards.
	/// </summary>
	static NinjaMessageController controller;
	
	public static void AddMessage (string text)
	{
		if (controller == null) {
			controller = FindObjectOfType<NinjaMessageController> ();
		}
		if (controller.MessagesQueue == null) {
			controller.MessagesQueue = new Queue ();
		}
		NinjaMessage msg = Instantiate (controller.NinjaMessageHook);
		msg.text = text;
		msg.gameObject.SetActive (false);
		controller.MessagesQueue.Enqueue (msg);
		// A count of 1 means no other message is on screen, so this one is shown now; otherwise it
		// waits its turn.
		if (controller.MessagesQueue.Count == 1) {
			controller.ShowIt ();
		}
	}

	private void ShowIt ()
	{
		if (MessagesQueue.Count == 0) {
			return;
		}
		// Peek leaves the shown message in the queue, so later additions see a count above 1.
		NinjaMessage msg = (NinjaMessage)MessagesQueue.Peek ();
		msg.gameObject.SetActive (true);
		msg.Show ();
	}
	
	
	public void ShowNext ()
	{
		NinjaMessage msg = (NinjaMessage)MessagesQueue.Dequeue ();
		Destroy (msg.gameObject);
		ShowIt ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
