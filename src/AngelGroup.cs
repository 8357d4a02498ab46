/*
 * Each frame, measures the distance from the player controller to every child Angel and tracks the
 * nearest visible and the nearest non-visible one. The visible distance sets the controller's
 * Backward flag, and the non-visible distance is exposed through CloserAngelDistance. StopAngels
 * passes a stop flag to all child angels.
 */
using UnityEngine;

public class AngelGroup : MonoBehaviour {
	private Angel[] Angels;
	public NinjaFPSController Ninjacontroller;
	private bool startedBackWalking;
	private float visibleAngelDistance;
	private float closerAngelDistance;

	public float CloserAngelDistance{
		get{return closerAngelDistance;}
	}
	void Start () {
		Angels = this.gameObject.GetComponentsInChildren<Angel>();	
		
	}
	
	/// <summary>
	/// Indexes the direct children of the transform rather than the cached Angels array, so a child
	/// without an Angel yields null.
	/// </summary>
	public Angel GetAngel(int idx){
		return this.gameObject.transform.GetChild(idx).GetComponent<Angel> ();

	}

	// Whenever the angels are outhi the ninjacam we have to walk backward to avoid being touched
	void Update () {
		bool visibleangelfound = false; // true if there is at least one angel visible
		float visangeldistance = 0f; // distance of closest visible angel
		float cangeldistance = 0f; // distance of the closest  angel
		if (Angels.Length == 0)
			Angels = this.gameObject.GetComponentsInChildren<Angel> ();

		for (int i = 0; i < Angels.Length; i++) {

			float dist = Vector3.Distance(Ninjacontroller.gameObject.transform.position, Angels[i].gameObject.transform.position);


			if (Angels[i].IsVisible == true){
				visibleangelfound = true;
				// Zero means no distance has been recorded yet, so the first distance is always
				// taken.
				if (dist < visangeldistance || visangeldistance == 0f)
					visangeldistance = dist;
			}
			else{
				if (dist < cangeldistance || cangeldistance == 0f)
					cangeldistance = dist;
			}
		}

		visibleAngelDistance = visangeldistance;
		closerAngelDistance = cangeldistance;

		// Backing up starts only within 5 units. Once started, it continues while a visible angel
		// stays within 15 units plus a tenth of BackwardWalkingDuration; for example, a duration
		// of 50 gives 20 units.
		if (visibleangelfound == true && visangeldistance < 5f && startedBackWalking == false) {

			Ninjacontroller.Backward = true;
			startedBackWalking = true;

		} else if (startedBackWalking == true && visibleangelfound == true && visangeldistance < 15f + (NinjaPlayer.UserParams.BackwardWalkingDuration/ 10f)) {

			Ninjacontroller.Backward = true;
			startedBackWalking = true;
	
		}
		else {

			startedBackWalking = false;
			Ninjacontroller.Backward = false;

		}



	
	}

	public void StopAngels(bool value){
		if (Angels==null)
			Angels =  this.gameObject.GetComponentsInChildren<Angel>();
			
			for (int i = 0; i < Angels.Length; i++) {
				Angels[i].StopAngel(value);
			}

	}
}
