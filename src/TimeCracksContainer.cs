/*
 * Counts the child TimeSpaceCrack objects at Start. Every frame, it enables the portal once the
 * static destroyed count equals TargetCracksCount, for example 3 of 5 cracks.
 */
using UnityEngine;

	public class TimeCracksContainer : MonoBehaviour {
		private TimeSpaceCrack[] timecracks;
		public PortalScript Portal;
		private int crackscount;
		public int TargetCracksCount = 3;
		// Use this for initialization
		void Start () {

			timecracks = gameObject.GetComponentsInChildren<TimeSpaceCrack>();
			crackscount = timecracks.Length;
			
		}
		
		// Update is called once per frame
		void Update () {
			OpenPortalIfNeeded ();

		}
		public void TimeCrakcsInteractable(bool val){
			// Re-reads the children so that cracks added since Start are included, though
			// crackscount keeps its value from Start.
			timecracks = gameObject.GetComponentsInChildren<TimeSpaceCrack>();
			foreach(TimeSpaceCrack crack in timecracks){
				crack.Interactable = val;
				Debug.Log("TimeSpaceCrack enables="+val);
			}

		}
		void OpenPortalIfNeeded(){
			if (TimeSpaceCrack.DestroyedCracksCount == TargetCracksCount) {
				
				Portal.Enable();
			}

		}
		public int GetCracksCount(){
			return crackscount;
		}
		
	}
