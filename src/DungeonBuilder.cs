/*
 * Assembles one dungeon floor from pooled tile prefabs and populates it. BuildDungeonFloor spawns
 * a layout and its tiles from the theme DungeonConfig picks, then runs enemy, loot and special
 * placement in that order. Each pass fills only playable tiles that can spawn stuff and whose
 * SpawnOnUncover is still empty, so enemies claim tiles first and loot and specials get what is
 * left. DeconstructDungeon returns the layout, its tiles and the pooled enemies to their pools.
 */
using Google2u;
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class DungeonBuilder : MonoBehaviour
{
	public DungeonConfig config;
	public Transform dungeonParent;

	public DungeonLayout BuildDungeonFloor(int dungeonNumber, int floor, bool lastFloor)
	{
		DungeonLayout layout = BuildDungeonLayout(dungeonNumber, floor, lastFloor);

		// The rates are per-tile chances: with enemyFillRate 0.3, each eligible tile has a 30%
		// chance of getting an enemy.
		FillDungeonWithEnemies(layout, dungeonNumber, floor, config.enemyFillRate, config.enemyHasLootProbability);
		FillDungeonWithLoot(layout, dungeonNumber, floor, config.lootFillRate);
		FillDungeonWithSpecials(layout, dungeonNumber, floor, config.specialsProbability);

		return layout;
	}

	private DungeonLayout BuildDungeonLayout(int dungeonNumber, int floor, bool lastFloor)
	{
		DungeonLayout layout = 
			PoolManager.Pools["DungeonTiles"].Spawn(config.layouts.GetNextLayoutPrefab().transform).GetComponent<DungeonLayout>();
		
		// The layout sits under dungeonParent at its local origin, so every floor appears in the
		// same place.
		layout.transform.parent = dungeonParent;
		layout.transform.localPosition = Vector3.zero;

		DungeonTile startingTile = PoolManager.Pools["DungeonTiles"].Spawn(config.GetTheme(dungeonNumber).GetNextStartingTilePrefab().transform).GetComponent<DungeonTile>();
		startingTile.Init(dungeonNumber, floor);
		layout.SetStartingTile(startingTile);

		// The last floor ends on a treasure tile instead of an exit tile.
		Transform exitPrefab = lastFloor ? 
			config.GetTheme(dungeonNumber).GetNextTreasureTilePrefab().transform :
			config.GetTheme(dungeonNumber).GetNextExitTilePrefab().transform;
		DungeonTile exitTile = PoolManager.Pools["DungeonTiles"].Spawn(exitPrefab).GetComponent<DungeonTile>();
		exitTile.Init(dungeonNumber, floor);
		layout.SetExitTile(exitTile);

		// The starting and exit tiles already fill two of the layout's playable slots, so only the
		// remaining count is spawned here.
		for(int i = 0; i < layout.PlayableTilesCount - 2; i++)
		{
			DungeonTile eTile = PoolManager.Pools["DungeonTiles"].Spawn(config.GetTheme(dungeonNumber).GetNextPlayableTilePrefab().transform).GetComponent<DungeonTile>();
			eTile.Init(dungeonNumber, floor);
			layout.AddPlayableTile(eTile);
		}

		for(int i = 0; i < layout.NonPlayableTilesCount; i++)
		{
			DungeonTile nTile = PoolManager.Pools["DungeonTiles"].Spawn(config.GetTheme(dungeonNumber).GetNextNonPlayableTilePrefab().transform).GetComponent<DungeonTile>();
			nTile.Init(dungeonNumber, floor);
			layout.AddnonPlayableTile(nTile);
		}

		return layout;
	}

	private void FillDungeonWithEnemies(DungeonLayout layout, int dungeonNumber, int floor, float enemyFillRate, float enemyHasLootProbability)
	{
		List<Enemy> enemies = new List<Enemy>();
		// Rolled again until some enemy spawns, because one of them must carry the key.
		do
		for(int row = 0; row < layout.Rows; row++)
		{
			for(int col = 0; col < layout.Columns; col++)
			{
				DungeonLayoutTile layoutTile = layout.GetTile(row, col);
				if(layoutTile.playable && layoutTile.Tile.CanSpawnStuff && layoutTile.Tile.SpawnOnUncover == null)
				{
					if(Random.value < enemyFillRate)
					{
						bool isBoss = Random.value < config.bossProbability;
						// Progress is the floor's share of the maximum, e.g. floor 3 of 10 gives
						// 0.3, which moves the picked ID later in the group's arrays on deeper
						// floors.
						float dungeonProgress = (float)floor / (float)DungeonManager.Instance.MAX_DUNGEON_FLOOR;

						Enemies.rowIds enemyID = isBoss ?
							config.GetEnemyGroup(dungeonNumber).GetRandomBossID(dungeonProgress) :
							config.GetEnemyGroup(dungeonNumber).GetRandomEnemyID(dungeonProgress);
						
						Enemy enemy = DungeonManager.Instance.EnemyManager.SpawnEnemy(enemyID, dungeonNumber, floor, isBoss);
						enemies.Add(enemy);

						// Claiming the tile here keeps the loot and specials passes, and any
						// repeat pass of this loop, from using it again.
						layoutTile.Tile.SpawnOnUncover = enemy.GetComponent<UncoverableStuff>();
					}
				}
			}
		}
		while(enemies.Count == 0);

		// Exactly one enemy carries the key.
		enemies[Random.Range(0, enemies.Count)].SpawnOnDeath = DungeonManager.Instance.LootManager.SpawnDungeonKey();

		// The null check keeps loot off the enemy already given the key; each other enemy gets
		// loot with enemyHasLootProbability.
		foreach(Enemy enemy in enemies)
		{
			if(enemy.SpawnOnDeath == null && Random.value < enemyHasLootProbability)
			{
				enemy.SpawnOnDeath = DungeonManager.Instance.LootManager.SpawnLoot(dungeonNumber, floor, false);
			}
		}

		// The count includes the enemy carrying the key.
		layout.floorInfo.enemyCount = enemies.Count;
	}
	
	private void FillDungeonWithLoot(DungeonLayout layout, int dungeonNumber, int floor, float lootFillRate)
	{
		for(int row = 0; row < layout.Rows; row++)
		{
			for(int col = 0; col < layout.Columns; col++)
			{
				DungeonLayoutTile layoutTile = layout.GetTile(row, col);
				if(layoutTile.playable && layoutTile.Tile.CanSpawnStuff && layoutTile.Tile.SpawnOnUncover == null)
				{
					if(Random.value < lootFillRate)
					{
						// Loot placed here appears when the tile is uncovered; it passes true
						// where enemy drops pass false.
						layoutTile.Tile.SpawnOnUncover = DungeonManager.Instance.LootManager.SpawnLoot(dungeonNumber, floor, true);
					}
				}
			}
		}
	}

	private void FillDungeonWithSpecials(DungeonLayout layout, int dungeonNumber, int floor, float specialProbability)
	{
		// A single roll against specialProbability, so a floor gets at most one special.
		if(Random.value < specialProbability && layout.HasFreeSpawnTile())
		{
			DungeonLayoutTile layoutTile;
			// Retries random playable tiles until one can spawn and is still empty. With no such
			// tile left, the special is not placed.
			do{
				layoutTile = layout.GetRandomPlayableTile();
			}while(!layoutTile.Tile.CanSpawnStuff || layoutTile.Tile.SpawnOnUncover != null);
			
			layoutTile.Tile.SpawnOnUncover = DungeonManager.Instance.SpecialsManager.SpawnRandomSpecial(dungeonNumber, floor);
		}
	}

	public void DeconstructDungeon(DungeonLayout layout)
	{
		// Tiles are despawned first, then the layout is moved under the pool's group before its
		// own despawn; every enemy in the Enemies pool goes back, not only this floor's.
		layout.DespawnTiles();
		layout.transform.parent = PoolManager.Pools["DungeonTiles"].group;
		PoolManager.Pools["DungeonTiles"].Despawn(layout.transform);
		PoolManager.Pools["Enemies"].DespawnAll();
	}
}
