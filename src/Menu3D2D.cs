/*
 * Menu for choosing a stereoscopic (3D) or flat (2D) view. Either click stores the choice on the
 * scene's PersistentSettings object, disables the panel and shoves it off with physics. Two
 * seconds later ShowCanvas2 reveals the next canvas and dims the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu3D2D : MonoBehaviour {
	public RectTransform Button3D;
	public RectTransform Button2D;
    public GameObject Panel;
    public GameObject Canvas2;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// The pushed object needs a Rigidbody. A small force at the button's position tips the panel,
	/// and a forward force of 10000 sends it off.
	/// </summary>
	public void PushObjectAway(GameObject objectopush, RectTransform rectbutton)
	{
		objectopush.GetComponent<Rigidbody> ().AddForceAtPosition (transform.forward, rectbutton.transform.position);
		objectopush.GetComponent<Rigidbody> ().AddForce (transform.forward * 10000);
	}

	public void Click3D()
	{
		// Find needs an active object named PersistentSettings in the scene; the choice stored on
		// it is read by later screens.
		GameObject tempSettingObj = GameObject.Find("PersistentSettings");
		PersistentSettings PersistentSettingsScript = tempSettingObj.GetComponent<PersistentSettings> ();
		PersistentSettingsScript.StereoScopic = true;
        Panel.GetComponent<CanvasGroup>().interactable = false;
        PushObjectAway(Panel, Button3D);
        // The two-second delay gives the panel time to fly off before Canvas2 appears.
        Invoke ("ShowCanvas2", 2);
	}

	public void Click2D()
	{
		GameObject tempSettingObj = GameObject.Find("PersistentSettings");
		PersistentSettings PersistentSettingsScript = tempSettingObj.GetComponent<PersistentSettings> ();
		PersistentSettingsScript.StereoScopic = false;
        Panel.GetComponent<CanvasGroup>().interactable = false;
        PushObjectAway (Panel, Button2D);
        Invoke ("ShowCanvas2", 2);
	}

    public void ShowCanvas2()
    {
        Canvas2.SetActive(true);
        Panel.GetComponent<CanvasGroup>().alpha = 0.5f;

    }



}
