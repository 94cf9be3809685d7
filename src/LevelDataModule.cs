/*
 * Holds one level's parsed settings and its layout rows as character arrays.
 */
using System.Collections.Generic;

public class LevelDataModule {
	public int levelId;
	public int missionId;
	public int maxScore;
	public int numBubble;
	public int timer;
	public int numAnimal;
	public List<char[]> listLines;
}
