using System;
using UnityEngine;

[Serializable]
public class LevelData : ScriptableObject {

	public int levelNumber;
	public int subLevelNumber;
	public SubLevelData[] subLevelData;
	public GameType gameType;
	public bool[] levelUnlocked;
	public int[] levelPrice;	
	public string[] levelNames;
}

/// <summary>
/// One level's sub-levels: each array holds one entry per sub-level.
/// </summary>
[Serializable]
public class SubLevelData {
	public float[] gameDuration;
	public int[] totalAnimals;
	public bool[] subLevelUnlocked;
}

/// <summary>
/// Unity serializes this nested class inside LevelData only because of this attribute.
/// </summary>
[Serializable]
public class GameType {
	public Type gameType;
	public enum Type {
		Hunt, Survive, Campign
	};
}
