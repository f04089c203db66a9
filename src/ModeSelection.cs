/*
 * Saves the chosen mode, shows a loading object, stops this object's audio, and after a short
 * delay loads the matching level-selection scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ModeSelection : MonoBehaviour
{
    public GameObject Loading_;

    private void Start()
    {
        // The delay uses scaled time, so a time scale left at zero would stall it.
        Time.timeScale = 1;
    }
    public void ModeSelection_Btn(string mode)
    {
        PlayerPrefs.SetString("Mode", mode);
        Loading_.SetActive(true);
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Stop();
        }
        StartCoroutine(delay());
    }

    IEnumerator delay()
    {
        yield return new WaitForSeconds(0.7f);
        // Any mode other than Snow goes to the Green selection scene.
        if (PlayerPrefs.GetString("Mode").Equals("Snow"))
        {
            SceneManager.LoadScene("LevelSelectionSnow");
        }
        else
        {
            SceneManager.LoadScene("LevelSelectionGreen");
        }
    }
}
