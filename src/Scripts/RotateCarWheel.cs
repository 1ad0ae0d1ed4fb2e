using UnityEngine;

public class RotateCarWheel : MonoBehaviour {
	public GameObject wheel;
	public float speed = 5f;
	public float wheelRadius = 3f;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Rolls without slipping: angle = distance / radius. With speed 5 and radius 3 at 60 fps that
	/// is about 1.6 degrees per frame; the negative X turns it forward.
	/// </summary>
	void Update () {
			float distanceFromParent = speed * Time.deltaTime;
    
    // get the rotation-distance
    float rotationDistance = distanceFromParent / wheelRadius;
    // conver to degree
    float angleDegree = rotationDistance * Mathf.Rad2Deg;
    
    // rotate 'forward'
    wheel.transform.Rotate(-angleDegree, 0f, 0f); 		
	}
}
