using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/*
 * Shows the chosen level and its stars; Play starts it, Close goes back to the map.
 */
public class SelectLevelPopup : MonoBehaviour
{
    public int level;
    public Text tLevel;
    public GameObject[] stars;

    void OnEnable()
    {
        tLevel.text = "Level " + level;
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < GameManager.dataSave.stageDatas[level].star);
        }
    }

    public void Play()
    {
        GameManager.curretnLevel = level;
        GameManager.gameMode = GameManager.GameModeType.CLASSIC;
        SceneManager.LoadScene("scn_play");
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
