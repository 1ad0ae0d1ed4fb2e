/*
 * Controls pause state, the countdown label and scene loading for a level. Update sets
 * Time.timeScale from the static paused flag every frame, so pausing only needs paused to be set.
 * pausePress also mutes audio and shows the panel, and ResumeLevelPause undoes all three. Each
 * load method first clears AudioListener.pause, a global setting that would otherwise keep audio
 * muted in the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	public static bool globalPaused;
	public static bool paused ;
	public GameObject pausePanel;

	public Text lblScore;

	public Text lblTimer;
	int score ;
	float levelTime;
	public bool loadtimer;
	public float timeleft = 30;

	public int SCORE
	{
		get { return score;}
	}

	// Use this for initialization
	void Start () {
		loadtimer = true;
		globalPaused = false;
		paused = false;
	}

	
	// Update is called once per frame
	void Update () 
	{
		
		// When loadtimer is false the time scale is set to 0, but the paused check right after
		// sets it again in the same frame, so paused alone decides the final value.
		if(loadtimer)
		{
		}
		else
		{
			Time.timeScale = 0;
		}

		if(paused)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}

	}
	
	/// <summary>
	/// Counts down by frame time. Below 10 seconds the label turns red, and below 1 it shows Time's
	/// Up and opens the pause panel. Example: timeleft 9.96 shows "Games Ends in 10.0s" in red.
	/// </summary>
	void TimeCounter()
	{
		timeleft -= Time.deltaTime;
		lblTimer.text = "Games Ends in " + timeleft.ToString("f1") + "s";
		if(timeleft < 10)
		{
			lblTimer.color = Color.red;
		}
		if (timeleft < 1)
		{
			lblTimer.text = "Time's Up";
			pausePanel.SetActive(true);
		}
	}

	public void ReloadLevel()
	{
		AudioListener.pause = false;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void GoToMenu()
	{
		AudioListener.pause = false;
		Application.LoadLevel("MenuScene");
	}

	public void pausePress()
	{
		paused = true;
		AudioListener.pause = true;
		pausePanel.SetActive(true);
	}
	public void PauseGame()
	{
		paused = !paused;
	}
	
	/// <summary>
	/// Stores the current build index for LoadScene. A key that was never saved reads 0, which
	/// loads the first scene in the build.
	/// </summary>
	public void SaveScene()
	{
		PlayerPrefs.SetInt ("CurrentSceneSaved", Application.loadedLevel);
		
	}
	
	public void LoadScene()
	{
		AudioListener.pause = false;
		Application.LoadLevel (PlayerPrefs.GetInt("CurrentSceneSaved"));
		
	}

	public void ExitApplication()
	{
		Application.Quit();

	}

	public void LoadLevelPause()
	{
		pausePanel.SetActive(false);
		AudioListener.pause = false;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void ResumeLevelPause()
	{

		paused = false;
		pausePanel.SetActive(false);
		AudioListener.pause = false;

	}
	public void LoadLevelFailed()
	{
		AudioListener.pause = false;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void LoadLevelCompleted ()
	{
		AudioListener.pause = false;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void NextLevelCompleted ()
	{
		// Loads the next build index only if it exists; on the last scene the call does nothing.
		if((Application.loadedLevel + 1) < Application.levelCount)
		{
		AudioListener.pause = false;
		Application.LoadLevel(Application.loadedLevel + 1);
		}
	}

	public void MenuLevelCompleted()
	{
		AudioListener.pause = false;
		Application.LoadLevel("MenuScene");
	}

	public void StartLevel (string levelToStart)
	{
		AudioListener.pause = false;
		Application.LoadLevel (levelToStart);
	}
}
