/*
 * First-scene loader: it caps the frame rate at 60, loads the save and game data, starts the main
 * music, and animates a fill bar before loading scn_home. GameManager.LoadSavedData runs here
 * first so later scenes can read dataSave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingControl : MonoBehaviour
{
    public Image loadingBar;

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;
        GameManager.LoadSavedData();

        LoadGameData loadData = new LoadGameData();
        loadData.LoadData();

        StartCoroutine(StartLoadingBar(3));
        SoundManager.instance.PlayMusic(SoundManager.AudioClipType.AC_MAIN_MUSIC);

    }

    IEnumerator StartLoadingBar(float _time)
    {
        float t = 0;
        while (t < _time)
        {
            // t grows at twice the frame time, so a duration of 3 fills the bar in about 1.5
            // seconds of scaled time.
            t += Time.deltaTime * 2;
            loadingBar.fillAmount = t / _time;
            yield return null;
        }

        SceneManager.LoadScene("scn_home");
    }

    /// <summary>
    /// Waits for the fade in real seconds, so a paused timeScale does not stall it, and resets
    /// timeScale to 1 before the load.
    /// </summary>
    IEnumerator LoadSceneCoroutine(string sceneName)
    {
        Fading.instance.alpha = 0;
        yield return new WaitForSecondsRealtime(Fading.instance.BeginFade(1));
        Time.timeScale = 1;
        SceneManager.LoadScene(sceneName);
    }


}
