/*
 * Keeps the menu's sound and music switches in PlayerPrefs under "Sound" and "Music", where 1 is
 * on and 0 is off, and mirrors them on paired on/off button objects. Start reads both keys once
 * and applies them to the music AudioSource and the buttons. The click handlers store a new value,
 * save it and swap the buttons. The click sound reads "Sound" each time it plays, and the bike
 * methods change their flags only while MoveForwardBike.isdeath is false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuStoreSoundController : MonoBehaviour
{
		public AudioClip btnClickSoundClip;
		public  GameObject musicOffGO;
		public  GameObject musicOnGO;
		public  GameObject soundOffGO;
		public  GameObject soundOnGO;
		public  GameObject musicController;
		AudioSource bikeaudioNormal;
		bool soundCheck = false;
		public bool isBreaked;
		public float pitchThreshold = 0.8f;
		public int Temp;
        void Awake()
    {
		}
		// Use this for initialization
		void Start ()
		{

			// musicController must have an AudioSource. Both keys below set its volume, and
			// "Music" is read second, so Sound=1 with Music=0 leaves the music at volume 0.
			bikeaudioNormal = musicController.GetComponent<AudioSource> ();

		// A key that was never saved is skipped, so its buttons keep their scene state.
		if (PlayerPrefs.HasKey ("Sound")) {
			print ("From Start SOUND Value is "+PlayerPrefs.GetInt ("Sound").ToString());

			if (PlayerPrefs.GetInt ("Sound") == 1) {
				bikeaudioNormal.volume = 1f;
				soundOffGO.SetActive (false);
				soundOnGO.SetActive (true);

			} else {

				bikeaudioNormal.volume = 0f;
				soundOffGO.SetActive (true);
				soundOnGO.SetActive (false);
			}
		}
		if (PlayerPrefs.HasKey ("Music")) {
			print ("From Start MUSIC Value is "+PlayerPrefs.GetInt ("Music").ToString());

				if (PlayerPrefs.GetInt ("Music") == 1) {
				bikeaudioNormal.volume = 1f;
					musicOffGO.SetActive (false);
					musicOnGO.SetActive (true);

				} else {

					bikeaudioNormal.volume = 0f;
					musicOffGO.SetActive (true);
					musicOnGO.SetActive (false);
				}
		}
		
		}

	// Update is called once per frame
	void Update ()
	{
	
		
	
	}
	/// <summary>
	/// Handler for the "on" button: it stores 0 (off) and shows the off button, and it leaves the
	/// music volume unchanged.
	/// </summary>
	public void SoundOnClicked(){
		PlayerPrefs.SetInt ("Sound", 0);
		PlayerPrefs.Save ();
		soundOffGO.SetActive (true);
		soundOnGO.SetActive (false);
		print ("From SoundOnButton  is "+PlayerPrefs.GetInt("Sound").ToString());

	}
	public void SoundOffClicked(){
		PlayerPrefs.SetInt ("Sound", 1);
		PlayerPrefs.Save ();
		soundOffGO.SetActive (false);
		soundOnGO.SetActive (true);
		print ("From SoundOFFButton  is "+PlayerPrefs.GetInt("Sound").ToString());

	}
	public void MusicOnClicked(){
		PlayerPrefs.SetInt ("Music", 0);
		PlayerPrefs.Save ();
		bikeaudioNormal.volume = 0f;
		musicOffGO.SetActive (true);
		musicOnGO.SetActive (false);
		print ("MusicOnButton  is "+PlayerPrefs.GetInt("Music").ToString());

	}
	public void MusicOffClicked(){
		PlayerPrefs.SetInt ("Music", 1);
		PlayerPrefs.Save ();
		bikeaudioNormal.volume = 1f;
		musicOffGO.SetActive (false);
		musicOnGO.SetActive (true);

		print (" MusicOFfButton  is "+PlayerPrefs.GetInt("Music").ToString());
	}
	/// <summary>
	/// The stored Sound value becomes the clip volume: 0 or 1, or 0 when the key is missing. So the
	/// click is silent when sound is off.
	/// </summary>
	public void buttonClickSounds(){
		AudioSource.PlayClipAtPoint(btnClickSoundClip,Camera.main.transform.position,PlayerPrefs.GetInt("Sound"));
	}
	public void BikeIncreaseSpeedSound(){
		if(MoveForwardBike.isdeath==false){

			soundCheck = true;

		}
		print ("ShiftGear");
	}
	public void BikeDecreaseSpeedSound(){

		if(MoveForwardBike.isdeath==false){
			soundCheck = false;

		}

	}
	public void BikeBreakOnSound(){

		if(MoveForwardBike.isdeath==false){
			isBreaked = true;

		}
	}
	public void BikeBreakOffSound(){

		if(MoveForwardBike.isdeath==false){
			isBreaked = false;

		}

	}
	public void bikeSpeedNormal(){

		if(MoveForwardBike.isdeath==false){

		}

	}
	public void NitroSoundBike(){
	}
}
