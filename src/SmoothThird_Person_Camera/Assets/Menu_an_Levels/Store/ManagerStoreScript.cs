/*
 * Runs a store screen that sells six environments for 2500 cash each, keeping both the cash
 * balance and each unlock in PlayerPrefs. Start reads the saved flags env0 to env5, hides the lock
 * and buy objects of each one already owned, and shows the first page of three. buythis charges
 * the saved balance, stores the flag for the chosen slot and hides that slot's lock and buy
 * objects. BtnNext3 and BtnPrevious3 swap between the two pages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ManagerStoreScript : MonoBehaviour
{
    public GameObject first3env;
    public GameObject second3env;
    /// <summary>
    /// locks and buy are parallel arrays: entry i of each belongs to environment i, so both need at
    /// least six entries in the same order.
    /// </summary>
    public GameObject[] locks;
    public GameObject[] buy;
    int totalcash;

    public AudioClip purchasesound;


    // Use this for initialization
    void Start()
    {

        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so a fresh install starts
        // with no cash.
        totalcash = PlayerPrefs.GetInt("Total_Cash");
        Debug.Log("totol cash that i have now is: " + totalcash);
        first3env.SetActive(true);
        second3env.SetActive(false);

        // A flag of 1 means owned; an unsaved key reads 0 and leaves the slot locked.
        if (PlayerPrefs.GetInt("env0") == 1)
        {
            locks[0].SetActive(false);
            buy[0].SetActive(false);

        }
		if (PlayerPrefs.GetInt("env1") == 1)
        {
            locks[1].SetActive(false);
            buy[1].SetActive(false);
        }
		if (PlayerPrefs.GetInt("env2") == 1)
        {
            locks[2].SetActive(false);
            buy[2].SetActive(false);

        }
		if (PlayerPrefs.GetInt("env3") == 1)
        {
            locks[3].SetActive(false);
            buy[3].SetActive(false);
        }
        if (PlayerPrefs.GetInt("env4") == 1)
        {
            locks[4].SetActive(false);
            buy[4].SetActive(false);
        }
		if (PlayerPrefs.GetInt("env5") == 1)
        {
            buy[5].SetActive(false);
            locks[5].SetActive(false);
        }
    }
    /// <summary>
    /// i is the slot number 0 to 5 from the button. The balance is reread from PlayerPrefs so it
    /// matches the current saved value. Example: with 3000 cash, buying slot 2 leaves 500 and sets
    /// env2 to 1. Below 2500 nothing happens, with no sound and no change.
    /// </summary>
    public void buythis(int i)
    {
        totalcash = PlayerPrefs.GetInt("Total_Cash");
        if (totalcash >= 2500)
        {
            SoundManager.PlaySfx(purchasesound);
            totalcash = totalcash - 2500;
            PlayerPrefs.SetInt("Total_Cash", totalcash);

            if (i == 0)
            {
                PlayerPrefs.SetInt("env0", 1);
            }
			if (i == 1)
            {
                PlayerPrefs.SetInt("env1", 1);
            }
			if (i == 2)
            {
                PlayerPrefs.SetInt("env2", 1);
            }
			if (i == 3)
            {
                PlayerPrefs.SetInt("env3", 1);
            }
			if (i == 4)
            {
                PlayerPrefs.SetInt("env4", 1);
            }
			if (i == 5)
            {
                PlayerPrefs.SetInt("env5", 1);
            }

            locks[i].SetActive(false);
            buy[i].SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void Play()
    {
    }

    public void BtnNext3()
	{
		first3env.SetActive(false);
		second3env.SetActive(true);
	}
	public void BtnPrevious3()
	{
		first3env.SetActive(true);
		second3env.SetActive(false);
	}
}
