/*
 * Shows a level title that fades out Duration seconds after Start. It then notifies the
 * NinjaPlayer and, four seconds later, sets the global walking speed to 1 if startWalking is set.
 */
using UnityEngine;
using System.Collections;

	public class LevelName : MonoBehaviour {
		public int Duration=4;
		public bool startWalking = true;

		// Use this for initialization
		void Start () {
			gameObject.SetActive (true);
			Invoke ("Hide", Duration);
			// detach it otherwise it wont animate when parent is hidded.
			gameObject.transform.parent.transform.SetParent(null, true);

		}
	
		// Update is called once per frame
		void Update () {

		}
		public void Show(){
			StartCoroutine ("FadeIn");

		}
		
		public  void Hide(){
			StartCoroutine("FadeOut");

		}
		IEnumerator FadeOut(){

			CanvasGroup cg = gameObject.GetComponent<CanvasGroup> ();
			float alpha = cg.alpha;


			while (alpha > 0) {
				cg.alpha = alpha;
				yield return null;
				// Stepping down by 0.01 per frame from full alpha takes about 100 frames; FadeIn
				// steps by 0.005 and takes about 200.
				alpha -= 0.01f;
			}
			cg.alpha = 0;
			gameObject.SetActive (false);
			StartPlayerWalking ();

		}
		public void StartPlayerWalking(){
			FindObjectOfType<NinjaPlayer>().LevelNameIsOver();
			Invoke ("PlayerWalk", 4f);
		}
		IEnumerator FadeIn(){
			CanvasGroup cg = gameObject.GetComponent<CanvasGroup> ();
			float alpha = 0;
			while (alpha < 1) {
				cg.alpha = alpha;
				yield return null;
				alpha += 0.005f;
			}
			cg.alpha = 1;
		}
		void PlayerWalk(){
			if (startWalking)
				NinjaFPSController.NinjaSpeed=1f;

		}
	}
