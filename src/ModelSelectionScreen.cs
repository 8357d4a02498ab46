using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The mode selection scene's dialogs: one in front at a time, the ones it covers kept behind it.
/// </summary>
public class ModelSelectionScreen : MonoBehaviour
{
	public GameObject CurrentDialog;
	private Stack<GameObject> covered = new Stack<GameObject> ();
	private Dictionary<GameObject, Vector3> places = new Dictionary<GameObject, Vector3> ();

	/// <summary>
	/// Opens a copy of the dialog template in front of the current dialog.
	/// </summary>
	public void StartDialog (GameObject dialog)
	{
		covered.Push (CurrentDialog);
		CurrentDialog = Instantiate (dialog);
		CurrentDialog.SetActive (true);
	}

	/// <summary>
	/// Closes the dialog in front; the one under it comes back where it stood and takes clicks again.
	/// </summary>
	public void Back ()
	{
		Destroy (CurrentDialog);
		CurrentDialog = covered.Pop ();
		CurrentDialog.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		if (places.ContainsKey (CurrentDialog))
			CurrentDialog.transform.position = places [CurrentDialog];
		CanvasGroup panel = CurrentDialog.transform.Find ("Panel").GetComponent<CanvasGroup> ();
		panel.interactable = true;
		panel.alpha = 1;
	}

	/// <summary>
	/// Pushes the dialog away as Menu3D2D does. closing: the dialog goes for good; otherwise its place
	/// is kept for Back.
	/// </summary>
	public void PushObjectAway (GameObject dialog, RectTransform button, bool closing)
	{
		if (!closing)
			places [dialog] = dialog.transform.position;
		dialog.GetComponent<Rigidbody> ().AddForceAtPosition (transform.forward, button.transform.position);
		dialog.GetComponent<Rigidbody> ().AddForce (transform.forward * 10000);
	}
}
