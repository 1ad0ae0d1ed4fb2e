using UnityEngine;

// The rider's tilt steering: the device's sideways tilt moves him sideways.
public class TiltScript : MonoBehaviour
{
	public float speed = 10f;

	void Update ()
	{
		transform.Translate (Input.acceleration.x * speed * Time.deltaTime, 0, 0);
	}
}
