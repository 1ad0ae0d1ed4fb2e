/*
 * Main menu behaviour. Escape opens an exit panel and disables the Play and Settings buttons until
 * NoPress enables them again. A settings bar opens and closes through the Animator's open bool,
 * and StartLevel loads a scene by name. Awake sets the time scale back to 1, because the scale
 * carries across scene loads and GameController sets it to 0 while paused.
 */
using UnityEngine;

//Use this when wotking with UI
using UnityEngine.UI;

//Use this when switching between scences
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{

	public Canvas quitMenu;
	public Button startText;
	public Button exitText;
	public Canvas startMenu;
	public GameObject pauseMenu;
	public GameObject exitPanel;
	public GameObject btnPlay;
	public GameObject btnSetting;
    private bool breath;
    public Image timecicrleimage;
    private float breathDrain;

    public void Awake()
    {
        Time.timeScale = 1;
        anim.SetBool("open", false);

    }
    void Start()
    {

        breathDrain = 0.009f;
    }

	// Update is called once per frame
	void Update ()
	{
        if(Input.GetKeyDown(KeyCode.Escape))
        {

            exitPanel.SetActive(true);
            btnPlay.GetComponent<Button>().enabled = false;
            btnSetting.GetComponent<Button>().enabled = false;
        }

        // Drains the circle image by 0.009 per frame, about 112 frames from full to empty.
        // fillAmount is clamped to 0..1, so it reaches exactly 0; it is then reset to full and the
        // drain stops.
        if (breath)
        {
            if (timecicrleimage.GetComponent<Image>().fillAmount != 0.0f)
            {
                timecicrleimage.GetComponent<Image>().fillAmount -= breathDrain;

            }
            if (timecicrleimage.GetComponent<Image>().fillAmount == 0.0f)
            {
                breath = false;
                timecicrleimage.GetComponent<Image>().fillAmount = 1.0f;
            }
        }
	}

	public void ExitPress()
	{
		quitMenu.enabled = true;
		startMenu.enabled = false;
		startText.enabled = false;
		exitText.enabled = false;
	}

	public void NoPress()
	{
        exitPanel.SetActive(false);
        btnPlay.GetComponent<Button>().enabled = true;
        btnSetting.GetComponent<Button>().enabled = true;
	}

	public void pausePress()
	{
		pauseMenu.SetActive (true);
	}

    public Animator anim;
    private bool open;
    public void btnSettings()
    {
      
    }
    public void AnimatorSettingBar()
    {
		print ("Setting button Is working");
        // open starts false, matching the value set in Awake, so the first press opens the bar.
        open = !open;
        anim.SetBool("open", open);
    }

	public void checkButtonClick()
	{
	}

	public void More()
	{
	}

	public void Share()
	{
	}

	public void StartLevel (string levelToStart)
	{
		Application.LoadLevel (levelToStart);
	}

    public void ExitGame()
    {
        //Quit game
        Application.Quit();
    }
}
