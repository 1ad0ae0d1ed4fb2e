/*
 * Every spawnTime seconds, beginning spawnTime seconds after Start, creates one randomly chosen
 * prefab at a randomly chosen spawn point.
 */
using UnityEngine;

public class SpawanObjectsRandomly : MonoBehaviour {
	public Transform[] spawnPoints;
	public GameObject[] spawnObjects;
	public Transform player;
	float distP;
	public float spawnTime = 1.5f;
	public float distanceFromPlayer = 500f;
	// Use this for initialization
	void Start () {
		InvokeRepeating ("SpawnGameObjects", spawnTime, spawnTime);
	}
	
	// Update is called once per frame
	void Update () {
    
	}

	void SpawnGameObjects(){
		// The integer Random.Range excludes its upper bound, so each index is valid, provided both
		// arrays are non-empty.
		int spawnPointIndex = Random.Range(0, spawnPoints.Length);
		int spawnObjectIndex = Random.Range(0, spawnObjects.Length);
			Instantiate (spawnObjects[spawnObjectIndex], spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);

	}
}
