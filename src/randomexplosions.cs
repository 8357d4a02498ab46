/*
 * Spawns a randomly chosen explosion prefab after a random delay and schedules the next spawn each
 * time. If no prefabs are set, it stops after the first delay.
 */
using UnityEngine;

public class randomexplosions : MonoBehaviour
{
	
	
	public GameObject[] ExplosionsPrefabs;
	
	// Use this for initialization
	void Start ()
	{
		Invoke ("StartExplosion", RandomDelay ());
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void StartExplosion ()
	{
		if (ExplosionsPrefabs != null && ExplosionsPrefabs.Length > 0) {
			int randomIndex = Random.Range (0, ExplosionsPrefabs.Length);
			GameObject instance = Instantiate (ExplosionsPrefabs [randomIndex]);
			instance.SetActive (true);
			Invoke ("StartExplosion", RandomDelay ());
		}
	}
	
	public int RandomDelay ()
	{
		// The integer Range excludes its upper bound, so the delay is 2, 3 or 4 seconds.
		return Random.Range (2, 5);
	}
}
