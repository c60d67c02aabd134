/*
 * Keeps derived state for a dungeon floor's tile grid and tracks the floor's enemies. Each time
 * the assigned layout reports an uncovered tile or a changed block source, the whole grid is
 * rescanned to set every tile's Accesible and Blocked flags. AddUncoveredEnemy and
 * RemoveUncoveredEnemy raise events that DungeonHero and other listeners use. Kills are counted
 * against the floor's enemy target, and MakeStep just forwards a step to OnStep listeners.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class DungeonFloorController : MonoBehaviour
{
    public event Action<Enemy> NewEnemyUncovered;
    public event Action<Enemy> BossUncovered;
    public event Action<Enemy> BossRemoved;
    public event Action OnStep;

    private DungeonLayout layout;

    public DungeonLayout Layout
    {
        get { return layout; }
        set 
        {
            // Handlers move from the old layout to the new one so only the current layout triggers
            // rescans; assigning null just detaches them.
            if (layout != null)
            {
                layout.AnyTileUncovered -= ResolveTilesAccessibility;
                layout.AnyTileBlockSourceChanged -= ResolveTilesBlockage;
            }

            layout = value;

            if (layout != null)
            {
                layout.AnyTileUncovered += ResolveTilesAccessibility;
                layout.AnyTileBlockSourceChanged += ResolveTilesBlockage;

                // Flags are computed at once instead of waiting for the new layout's first event,
                // and the enemy list and kill count restart.
                Refresh();

                uncoveredEnemies.Clear();
                enemiesKilled = 0;
            }
        }
    }

    private void Refresh()
    {
        ResolveTilesAccessibility();
        ResolveTilesBlockage();
    }

    /// <summary>
    /// A tile's own Covered state is ignored: it is accessible only when one of its up to four edge
    /// neighbours is uncovered.
    /// </summary>
    private void ResolveTilesAccessibility()
    {
        for(int i = 0; i < Layout.Rows; i++)
        {
            for(int j = 0; j < Layout.Columns; j++)
            {
                Layout.GetTile(i, j).Tile.Accesible = IsAnyNeighbour4TileUncovered(i, j);
            }
        }
    }

    private bool IsAnyNeighbour4TileUncovered(int row, int column)
    {
        if (row > 0 && Layout.GetTile(row - 1, column).Tile.Covered == false)
            return true;

        if (row < Layout.Rows - 1 && Layout.GetTile(row + 1, column).Tile.Covered == false)
            return true;

        if (column > 0 && Layout.GetTile(row, column - 1).Tile.Covered == false)
            return true;

        if (column < Layout.Columns - 1 && Layout.GetTile(row, column + 1).Tile.Covered == false)
            return true;

        return false;
    }

    /// <summary>
    /// Only covered tiles can be blocked, by a block source among their up to eight neighbours,
    /// diagonals included; a tile's own BlockSource flag does not count.
    /// </summary>
    private void ResolveTilesBlockage()
    {
        for (int i = 0; i < Layout.Rows; i++)
        {
            for (int j = 0; j < Layout.Columns; j++)
            {
                var tile = Layout.GetTile(i, j).Tile;
                tile.Blocked = tile.Covered && IsAnyNeighbour8TileBlockSource(i, j);
            }
        }
    }

    private bool IsAnyNeighbour8TileBlockSource(int row, int column)
    {
        if (row > 0 && Layout.GetTile(row - 1, column).Tile.BlockSource)
            return true;

        if (row < Layout.Rows - 1 && Layout.GetTile(row + 1, column).Tile.BlockSource)
            return true;

        if (column > 0 && Layout.GetTile(row, column - 1).Tile.BlockSource)
            return true;

        if (column < Layout.Columns - 1 && Layout.GetTile(row, column + 1).Tile.BlockSource)
            return true;

        if (row > 0 && column > 0 && Layout.GetTile(row - 1, column - 1).Tile.BlockSource)
            return true;

        if (row > 0 && column < Layout.Columns - 1 && Layout.GetTile(row - 1, column + 1).Tile.BlockSource)
            return true;

        if (row < Layout.Rows - 1 && column > 0 && Layout.GetTile(row + 1, column - 1).Tile.BlockSource)
            return true;

        if (row < Layout.Rows - 1 && column < Layout.Columns - 1 && Layout.GetTile(row + 1, column + 1).Tile.BlockSource)
            return true;

        return false;
    }

    private List<Enemy> uncoveredEnemies = new List<Enemy>();
    private int enemiesKilled;

    public void AddUncoveredEnemy(Enemy enemy)
    {
        // An enemy already in the list is appended again; a boss raises NewEnemyUncovered before
        // BossUncovered.
        uncoveredEnemies.Add(enemy);

        if (NewEnemyUncovered != null)
            NewEnemyUncovered(enemy);

        if (enemy.Boss && BossUncovered != null)
            BossUncovered(enemy);
    }

    public void RemoveUncoveredEnemy(Enemy enemy)
    {
        uncoveredEnemies.Remove(enemy);

        if (enemy.Boss && BossRemoved != null)
            BossRemoved(enemy);
    }

    public List<Enemy> GetUncoveredEnemies()
    {
        // Returns a copy, so callers can iterate or change it while enemies are added and removed.
        return new List<Enemy>(uncoveredEnemies);
    }

    public void EnemyKilled()
    {
        enemiesKilled++;

        // With enemyCount 3, the third kill shows the reward and, because of >=, so would a
        // fourth.
        if (enemiesKilled >= Layout.floorInfo.enemyCount)
        {
            DungeonManager.Instance.Gui.ShowSweepEnemyReward();
        }
    }

    public void MakeStep()
    {
        if (OnStep != null)
            OnStep();
    }
}
