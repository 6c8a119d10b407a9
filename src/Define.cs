using UnityEngine;

public static class Define
{
	// app data version, saved under the share key "version" (a save without it is converted by PlayerData._convert_1_1_1_1_)
	public static string Version = "1.2.0";

	public class WorldInfo
	{
		public int number;		// the world's index (GameMap.World, leaderboard and score slot), shown as "WORLD n"
		public int spriteID;	// icon in the world lists
		public Color color;
		public int BonusScore;	// score added for each heart left when the world is completed

		public WorldInfo(int number, int spriteID, Color color, int bonusScore)
		{
			this.number = number;
			this.spriteID = spriteID;
			this.color = color;
			BonusScore = bonusScore;
		}
	}

	public static WorldInfo[] Worlds = new WorldInfo[] {
		new WorldInfo(0, 40, new Color(0.55f, 0.85f, 0.45f), 5000),
		new WorldInfo(1, 41, new Color(0.6f, 0.6f, 0.75f), 10000),
		new WorldInfo(2, 42, new Color(0.95f, 0.75f, 0.4f), 15000),
		new WorldInfo(3, 43, new Color(0.45f, 0.7f, 0.95f), 20000),
		new WorldInfo(4, 44, new Color(0.85f, 0.45f, 0.85f), 25000),
		new WorldInfo(5, 45, new Color(0.95f, 0.95f, 1.0f), 30000),
		new WorldInfo(6, 46, new Color(0.95f, 0.45f, 0.35f), 35000),
	};
}
