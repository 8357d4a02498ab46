/*
 * Shows two help panels by activating each one and fading in its CanvasGroup. HelpAnimationIsOver
 * tells the MissionGenerator that the help is finished, then hides both panels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HelpAnimation : MonoBehaviour {
	public MissionGenerator generator;
	public CanvasGroup help1;
	public CanvasGroup help2;


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame

	void Update () {
		
	}
	public void ShowHelp1(){
		help1.gameObject.SetActive(true);
		StartCoroutine("FadeIn1");

	}

	public void ShowHelp2(){
		help2.gameObject.SetActive (true);
		StartCoroutine ("FadeIn2");

	}

	public void HelpAnimationIsOver(){
		generator.FinishHelp ();
		help1.gameObject.SetActive (false);
		help2.gameObject.SetActive (false);

	}

	IEnumerator FadeIn1(){
		float alpha =0;
		// Alpha rises by 0.05 per frame, so the fade takes about 20 frames, and it is then pinned
		// to exactly 1.
		while (alpha < 1) {
			help1.alpha = alpha;
			yield return null;
			alpha+=0.05f;
		}
		help1.alpha = 1;
	}
	IEnumerator FadeIn2(){
		float alpha =0;
		while (alpha < 1) {
			help2.alpha = alpha;
			yield return null;
			alpha+=0.05f;
		}
		help2.alpha = 1;
	}
}
