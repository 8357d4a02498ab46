/*
 * Controls a dialog's back and join buttons. Back asks ModeSelection to push the current dialog
 * away, then calls back one second later to return to the previous screen. Join opens a web page.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoinUs : MonoBehaviour {
    public RectTransform JoinBUtton;
    public RectTransform BackBUtton;
    public ModelSelectionScreen ModeSelection;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void OnBackClick()
    {
        ModeSelection.PushObjectAway(ModeSelection.CurrentDialog, BackBUtton, true);
        Invoke("back", 1);
    }

    public void OnJoinClick()
    {
        Application.OpenURL("http://vrgame.example/contest/");
    }

    public void back()
    {
        ModeSelection.Back();
    }

}
