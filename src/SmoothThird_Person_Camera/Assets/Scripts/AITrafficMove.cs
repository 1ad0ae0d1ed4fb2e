/*
 * Moves one traffic vehicle forward every frame, brakes when something ahead blocks it on both
 * sides, and changes lane when there is room. Update casts three forward rays and sets brake,
 * which LateUpdate checks before moving; ChangeBrakeValue, run through Invoke, clears it later.
 * Horn_Listner is public and is also run by a self-repeating AutoChangeLane timer. It picks a
 * side, probes it with ChangeLane, lights an indicator and, one second later, sets MoveLeft or
 * MoveRight, which Update uses to slide toward targetpositionx. FixedUpdate destroys the vehicle
 * once it is farther than distanceFromPlayer from the tagged player.
 */
using UnityEngine;

public class AITrafficMove : MonoBehaviour
{
	public Transform player;
	float distP;
	public int speed = 35;
	/// <summary>
	/// Acts as a gate: while false, Horn_Listner ignores calls, and ChangeSignleValue reopens it
	/// three seconds after a lane change attempt.
	/// </summary>
	public bool Single;
	Vector3 ForwardRayCast;
	Vector3 LeftRay;
	Vector3 LeftRay5;
	Vector3 LeftRay10;
	Vector3 RightRay;
	Vector3 RightRay5;
	Vector3 RightRay10;
	//Bool used to ocntrol the variables
	public bool MoveRight;
	public bool MoveLeft;
	/// <summary>
	/// Lane change target X, the current X plus or minus 4.5. A right slide only runs while the
	/// target is below 73 and a left slide only while it is above 52, which bounds the road.
	/// </summary>
	float targetpositionx;
	public GameObject IndecatorRight;
	public GameObject IndicatorLeft;
	bool brake;
	bool hitTraffic;
	public float distanceFromPlayer = 500;
	GameObject obj;
	int AutoChangeLaneTime;

	void Start ()
	{
		brake = false;
		IndicatorLeft.SetActive (false);
		IndecatorRight.SetActive (false);
		MoveLeft = false;
		MoveRight = false;
		Single = true;

		// Needs an object tagged playerFatGuy in the scene; FindWithTag returns null otherwise,
		// and reading its transform then throws.
		player = GameObject.FindWithTag ("playerFatGuy").transform;
		// Starts the lane change loop; AutoChangeLane schedules itself again each time it runs, so
		// the loop lasts for the life of the object.
		Invoke ("AutoChangeLane", AutoChangeLaneTime);
	}

	public void Disable_Me ()
	{
		Invoke ("Enable_me", 5f);
	}

	void Enable_me ()
	{

	}

