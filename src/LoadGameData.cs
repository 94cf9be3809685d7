/*
 * Reads the bundled GameData text resource as XML and turns each level element into a
 * LevelDataModule keyed by its id. The finished dictionary is stored on this object and in the
 * static GameManager.dataDic, so LoadData must run before code reads either one.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


public class LoadGameData
{

	public Dictionary<int, LevelDataModule> dataDic;

	public void LoadData()
	{
		TextAsset file = Resources.Load("GameData") as TextAsset;
		GenerateData(file.text);
	}

	private void GenerateData(string data)
	{
		dataDic = new Dictionary<int, LevelDataModule>();

		var dataXml = new XmlDocument();
		// With no resolver set, external entities and DTDs are not fetched while the XML loads.
		dataXml.XmlResolver = null;
		dataXml.LoadXml(data);

		var levelNodeList = dataXml.GetElementsByTagName("level");
		foreach (XmlNode levelNode in levelNodeList)
		{
			var map = new LevelDataModule();

			// The id, mission, pos_appear_end and maxscore attributes are required: if one is
			// missing, the attribute lookup returns null and the access throws.
			int id = int.Parse(levelNode.Attributes["id"].Value);
			map.levelId = id;

			int mission = int.Parse(levelNode.Attributes["mission"].Value);
			map.missionId = mission;

			int appearEnd = int.Parse(levelNode.Attributes["pos_appear_end"].Value);
			int maxscore = int.Parse(levelNode.Attributes["maxscore"].Value);
			map.maxScore = maxscore;

			// The bubble, timer and number_animal attributes are optional and default to 0.
			int bubble = 0;
			if (levelNode.Attributes["bubble"] != null)
			{
				bubble = int.Parse(levelNode.Attributes["bubble"].Value);
			}
			map.numBubble = bubble;

			int timer = 0;
			if (levelNode.Attributes["timer"] != null)
			{
				timer = int.Parse(levelNode.Attributes["timer"].Value);
			}
			map.timer = timer;

			int animal = 0;
			if (levelNode.Attributes["number_animal"] != null)
			{
				animal = int.Parse(levelNode.Attributes["number_animal"].Value);
			}
			map.numAnimal = animal;

			var lineLevelNodeList = levelNode.ChildNodes;
			List<char[]> lines = new List<char[]>();

			foreach (XmlNode line in lineLevelNodeList)
			{
				// Each child node's text becomes one layout row, with one char per cell, in
				// document order.
				var eachStringArr = line.InnerText.ToCharArray();

				lines.Add(eachStringArr);
			}
			map.listLines = lines;


			// A repeated id makes Add throw, which aborts the whole load.
			dataDic.Add(id, map);
		}

		GameManager.dataDic = dataDic;
	}
}
