using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/*
 * Shows the level's score, best score and stars once it is won or lost, and saves the progress:
 * a classic win keeps the level's best stars and score and opens the next level; endless mode
 * keeps its best score. It offers Home, Replay and, after a win with a level to follow, Next.
 */
public class WinLosePopup : MonoBehaviour
{
	public Text tTitle, tScore, tBestScore;
	public GameObject[] stars;
	public GameObject bNext;

	public void Show(bool isWinner)
	{
		LevelControl levelControl = LevelControl.instance;
		int score = levelControl.score;
		if (GameManager.gameMode == GameManager.GameModeType.ENDLESS)
		{
			if (score > GameManager.dataSave.bestScoreEndlessMode)
			{
				GameManager.dataSave.bestScoreEndlessMode = score;
			}
			levelControl.bestScore = GameManager.dataSave.bestScoreEndlessMode;
			tTitle.text = "Game Over";
		}
		else
		{
			if (isWinner)
			{
				StageData stageData = GameManager.dataSave.stageDatas[GameManager.curretnLevel];
				if (levelControl.star > stageData.star)
				{
					stageData.star = levelControl.star;
				}
				if (score > stageData.bestScore)
				{
					stageData.bestScore = score;
				}
				if (GameManager.dataSave.levelMax <= GameManager.curretnLevel)
				{
					GameManager.dataSave.levelMax = GameManager.curretnLevel + 1;
				}
				levelControl.bestScore = stageData.bestScore;
			}
			tTitle.text = isWinner ? "Level Complete" : "Level Failed";
		}
		GameManager.SaveData();

		tScore.text = score.ToString();
		tBestScore.text = levelControl.bestScore.ToString();
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].SetActive(isWinner && i < levelControl.star);
		}
		bNext.SetActive(isWinner && GameManager.gameMode == GameManager.GameModeType.CLASSIC
			&& GameManager.dataDic.ContainsKey(GameManager.curretnLevel + 1));
		gameObject.SetActive(true);
	}

	public void Home()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("scn_home");
	}

	public void Replay()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("scn_play");
	}

	public void Next()
	{
		GameManager.curretnLevel++;
		GameManager.dataSave.lastLevel = GameManager.curretnLevel;
		Replay();
	}
}
