/*
 * Runs on the player's vehicle to probe both sides for passing objects and to apply pickups. Start
 * resets the time scale, both static vehicle counters and speed, and keeps the screen awake. Each
 * frame Update casts 15 unit rays right and left from 2 units off centre. On the left, a rayCube
 * sets the score text and shows textScore, while every other match only logs. OnTriggerEnter
 * handles PowerUp1 by showing three effect objects that SpeedUpValueChange hides ten seconds
 * later. It handles PowerUp2 by spawning ShieldVehicle 20 units ahead at ground height.
 */
using UnityEngine;
using UnityEngine.UI;


public class AITrafficMoveSelf : MonoBehaviour
{
	public GameObject[] PowerUp1_Effects;

	public float speed;
	public GameObject[] trafficprefabs;
	Vector3 ForwardRayCast;
	Vector3 LeftRay;
	Vector3 RightRay;

	public int TotalTraffic = 30;
	public int VehiclesIn;
	public static int NoOfVehiclesOnRoad;
	public static int NoOfVehiclesOnRoadenemy;

	public GameObject CarBody;
	public Material AfterBomb;
	public Text Text_Speed;
	public GameObject EnemyCar;
	public int Spawningtime = 3;
	private float Target_Postition;
	public GameObject Explosion;
	private bool flag;

	public GameObject[] Bushes_Trees;
	public AudioSource Collision_Sound;
	private Material[] BlackMaterials;
	public AudioSource Boom;
	public GameObject ShieldVehicle;
	public Text Text_Score;
	public AudioSource Beeper;
	private bool BeeperFlag;
	public Text Text_NearMisses;
	public Text Text_DestanceCoverd;
	public Image Image_Warning;
	public GameObject textScore;

	void Start ()
	{
		BeeperFlag = false;
		flag = true;
		Time.timeScale = 1;
		NoOfVehiclesOnRoadenemy = 0;
		NoOfVehiclesOnRoad = 0;
		speed = 0;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}

	void GameOver ()
	{
	}

	void Update ()
	{
//		Check Left and right corner

		RaycastHit hit;
		// The ray origin uses a world Y of 0.5 rather than the vehicle's height, so the probe
		// stays at that level whatever the vehicle's Y.
		Debug.DrawRay (new Vector3 (this.transform.position.x + 2, .5f, this.transform.position.z), Vector3.right * 15, Color.yellow);	
		if (Physics.Raycast (new Vector3 (this.transform.position.x + 2, .5f, this.transform.position.z), Vector3.right, out hit, 15)) {

			if (hit.collider.gameObject.tag == "Traffic") {
				print ("over take Right is Working Score on Right Show : ");
			}
			if (hit.collider.gameObject.tag == "rayCube") {
				print ("over take : ");
			}
			if (hit.collider.gameObject.tag == "TrafficU") {
				print ("over take : ");
			}
		}
		
		Debug.DrawRay (new Vector3 (this.transform.position.x - 2, .5f, this.transform.position.z), Vector3.left * 15, Color.yellow);	
		if (Physics.Raycast (new Vector3 (this.transform.position.x - 2, .5f, this.transform.position.z), Vector3.left, out hit, 15)) {


			if (hit.collider.gameObject.tag == "Traffic") {
				print ("over take Left working Score on Left Show Score on Left : ");
			}
			if (hit.collider.gameObject.tag == "rayCube") {
				Text_Score.text = "54555554";
				textScore.SetActive (true);
				print ("over take : ");
			}
			if (hit.collider.gameObject.tag == "TrafficU") {
				print ("over take : ");
			}
		}

		
		
	}

	/// <summary>
	/// Invoke target that ends a PowerUp1 effect; needs PowerUp1_Effects to hold at least three
	/// entries.
	/// </summary>
	void SpeedUpValueChange ()
	{
		PowerUp1_Effects[0].SetActive(false);
		PowerUp1_Effects[1].SetActive(false);
		PowerUp1_Effects[2].SetActive(false);
	}

	void EnableScoreText ()
	{
		textScore.SetActive (true);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "PowerUp1") 
		{
			PowerUp1_Effects[0].SetActive(true);
			PowerUp1_Effects[1].SetActive(true);
			PowerUp1_Effects[2].SetActive(true);
			// A second PowerUp1 within ten seconds queues another call, so the first timer still
			// hides the effects ten seconds after the first pickup.
			Invoke ("SpeedUpValueChange", 10f);
			Destroy (other.gameObject);
		}
		if (other.gameObject.tag == "PowerUp2") 
		{
		GameObject shield = Instantiate (ShieldVehicle, transform.position, Quaternion.identity)as GameObject;
			// Places the shield at the vehicle's X, at Y 0, and 20 units ahead in Z.
			shield.transform.position = new Vector3(this.transform.position.x ,0, this.transform.position.z + 20);
			Destroy (other.gameObject);
		}
			if (other.gameObject.tag == "Traffic")
		{
			print("Trigger enter with traffic");
		}
			
			if (other.gameObject.tag == "TrafficU") 
		{
			print("Trigger enter with trafficU");
		}
	}
}
