/*
 * Steers a NavMeshAgent toward the main camera only while the angel is not visible, no
 * FollowingEye exists in the scene and no forced stop is set. It can also stay idle until the
 * angel is first seen within Activationdistance.
 */
using UnityEngine;
using UnityEngine.AI;

public class AngelNavigator : MonoBehaviour
{
	private NavMeshAgent agent;
	public int Activationdistance= 10;
	public bool ActivateWhenUserFound;
	private bool UserActivated;
	[HideInInspector] public bool AngelIsVisible ;
	[HideInInspector] public float CameraDistance;


	private bool AngelForcedStop;
	private Angel angel;
		
	void Start ()
	{
		agent = GetComponent<NavMeshAgent>();
		angel = GetComponent<Angel>();

	}
	/// <summary>
	/// The flag is kept because Update would otherwise turn the agent back on in the next frame.
	/// </summary>
	public void Stop(bool value){
		agent.enabled = !value;
		AngelForcedStop = value;

	}


	
	// Update is called once per frame
	void Update ()
	{

		if (ActivateWhenUserFound) {

			CameraDistance = angel.GetDistanceFromCamera ();
			if (AngelIsVisible && CameraDistance<Activationdistance  && !UserActivated) {
				UserActivated = true;
				ActivateWhenUserFound = false;
			}
			if (!UserActivated)
				return;
		}


		bool flyingEnemyActive = false;
		if (FindObjectOfType<FollowingEye> () != null)
			flyingEnemyActive = true;

		agent.enabled = ((!AngelIsVisible)  && (!flyingEnemyActive) && !AngelForcedStop);

		if (agent.enabled==true)
			agent.SetDestination(Camera.main.transform.position);

	}
}
