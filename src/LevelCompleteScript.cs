/*
 * Runs the end-of-level screen. On load it shows ads on mobile, displays saved cash, and picks the
 * game-over or level-complete view from values in PlayerPrefs. For a completed level it also
 * advances the unlock counter of the current mode. Button handlers play the click sound through
 * the main camera's AudioSource, show the Loading object, then switch scenes. The rate dialog and
 * the regular dialogue panel are shown one at a time, chosen by the saved "rate" flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelCompleteScript : MonoBehaviour
{
    public AudioClip clickSound;

    public GameObject homeButton;
    public GameObject RefreshButton;
    public GameObject NextButton;
    public GameObject RateDialog;
    public GameObject RateDialogYesButton;
    public GameObject RateDialogNoButton;
    public GameObject overText;
    public GameObject CompleteText;
    public GameObject dialogue;
    public GameObject TimesUptext;
    public GameObject Loading;
    public Text GoldCounterText;

    private void Awake()
    {
        // The AdNetwork call is made only on Android and iOS builds; other platforms skip it.
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            AdNetwork.showAdMob();
        }
    }
    private void Start()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // A Unity Ads ad is shown only if one is already loaded, so this screen never waits
            // for an ad.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }

        GoldCounterText.text = PlayerPrefs.GetFloat("total_cash").ToString();
        // Resets normal time speed so the UI and scene run even if gameplay ended with time paused
        // or scaled.
        Time.timeScale = 1;
        // A value of 1 is stored only by the Yes handler, so after choosing Yes the rate dialog
        // stops appearing; No hides it just for this visit.
        if (PlayerPrefs.GetInt("rate") == 1)
        {
            RateDialog.SetActive(false);
            dialogue.SetActive(true);
        }
        else
        {
            RateDialog.SetActive(true);
            dialogue.SetActive(false);
        }
        if (PlayerPrefs.GetString("LevelEnd").Equals("GameOver"))
        {
            overText.SetActive(true);
            CompleteText.SetActive(false);
            NextButton.SetActive(false);

            // The time-up label is an extra on top of the game-over view, not a replacement for
            // it.
            if(PlayerPrefs.GetInt("timeUp") == 1)
            {
                TimesUptext.SetActive(true);
            }
        }
        else
        {
            overText.SetActive(false);
            TimesUptext.SetActive(false);
            CompleteText.SetActive(true);
            NextButton.SetActive(true);
            if (PlayerPrefs.GetString("Mode").Equals("Green"))
            {
                // Unlocks the next level only when the finished level is the newest unlocked one.
                // For example, counter 3 and level 3 gives 4, while replaying level 2 changes
                // nothing.
                if (PlayerPrefs.GetInt("unlocking_no_pref_Green") == PlayerPrefs.GetInt("Level_Green"))
                {   
                    // Because the increment happens only at 9 or below, the counter never goes
                    // past 10.
                    if (PlayerPrefs.GetInt("unlocking_no_pref_Green") <= 9)
                    {
                        PlayerPrefs.SetInt("unlocking_no_pref_Green", PlayerPrefs.GetInt("unlocking_no_pref_Green") + 1);
                        PlayerPrefs.Save();
                    }
                    else
                    {
                        PlayerPrefs.SetInt("unlocking_no_pref_Green", 10);
                    }
                }
            }
            else if (PlayerPrefs.GetString("Mode").Equals("Snow"))
            {
                if (PlayerPrefs.GetInt("unlocking_no_pref_Snow") == PlayerPrefs.GetInt("Level_Snow"))
                {
                    if (PlayerPrefs.GetInt("unlocking_no_pref_Snow") <= 9)
                    {
                        PlayerPrefs.SetInt("unlocking_no_pref_Snow", PlayerPrefs.GetInt("unlocking_no_pref_Snow") + 1);
                        PlayerPrefs.Save();
                    }
                    else
                    {
                        PlayerPrefs.SetInt("unlocking_no_pref_Snow", 10);
                    }
                }
            }
        }
    }

    private void Update()
    {
        
    }

    public void homeButton_OnClickListener()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        Loading.SetActive(true);
        SceneManager.LoadScene("Home");
    }

    public void RefreshButton_OnClickListener()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        Loading.SetActive(true);
        // Reloads the gameplay scene that matches the stored mode.
        if (PlayerPrefs.GetString("Mode").Equals("Snow"))
        {
            SceneManager.LoadScene("GamePlaySnow");
        }
        else if (PlayerPrefs.GetString("Mode").Equals("Green"))
        {
            SceneManager.LoadScene("GamePlayGreen");
        }
    }

    public void NextButton_OnClickListener()
    { 
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        Loading.SetActive(true);
        SceneManager.LoadScene("Garage_");
    }

    public void RateDialogYesButton_YesButton_OnClickListener()
    { 
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        // The store page link comes from AdNetwork; the flag is saved so the dialog stays hidden
        // on later screens.
        Application.OpenURL(AdNetwork.rateUsLink());
        PlayerPrefs.SetInt("rate", 1);
        PlayerPrefs.Save();
        RateDialog.SetActive(false);
        dialogue.SetActive(true);
    }

    public void RateDialogNoButton_NoButton_OnClickListener()
    { 
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        RateDialog.SetActive(false);
        dialogue.SetActive(true);
    }

    public void PopUpButton()
    {
        // Opens a fixed store page in the browser or store app.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame");
    }
}