	void Update ()
	{
		
		Debug.DrawRay (new Vector3 (this.transform.position.x, this.transform.position.y + 0.8f, this.transform.position.z), Vector3.forward * 20, Color.yellow);
		Debug.DrawRay (new Vector3 (this.transform.position.x - 1, this.transform.position.y + 0.8f, this.transform.position.z), Vector3.forward * 20, Color.yellow);
		Debug.DrawRay (new Vector3 (this.transform.position.x + 1, this.transform.position.y + 0.8f, this.transform.position.z), Vector3.forward * 20, Color.yellow);


		RaycastHit hit;
		// The three rays start at the centre and 1.2 to either side, 0.8 above the pivot, and
		// reach 20 units along world +Z. Because || short-circuits, hit holds the first ray that
		// struck.
		if (Physics.Raycast (new Vector3 (this.transform.position.x, this.transform.position.y + 0.8f, this.transform.position.z), Vector3.forward, out hit, 20) || (Physics.Raycast (new Vector3 (this.transform.position.x - 1.2f, this.transform.position.y + 0.8f, this.transform.position.z), Vector3.forward, out hit, 20) || (Physics.Raycast (new Vector3 (this.transform.position.x + 1.2f, this.transform.position.y + 0.8f, this.transform.position.z), Vector3.forward, out hit, 20))))
		{
			// A blocker ahead forces a brake only when 4 unit side rays hit something on both the
			// right and the left, so the vehicle has no room to swerve; the brake lifts after one
			// second.
			if (hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag == "Hurdels" || hit.collider.gameObject.tag == "Traffic") {
				if (Physics.Raycast (new Vector3 (this.transform.position.x + 1.5f, this.transform.position.y + 0.8f, this.transform.position.z), Vector3.right, 4)) {
					if (Physics.Raycast (new Vector3 (this.transform.position.x - 1.5f, this.transform.position.y + 0.8f, this.transform.position.z), Vector3.left, 4)) {
						brake = true;
						Invoke ("ChangeBrakeValue", 1f);

					}
				}
			} if (hit.collider.gameObject.tag == "Traffic") {
				// Traffic ahead is checked again with 20 unit side rays, so a wider boxed-in case
				// schedules a further five second ChangeBrakeValue. The whole check repeats every
				// frame while the condition holds.
				if (Physics.Raycast (new Vector3 (this.transform.position.x + 1.5f, this.transform.position.y + 0.8f, this.transform.position.z), Vector3.right, 20)) {
					if (Physics.Raycast (new Vector3 (this.transform.position.x - 1.5f, this.transform.position.y + 0.8f, this.transform.position.z), Vector3.left, 20)) {
						brake = true;
						Invoke ("VehicleStoped", 0.1f);

						Invoke ("ChangeBrakeValue", 5f);
			
					}
				}
			}
		}
		// Slides sideways at 6 units per second plus a fixed 0.3 local forward step per frame.
		// Once X passes the target, it turns the indicator off and stops the slide.
		if (MoveRight && targetpositionx < 73) {
			if (transform.position.x < targetpositionx) {
				transform.Translate (6 * Time.deltaTime, 0, 0.3f);
			} else {
				IndecatorRight.SetActive (false);
				MoveRight = false;
			}
		} else if (MoveLeft && targetpositionx > 52) {
			if (transform.position.x > targetpositionx) {
				transform.Translate (-6 * Time.deltaTime, 0, 0.3f);
			} else {
				IndicatorLeft.SetActive (false);
				MoveLeft = false;
			}
		}
	}

	void LateUpdate ()
	{
		// Forward motion is speed units per second in local space and is skipped entirely while
		// brake is set.
		if (!brake) {
			transform.Translate (Vector3.forward * speed * Time.deltaTime);
		}
	}

	void FixedUpdate ()
	{
		// If player is gone, distP keeps its last value.
		if (player != null) {
			distP = Vector3.Distance (transform.position, player.transform.position);
		}

		// Destroying the vehicle also lowers LaneWiseSpawnTraffic's shared count by one, which
		// lets the spawner add another wave.
		if (distP > distanceFromPlayer) {
			Destroy (this.gameObject);
			LaneWiseSpawnTraffic.NoOfVehiclesOnRoad--;
		}
	}

	/// <summary>
	/// With ints, Random.Range(1, 100) returns 1 to 99, so an even draw (49 of the 99 values) tries
	/// right first and then left, and an odd draw tries left first and then right. Example: at X 60
	/// with the right side clear, the target becomes 64.5 and the right slide begins one second
	/// later. If neither side is clear nothing moves, but Single still reopens after three seconds.
	/// </summary>
	public void Horn_Listner ()
	{
		if (Single) {
			Single = false;
		
			if (Random.Range (1, 100) % 2 == 0) {
				if (ChangeLane (Vector3.right, true)) {
					targetpositionx = this.transform.position.x + 4.5f;
					IndecatorRight.SetActive (true);
					Invoke ("SetMoveRight", 1f);
				}
                else if (ChangeLane(Vector3.left, false))
                {
                    targetpositionx = this.transform.position.x - 4.5f;
                    IndicatorLeft.SetActive(true);
                    Invoke("SetMoveLeft", 1f);
                }
            
			} else if (ChangeLane (Vector3.left, false)) {
				targetpositionx = this.transform.position.x - 4.5f;
				IndicatorLeft.SetActive (true);
				Invoke ("SetMoveLeft", 1f);
			} else if (ChangeLane (Vector3.right, true)) {
				targetpositionx = this.transform.position.x + 4.5f;
				IndecatorRight.SetActive (true);
				Invoke ("SetMoveRight", 1f);
			}
			Invoke ("ChangeSignleValue", 3f);
		}
	}

