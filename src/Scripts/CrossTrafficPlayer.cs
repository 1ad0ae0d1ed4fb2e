using UnityEngine;

// On each traffic car: counts one close overtake when the rider passes this car within sideDistance.
public class CrossTrafficPlayer : MonoBehaviour
{
	public static int closeOvertake;
	public float sideDistance = 4.5f;
	Transform player;
	bool ahead;
	bool counted;

	void Start ()
	{
		player = GameObject.FindWithTag ("playerFatGuy").transform;
		ahead = player.position.z > transform.position.z;
	}

	void Update ()
	{
		bool wasAhead = ahead;
		ahead = player.position.z > transform.position.z;
		if (!counted && !wasAhead && ahead && Mathf.Abs (player.position.x - transform.position.x) < sideDistance) {
			counted = true;
			closeOvertake++;
		}
	}
}
