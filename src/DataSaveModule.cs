/*
 * A serializable record of the player's saved progress: per-stage best score and stars, level
 * reached, item and coin counts, installed package names, and timing values stored as long
 * integers.
 */
using System.Collections.Generic;

[System.Serializable]
public class DataSaveModule
{
	public List<StageData> stageDatas;
	public int levelMax;
	public int lastLevel;
	public int endlessBestScore;
	public int numItemElectric;
	public int numItemBomb;
	public int numItemColor;
	public int coin;
	public int bestScoreEndlessMode;
	public List<string> listPakagesInstalled;
	public int freeVideoTimer;
	public long exitAppTime;
	public long lastTimeShowVideo;
}

[System.Serializable]
public class StageData
{
	public int bestScore;
	public int star;
}
