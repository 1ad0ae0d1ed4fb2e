/*
 * Creates one copy of spawnObjects at a random spawn point each time the player comes within
 * distanceFromPlayer of this object.
 */
using UnityEngine;

public class SpawnCoins : MonoBehaviour {
	public Transform[] spawnPoints;
	public GameObject spawnObjects;
	public Transform player;
	float distP;
	public float spawnTime = 1.5f;
	public float distanceFromPlayer = 500f;
	bool once;
    // Start is called before the first frame update
    void Start()
    {
		once = false;
    }
	
    // Update is called once per frame
    void Update()
    {
		if(player!=null)
		distP = Vector3.Distance (player.position, transform.position);

		// once re-arms only after the player leaves range, so each approach spawns one coin. With
		// no player set, distP stays 0 and a coin spawns on the first frame.
		if(distP < distanceFromPlayer) { 
			if(once==false){
			once = true;
			SpawnGameObjects ();
			}
		}else{once=false;}
    }
	void SpawnGameObjects(){
		int spawnPointIndex = Random.Range(0, spawnPoints.Length);
			Instantiate (spawnObjects, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);

	}
}
