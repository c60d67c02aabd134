/*
 * Holds the tunable dungeon generation settings as an asset and maps a dungeon number to its theme
 * and enemy group by cycling through their arrays.
 */
using UnityEngine;

[CreateAssetMenu]
public class DungeonConfig : ScriptableObject
{
	[Header("A compilation of DungeonTheme prefabs")]
	public DungeonTheme[] themes;

	[Header("Contains all the dungeon layout prefabs")]
	public DungeonLayouts layouts;

	[Header("Includes a list of enemy type IDs for each dungeon level group")]
	public DungeonEnemyGroup[] enemyGroups;

	[Header("How many levels before the theme changes")]
	public int sameThemeGroupSize = 3;

	[Header("Percentage of playable tiles that spawn an enemy")]
	public float enemyFillRate = 0.3f;
	public float enemyHasLootProbability = 0.25f;
	public float bossProbability = 0.2f;

	[Header("Percentage of playable tiles that spawn loot")]
	public float lootFillRate = 0.2f;

	[Header("Probability of a special stuff spawning")]
	public float specialsProbability = 0.15f;
	
	public DungeonEnemyGroup GetEnemyGroup(int dungeonNumber)
	{
		// Dungeon numbers start at 1; with 3 groups, dungeon 5 gives (5-1)%3 = 1.
		int groupIndex = (dungeonNumber - 1) % enemyGroups.Length;
		return enemyGroups[groupIndex];
	}

	public DungeonTheme GetTheme(int dungeonNumber)
	{
		// Themes change every sameThemeGroupSize dungeons: with size 3 and 2 themes, dungeon 7
		// gives 6/3 = 2, then 2%2 = 0, back to the first theme.
		int themeIndexGroup = (dungeonNumber - 1) / sameThemeGroupSize;

		int themeIndex = themeIndexGroup % themes.Length;
		DungeonTheme theme = themes[themeIndex];

		return theme;
	}
}