	void SetMoveLeft ()
	{
		MoveLeft = true;
	}

	void SetMoveRight ()
	{
		MoveRight = true;
	}

	void ChangeSignleValue ()
	{
		Single = true;
	}

	void AutoChangeLane ()
	{
		Horn_Listner ();
		Invoke ("AutoChangeLane", AutoChangeLaneTime);
	}

	/// <summary>
	/// Returns true only when all seven probes miss. They start 1.5 to the side chosen by R. One
	/// follows RayCastDirection turned into world space, and six are that direction turned about
	/// the vertical by ±25, ±45 and ±60 degrees. Each probe reaches 6 units except the -60 and +60
	/// ones, which reach 9.
	/// </summary>
	bool ChangeLane (Vector3 RayCastDirection, bool R)
	{

		Vector3 FrontRaycast;
	
		if (R) {
			FrontRaycast = new Vector3 (this.transform.position.x + 1.5f, this.transform.position.y + 0.8f, this.transform.position.z);
		} else {
			FrontRaycast = new Vector3 (this.transform.position.x - 1.5f, this.transform.position.y + 0.8f, this.transform.position.z);
		}
		ForwardRayCast = transform.TransformDirection (RayCastDirection);
	
	
		Quaternion rotation = Quaternion.AngleAxis (-60, new Vector3 (0, 1, 0));
		LeftRay = rotation * ForwardRayCast;
	
		rotation = Quaternion.AngleAxis (-45, new Vector3 (0, 1, 0));
		RightRay = rotation * ForwardRayCast;
	
		rotation = Quaternion.AngleAxis (-25, new Vector3 (0, 1, 0));
		LeftRay5 = rotation * ForwardRayCast;
	
		rotation = Quaternion.AngleAxis (25, new Vector3 (0, 1, 0));
		RightRay5 = rotation * ForwardRayCast;
	
		rotation = Quaternion.AngleAxis (45, new Vector3 (0, 1, 0));
		LeftRay10 = rotation * ForwardRayCast;
	
		rotation = Quaternion.AngleAxis (60, new Vector3 (0, 1, 0));
		RightRay10 = rotation * ForwardRayCast;

		Debug.DrawRay (FrontRaycast, ForwardRayCast * 7, Color.yellow);
		Debug.DrawRay (FrontRaycast, LeftRay * 9, Color.yellow);
		Debug.DrawRay (FrontRaycast, RightRay * 7, Color.yellow);
		Debug.DrawRay (FrontRaycast, LeftRay5 * 7, Color.yellow);
		Debug.DrawRay (FrontRaycast, RightRay5 * 7, Color.yellow);
		Debug.DrawRay (FrontRaycast, LeftRay10 * 7, Color.yellow);
		Debug.DrawRay (FrontRaycast, RightRay10 * 9, Color.yellow);

		if (Physics.Raycast (FrontRaycast, ForwardRayCast, 6) || (Physics.Raycast (FrontRaycast, LeftRay, 9) || (Physics.Raycast (FrontRaycast, RightRay, 6)) || (Physics.Raycast (FrontRaycast, LeftRay5, 6) || (Physics.Raycast (FrontRaycast, RightRay5, 6)) || (Physics.Raycast (FrontRaycast, LeftRay10, 6)) || (Physics.Raycast (FrontRaycast, RightRay10, 9))))) {
	
		} else {

			return true;
		}
		return false;
	}

	void VehicleStoped ()
	{

	}

	void ChangeBrakeValue ()
	{
		brake = false;
	}

	void OnTriggerEnter (Collider obj)
	{

		if (obj.transform.tag == "Traffic") {
		}
		// Any PowerCube that enters this vehicle's trigger is removed.
		if (obj.transform.tag == "PowerCube") {
			Destroy (obj.gameObject);
		}
	}

	void OnCollisionEnter (Collision other)
	{
	

		if (other.transform.tag == "Traffic") {
		}
		if (other.collider.tag == "Traffic") {
		}
	}
}
