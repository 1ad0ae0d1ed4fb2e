/*
 * Moves the rider forward with a CharacterController, tracks score, distance and time at top
 * speed, and runs the crash, second-chance and end-of-run flow. UI buttons set flags
 * (speedIncrement, isBreakApplied, Nitro, wheeling), and Update turns them into speed changes and
 * Move calls each frame. A traffic trigger either makes the rider stumble (hit) or kills him
 * (isdeath), and Update reacts once to each through Invoke timers. Static fields such as isdeath,
 * distance and ScoreCounter are shared with other scripts. GameEnd turns the run's totals into
 * coins and adds them to the saved "Total_Cash".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MoveForwardBike : MonoBehaviour {
	public  static float lblMaxSpeed;
	public bool maxSpeed;
	public GameObject tallguy;
	CharacterController cc;
	/// <summary>
	/// Current forward speed in units per second, which Update scales by Time.deltaTime for each
	/// Move. Because it is static, other scripts can read it and it is not an Inspector field.
	/// </summary>
	public  static  float maxWalkSpeed =30;
	public float minWalkSpeed=20;
	public float Topspeed =20f;
	public bool speedIncrement=false;
	public float accelratedValue = 5;
	public static float decceleratedValue = 8;
	public bool Nitro = false;
	public  float breakValue = 8;
	public float NitroValue = 50;
	public float timeleft = 30f;
	float TempSpeed;
	public bool isBreakApplied=false;
	public float waitTime=30f;
	public bool wheeling=false;
	public GameObject inner_cam;
	public float stunt3distance;
	public Text lblSpeed;
	public Text lblDistance;
	public Text lblTotalScore;
	public Text lblOvertake;
	public Text lblDistanceCoin;
	public Text lblScoreCoin;
	public Text lblOvertakeCoin;
	public Text gameScoreCoin;
	public Text lblTotal;
	public Text lblhighscore;
	public Text lblTimeHighSpeed;
	public Text lblHighSpeedCoin;
	public Text lblTotalDistance;
	/// <summary>
	/// Shared death flag. A fast crash sets it, and MenuStoreSoundController and the animation
	/// callbacks here check it before acting.
	/// </summary>
	public  static bool isdeath = false;
	public Transform player;
	public GameObject obj;
	float breathDrain;
	public Image timecicrleimage;
	public Image timecicrleimage1;
	public GameObject HighSpeedTime;
	GameObject audioforengine;
	AudioSource engineSound;
	public AudioClip[] sounds;
	public static bool breath;
	public static float distance;
	public Transform target;
	public bool hit = false;

	bool breakhit = false;
	bool once =false;
	bool isrunning=false;
	public GameObject MyPlayer;
	public GameObject panelLevelComplete;
	public GameObject mainCamera;
	public Text lblTimer;
	public float maxSpeedTime;
	public Text lblMaxSpeedTime;
	public GameObject ButtonActiveWheeling;
	public GameObject ButtonActiveNitro;
	float gameScore;
	int value;
	int totalcoins;
	bool TimeMaxSpeed = false;
	public static float ScoreCounter;

	public AudioClip accelarator;
	public AudioClip braks;
	public AudioClip normalsound;
	public AudioClip GameOverMenuClip;
	public AudioClip bikeNitroClip;
	public AudioClip bikeSmashedClip;
	public AudioClip bikeCrashedClip;
	public GameObject bikeCamera;
	AudioSource bikeaudioNormal;
	public GameObject panelTallGuy;
	public GameObject pauseSpeedDistance;
	public GameObject highscorepanel;
	public Text newscore;
	public Text oldScore;
	public void Awake(){

		lblhighscore.text = PlayerPrefs.GetInt ("NewHighScore").ToString ();

	}
	void SoundsInitialize(){
		
	}
	// Use this for initialization


	void Start () {
		gameScoreCoin.text = PlayerPrefs.GetInt ("Total_Cash").ToString();

		// Static fields keep their values across scene reloads, so a restarted run must clear
		// death, score and overtake state here.
		CrossTrafficPlayer.closeOvertake = 0;
		hit = false;
		once = false;
		isrunning = false;
		isdeath = false;
		ScoreCounter = 0;
		// Drain per frame, not per second: a full gauge empties in 112 frames (1 / 0.009 ≈ 111.1).
		breathDrain = 0.009f;
		isBreakApplied = false;
		speedIncrement = false;
		Nitro = false;
		breakhit = false;
	cc = GetComponent<CharacterController> ();
		tallguy.GetComponent<Animation>().Play("slow_run");
		inner_cam =  GameObject.FindWithTag("Inner_cam");
		player = GameObject.FindWithTag("playerFatGuy").transform;

	}

	// Update is called once per frame
	void Update () {
		// Breath gauge, started by Wheeling. Both circles drain every frame. When one reaches 0
		// (Image clamps fillAmount to 0..1), it refills to 1 and the drain stops.
		if (breath == true) {
			if (timecicrleimage.GetComponent<Image> ().fillAmount != 0) {
				timecicrleimage.GetComponent<Image>().fillAmount -= breathDrain ;
			}
			if (timecicrleimage.GetComponent<Image> ().fillAmount == 0) {
				breath = false;
				timecicrleimage.GetComponent<Image> ().fillAmount = 1;
			}
			if (timecicrleimage1.GetComponent<Image> ().fillAmount != 0) {
				timecicrleimage1.GetComponent<Image>().fillAmount -= breathDrain ;
			}
			if (timecicrleimage1.GetComponent<Image> ().fillAmount == 0) {
				breath = false;
				timecicrleimage1.GetComponent<Image> ().fillAmount = 1;
			}

		}
		if (breakhit) {
						
						MoveForwardBike.lblMaxSpeed 
				= 
					MoveForwardBike.maxWalkSpeed;
		
				} else {

						MoveForwardBike.lblMaxSpeed 
				= 
					MoveForwardBike.maxWalkSpeed;
		
				}
				lblSpeed.text = lblMaxSpeed.ToString("f1");
		
        if (isdeath == false) {
			calculateDistance ();
						if (hit == false) {
				// TimeMaxSpeed is raised on a frame where acceleration hits Topspeed. The next
				// frame adds that frame's time to maxSpeedTime and shows the running total.
				if(TimeMaxSpeed==true){
				MaxSpeedTimeCalculation ();
						TimeMaxSpeed = false;
				}
			
							
						// While braking, speed drops by breakValue per second here. ApplyBreak
						// also clears speedIncrement, so the deceleration branch below subtracts
						// decceleratedValue too. With 8 and 8 at 50 fps, that is 0.32 per frame
						// until minWalkSpeed.
						if (isBreakApplied == true) {

								maxWalkSpeed -= breakValue * Time.deltaTime;
			
								if (maxWalkSpeed < minWalkSpeed) {
										cc.Move (new Vector3 (0f, 0f, maxWalkSpeed * Time.deltaTime));
										
								}
							
						}
						// Each active mode calls Move on its own, so nitro, wheeling and the
						// accelerate/decelerate step can each move the bike in the same frame.
						if (Nitro == true) {
							maxWalkSpeed += NitroValue * Time.deltaTime;
							
				if (maxWalkSpeed < Topspeed) {
					
					
					cc.Move (new Vector3 (0f, 0f, maxWalkSpeed * Time.deltaTime));
					
					
				} else {
					
					
					maxWalkSpeed =  Topspeed;
					cc.Move (new Vector3 (0f, 0f, maxWalkSpeed * Time.deltaTime));
					
					
					
				}
				
			}
						if (wheeling == true) {
								cc.Move (new Vector3 (0f, 0f, maxWalkSpeed * Time.deltaTime));
						}
						// With accelratedValue 5 at 50 fps, speed rises 0.1 per frame. At Topspeed
						// it is clamped and the top-speed timer is flagged.
						if (speedIncrement == true) {
								maxWalkSpeed += accelratedValue * Time.deltaTime;

								if (maxWalkSpeed < Topspeed) {
					
					
										cc.Move (new Vector3 (0f, 0f, maxWalkSpeed * Time.deltaTime));
					
					
								} else {					
										maxWalkSpeed = Topspeed;
						TimeMaxSpeed = true;
										
										cc.Move (new Vector3 (0f, 0f, maxWalkSpeed * Time.deltaTime));

					
					
								}
					
						} else {
								maxWalkSpeed -= decceleratedValue * Time.deltaTime;

								if (maxWalkSpeed < minWalkSpeed) {
					maxWalkSpeed = minWalkSpeed;
										cc.Move (new Vector3 (0f, 0f, maxWalkSpeed * Time.deltaTime));
								} else {
										cc.Move (new Vector3 (0f, 0f, maxWalkSpeed * Time.deltaTime));
								}
						}
						
				} else {
			// Stumble after a slow traffic hit: speed and its floor both drop to 10. Clearing hit
			// makes this run once per hit, and Normal restores the run animation 0.3 s later.
			// minWalkSpeed stays 10 afterwards.
			tallguy.GetComponent<Animation>().Play("unstable");
			minWalkSpeed = 10;
			maxWalkSpeed = 10;
			breakhit = true;
			hit = false;
			Invoke ("Normal", 0.3f);
				}
		} else if (isdeath == true) {
			// once makes the death handling run a single time per death. With six or more close
			// overtakes, the count is zeroed and a second chance starts 3 s later. Otherwise audio
			// pauses after 1 s and GameEnd runs after 2 s.
			if (once == false) {
				once = true;
				StartCoroutine ("DeathAnimation");
				if (CrossTrafficPlayer.closeOvertake >= 6) {
					CrossTrafficPlayer.closeOvertake -= CrossTrafficPlayer.closeOvertake;
					player.GetComponent<TiltScript> ().enabled = false;					
					Invoke ("AnOtherChance", 3f);
					
					
				} else {
					Invoke ("soundclosed", 1f);
					Invoke ("GameEnd", 2f);

				}
			}
		} else {
			once = false;
		}

	}

	void soundclosed(){
		AudioListener.pause = true;
		player.GetComponent<TiltScript> ().enabled = false;
	}
	/// <summary>
	/// Setting hit and the brake here has an effect once AnotherChanceStartRun clears isdeath 15 s
	/// later. The next Update then takes the stumble branch, so the rider restarts at speed 10 and
	/// keeps braking until a speed or brake button changes that.
	/// </summary>
	void AnOtherChance(){


		tallguy.GetComponent<Animation> ().Play ("back_to_bike");
		Invoke ("AnotherChanceStartRun", 15f);
		isBreakApplied = true;
		hit = true;




	}
	void AnotherChanceStartRun(){

		tallguy.GetComponent<Animation> ().Play ("slow_run");
		player.GetComponent<TiltScript> ().enabled = true;
		isdeath = false;
		once = false;
		// A fast crash muted this AudioSource, so it is looked up again by name and turned back
		// up.
		bikeaudioNormal 
				= 
			GameObject.Find ("SceneMusicController").GetComponent<AudioSource>();

		bikeaudioNormal.volume = 1f;
	}
	public void NitroSound(){
		
		AudioSource.PlayClipAtPoint(bikeNitroClip,bikeCamera.transform.position);

		
	}
	void notIsDeath(){
		isdeath = false;
		value = 1;
	}
	void GameEnd(){
		Adsmanager.instance.ShowInterstitalAds ();
		panelLevelComplete.SetActive(true);
		HighSpeedTime.SetActive (false);
		GameController.paused = true;
		panelTallGuy.SetActive (false);
		pauseSpeedDistance.SetActive (false);
		// Coin rules: each 10 whole score points give 1, because of the cast and integer division;
		// each close overtake gives 20; each 0.1 of distance gives 1; each whole second at top
		// speed gives 5. Example: score 253.7, 3 overtakes, distance 1.26 and 7.9 s give 25 + 60 +
		// 12 + 35 = 132.
		lblTotalScore.text = ((int)ScoreCounter).ToString();
		lblScoreCoin.text = ((int)ScoreCounter/10).ToString();
		lblOvertake.text =CrossTrafficPlayer.closeOvertake.ToString() ;
		lblOvertakeCoin.text = ((CrossTrafficPlayer.closeOvertake)*20).ToString();
		lblTimeHighSpeed.text = (maxSpeedTime).ToString("f1")+"s";
		lblHighSpeedCoin.text = ((int)maxSpeedTime*5).ToString();
		lblTotalDistance.text = ((int)(distance*10)).ToString("f1");
		lblDistanceCoin.text = (distance).ToString("f1")+"KM";
		totalcoins = ((int)ScoreCounter/10) + (CrossTrafficPlayer.closeOvertake*20) + ((int)(distance*10))+((int)maxSpeedTime*5);
		lblTotal.text = totalcoins.ToString();

		// This run's coins are added to the saved balance, and the new balance is shown.
		totalcoins = totalcoins + PlayerPrefs.GetInt ("Total_Cash");
		PlayerPrefs.SetInt ("Total_Cash",totalcoins);
		gameScoreCoin.text = totalcoins.ToString();

		////SET HIGEST SCORE///

		if (ScoreCounter > PlayerPrefs.GetInt ("NewHighScore")) {
			Adsmanager.instance.ShowRewardVideo();

			// The float score beats the saved integer and is stored truncated, so 253.7 over a
			// saved 250 stores 253.
			newscore.text =((int)ScoreCounter).ToString();
			oldScore.text =PlayerPrefs.GetInt("NewHighScore").ToString();
			PlayerPrefs.SetInt ("NewHighScore", (int)ScoreCounter);
			highscorepanel.SetActive (true);
			Debug.Log ("You have set a new high score ");
		}
	}

	void TimeCounter(){
		timeleft -= Time.deltaTime;
		lblTimer.text = "Games Ends in "+ timeleft.ToString("f1")+"s";
		if (timeleft < 10) {

			lblTimer.GetComponent<Text>().color = Color.red;
		}
		if (timeleft < 1) {

			lblTimer.text = "Time's Up";
				
		}

	}
	void MaxSpeedTimeCalculation(){
		HighSpeedTime.SetActive (true);
		lblMaxSpeedTime.enabled=true;
		maxSpeedTime += Time.deltaTime;
		lblMaxSpeedTime.text = maxSpeedTime.ToString("f1")+"s";
	}
	IEnumerator DeathAnimation(){
		tallguy.GetComponent<Animation>().Play("death");
		yield return new WaitForSeconds(tallguy.GetComponent<Animation>()["death"].clip.length);
		isrunning = true;
		
	}
	public void DecreaseSpeed(){
			speedIncrement = false;

	}

	public void UnstableAnimation(){
		tallguy.GetComponent<Animation>().Play("unstable");
	}
	public void calculateDistance(){
				// Straight-line distance to target divided by 1000, shown as kilometres. The score
				// grows by distance/2 per unpaused second, so at distance 2.0 it gains 1 point per
				// second.
				distance 
			= 
				(Vector3.Distance (transform.position, target.position))/1000;
				if (distance > 0) {
						
			lblDistance.text = distance.ToString("f1")+"KM";
		
				}

		if (GameController.paused==false) {
						

						ScoreCounter += distance/2 * Time.deltaTime; 
				}

	}

	/// <summary>
	/// Last step of the chain that BoostOrNitro starts: boost_enter (0.3 s), then boost (0.5 s),
	/// then this step. So nitro adds speed for about 0.8 s. The nitro button is hidden here, and
	/// activeAgain shows it again 12 s later.
	/// </summary>
	public void ExitNitro(){
		if(isdeath==false){
		Nitro = false;
		tallguy.GetComponent<Animation>().CrossFade("boost_exit", 0.1f);
			Invoke ("Normal", 0.5f);
			ButtonActiveNitro.SetActive (false);
			Invoke ("activeAgain", 12f);

		}
	}
	public void activeAgain(){

		ButtonActiveNitro.SetActive (true);

	}
	public void Normal(){
		if (isdeath == false) {
			tallguy.GetComponent<Animation> ().Play ("slow_run");
		}

	}
	public void BoostOrNitro(){

		Nitro = true;
		NitroEnterAnimation();
	}

	public void Wheeling(){
		// Breath starts only when at least one gauge is full, so a wheelie during a drain does not
		// restart it. Until the stunt starts 0.3 s later, wheeling makes Update move the bike.
		if (timecicrleimage.GetComponent<Image> ().fillAmount == 1||timecicrleimage1.GetComponent<Image> ().fillAmount == 1) {
			breath = true;
		}
		wheeling=true;

		Invoke ("wheelingAnimation", 0.3f);

	}
	/// <summary>
	/// The stunts share one pattern: wheeling is set for 0.3 s, then the stunt animation plays and
	/// wheeling clears. Normal brings back the run animation after the stunt time.
	/// </summary>
	public void Callstunt1(){
		wheeling=true;

		Invoke (("Stunt1"), 0.3f);
	}
	public void Stunt1(){
		if(isdeath==false){
			tallguy.GetComponent<Animation>().Play("stunt_3");
			wheeling=false;
			Invoke("Normal",3.3f);
		}
	}
	public void Callstunt2(){
		wheeling=true;
		
		Invoke (("Stunt2"), 0.3f);
	}
	public void Stunt2(){
		if(isdeath==false){
			tallguy.GetComponent<Animation>().Play("stunt 4");
			wheeling=false;
			Invoke("Normal",3.3f);
		}
	}
	public void Callstunt3(){
		wheeling=true;
		Invoke (("Stunt3"), 0.3f);

	}
	public void Stunt3(){
		if(isdeath==false){
			tallguy.GetComponent<Animation>().Play("stunt 5");
			wheeling=false;
			Invoke("Normal",5f);
		}

	}
	public void wheelingAnimation(){
		if(isdeath==false){
			tallguy.GetComponent<Animation>().Play("stunt 2");
			wheeling=false;
			Invoke("Normal",5f);
		}
		
	}
	/// <summary>
	/// A toggle: the first press starts accelerating and the next stops it. Either press releases
	/// the brake.
	/// </summary>
	public void IncreaseSpeed(){
		isBreakApplied = false;
		speedIncrement = !speedIncrement;
	}
	public void ApplyBreak(){
		AudioSource.PlayClipAtPoint(braks,bikeCamera.transform.position);
		isBreakApplied = true;
		speedIncrement = false;
		
	}
	public void RemoveBreak(){
		isBreakApplied = false;
	}
	private void NitroEnterContinueAnimation(){
		if(isdeath==false){
		tallguy.GetComponent<Animation>().CrossFade("boost", 0.1f);
		Invoke("ExitNitro",0.5f);
		}
	}
	private void NitroEnterAnimation(){
		if(isdeath==false){
		tallguy.GetComponent<Animation>().CrossFade("boost_enter", 0.1f);
		Invoke("NitroEnterContinueAnimation",0.3f);
		}
	}

	void OnTriggerEnter (Collider obj){
		if (obj.transform.tag == "Traffic") {
			
						// A hit while braking or below speed 40 is only a stumble. A faster hit
						// without the brake mutes the scene music and kills the rider, and Update
						// turns that into the death flow.
						if (isBreakApplied || maxWalkSpeed < 40) {
								hit = true;

				AudioSource.PlayClipAtPoint (bikeSmashedClip, bikeCamera.transform.position, PlayerPrefs.GetInt ("Sound"));
						} else {
				
				AudioSource.PlayClipAtPoint (bikeCrashedClip, bikeCamera.transform.position, PlayerPrefs.GetInt ("Sound"));
				AudioSource.PlayClipAtPoint (bikeCrashedClip, bikeCamera.transform.position);
				bikeaudioNormal 
				= 
					GameObject.Find ("SceneMusicController").GetComponent<AudioSource>();
				bikeaudioNormal.volume = 0f;
								isdeath = true;

						}
				}
		if (obj.transform.tag == "PowerCube") {
			Destroy(obj.gameObject);
		}
	}
	void OnCollisionEnter(Collision col){
		if (col.transform.tag == "Nitro") {
			ButtonActiveNitro.SetActive(true);
			Destroy (col.gameObject);
		}
	}
	public void closehighscorepanel() {
				highscorepanel.SetActive (false);
	}
	void OnGUI(){

	}
	
}
