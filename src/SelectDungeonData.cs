/// <summary>
/// Holds one dungeon number for a row in the selection list.
/// </summary>
public class SelectDungeonData
{
    public int dungeonNumber;
}
