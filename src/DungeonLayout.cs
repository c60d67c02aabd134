/*
 * Builds a floor's grid from the flat playableCells mask and places tile objects on it in call
 * order. Each placement takes the first or last empty cell of the wanted kind, links tile and cell
 * both ways and sets the tile's local position, so the order of the Set and Add calls decides
 * where each tile lands. Tiles report back through the layout, which forwards the reports as its
 * two events, and DespawnTiles empties the cells for reuse.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// One cell of a layout's grid and the tile that stands on it.
/// </summary>
public class DungeonLayoutTile
{
    public bool playable;
    public DungeonTile Tile;
    public int Row;
    public int Column;
}

[Serializable]
public class DungeonFloorInfo
{
    public int enemyCount;
}

/// <summary>
/// A floor's shape: a grid of rows by columns, row after row in playableCells. The starting tile
/// takes the first playable cell, the exit the last, and the other tiles fill the free cells of
/// their kind in order.
/// </summary>
public class DungeonLayout : MonoBehaviour
{
    public int rows = 6;
    public int columns = 6;
    public bool[] playableCells;
    public float tileSize = 1f;

    public DungeonFloorInfo floorInfo = new DungeonFloorInfo();

    public event Action AnyTileUncovered;
    public event Action AnyTileBlockSourceChanged;

    private DungeonLayoutTile[,] cells;

    public int Rows { get { return rows; } }
    public int Columns { get { return columns; } }

    public DungeonTile StartingTile { get; private set; }

    private DungeonLayoutTile[,] Cells
    {
        get
        {
            if (cells == null)
            {
                // Built on first use and kept afterwards; playableCells is read row by row and
                // needs at least rows*columns entries: in a 6x6 grid, row 2 column 3 reads index
                // 15.
                cells = new DungeonLayoutTile[rows, columns];
                for (int row = 0; row < rows; row++)
                {
                    for (int col = 0; col < columns; col++)
                    {
                        cells[row, col] = new DungeonLayoutTile { playable = playableCells[row * columns + col], Row = row, Column = col };
                    }
                }
            }
            return cells;
        }
    }

    public int PlayableTilesCount
    {
        get { return CountCells(true); }
    }

    public int NonPlayableTilesCount
    {
        get { return CountCells(false); }
    }

    private int CountCells(bool playable)
    {
        int count = 0;
        foreach (var cell in Cells)
        {
            if (cell.playable == playable) count++;
        }
        return count;
    }

    public DungeonLayoutTile GetTile(int row, int col)
    {
        return Cells[row, col];
    }

    public void SetStartingTile(DungeonTile tile)
    {
        StartingTile = tile;
        // Because this takes the first free playable cell, it must run before any AddPlayableTile
        // call to get the grid's first playable cell.
        Place(tile, FirstFreeCell(true, false));
    }

    public void SetExitTile(DungeonTile tile)
    {
        // Scans backwards, so the exit gets the last playable cell only while that cell is still
        // empty.
        Place(tile, FirstFreeCell(true, true));
    }

    public void AddPlayableTile(DungeonTile tile)
    {
        Place(tile, FirstFreeCell(true, false));
    }

    public void AddnonPlayableTile(DungeonTile tile)
    {
        Place(tile, FirstFreeCell(false, false));
    }

    public DungeonLayoutTile GetRandomPlayableTile()
    {
        var playable = new List<DungeonLayoutTile>();
        foreach (var cell in Cells)
        {
            if (cell.playable) playable.Add(cell);
        }
        // Any playable cell can come back, including the start or the exit; with no playable
        // cells, Range(0, 0) returns 0 and the indexing throws.
        return playable[UnityEngine.Random.Range(0, playable.Count)];
    }

    public bool HasFreeSpawnTile()
    {
        foreach (var cell in Cells)
        {
            // Dereferences cell.Tile, so every playable cell is expected to hold a tile when this
            // runs.
            if (cell.playable && cell.Tile.CanSpawnStuff && cell.Tile.SpawnOnUncover == null) return true;
        }
        return false;
    }

    private DungeonLayoutTile FirstFreeCell(bool playable, bool fromTheEnd)
    {
        for (int i = 0; i < rows * columns; i++)
        {
            // Turns a flat index back into a cell: with 6 columns, index 14 is row 2, column 2;
            // scanning from the end starts at rows*columns-1.
            int index = fromTheEnd ? rows * columns - 1 - i : i;
            var cell = Cells[index / columns, index % columns];
            if (cell.playable == playable && cell.Tile == null) return cell;
        }
        return null;
    }

    private void Place(DungeonTile tile, DungeonLayoutTile cell)
    {
        cell.Tile = tile;
        tile.LayoutTile = cell;
        tile.Layout = this;
        tile.transform.parent = transform;
        // Rows step down along -y: row 2, column 3 with tileSize 1 sits at (3, -2, 0) under the
        // layout.
        tile.transform.localPosition = new Vector3(cell.Column * tileSize, -cell.Row * tileSize, 0);
    }

    /// <summary>
    /// Disposes what each tile still holds and returns the tiles to the "DungeonTiles" pool.
    /// </summary>
    public void DespawnTiles()
    {
        foreach (var cell in Cells)
        {
            if (cell.Tile == null) continue;

            if (cell.Tile.SpawnOnUncover != null)
            {
                cell.Tile.SpawnOnUncover.Dispose();
            }
            // Each tile is moved under the pool's group before despawning, and the cells array is
            // kept, so the same layout can be filled again.
            cell.Tile.transform.parent = PoolManager.Pools["DungeonTiles"].group;
            PoolManager.Pools["DungeonTiles"].Despawn(cell.Tile.transform);
            cell.Tile = null;
        }
        StartingTile = null;
    }

    public void TileUncovered()
    {
        if (AnyTileUncovered != null) AnyTileUncovered();
    }

    public void TileBlockSourceChanged()
    {
        if (AnyTileBlockSourceChanged != null) AnyTileBlockSourceChanged();
    }
}
