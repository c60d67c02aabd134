/*
 * Picks enemy or boss IDs for a dungeon group, favouring the array position that matches how far
 * through the dungeon the floor is.
 */
using UnityEngine;
using Google2u;

[CreateAssetMenu]
public class DungeonEnemyGroup : ScriptableObject
{
	public Enemies.rowIds[] enemyIDs;
	public Enemies.rowIds[] bossIDs;

	public Enemies.rowIds GetRandomEnemyID(float dungeonProgress)
	{
		return GetRandomEnemyID(dungeonProgress, enemyIDs);
	}

	public Enemies.rowIds GetRandomBossID(float dungeonProgress)
	{
		return GetRandomEnemyID(dungeonProgress, bossIDs);
	}

	private Enemies.rowIds GetRandomEnemyID(float dungeonProgress, Enemies.rowIds[] ids)
	{
		dungeonProgress = Mathf.Clamp01(dungeonProgress);
		// With 5 IDs and progress 0.6 the center is round(3-1) = 2; progress 0 gives -1, clamped
		// to 0.
		int centerIndex = Mathf.Clamp(Mathf.RoundToInt(ids.Length * dungeonProgress - 1), 0, ids.Length - 1);

		// Half the time the pick moves one step to a random side, falling back to the other side
		// at an array edge; a one-element array always returns its only ID.
		bool isAdjacent = Random.value <= 0.5f;
		int enemyIndex = centerIndex;
		if(isAdjacent)
		{
			int direction = Random.value <= 0.5f ? -1 : 1;
			
			if(IsEnemyIndexEligible(centerIndex + direction, ids))
			{
				enemyIndex = centerIndex + direction;
			}
			else if(IsEnemyIndexEligible(centerIndex - direction, ids))
			{
				enemyIndex = centerIndex - direction;
			}
		}

		return ids[enemyIndex];
	}

	private bool IsEnemyIndexEligible(int index, Enemies.rowIds[] ids)
	{
		// Bounds check
		return index >= 0 && index < ids.Length;
	}
}
