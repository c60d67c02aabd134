/*
 * Loot that raises the hero's damage when tapped, spends a step, plays a sound and disposes
 * itself.
 */
using UnityEngine;

public class Sword : MonoBehaviour
{

    public int dmg = 1;


    UncoverableStuff uStuff;

    /// <summary>
    /// Stays 0 until the dungeon floor is set.
    /// </summary>
    int dmgToAdd;
   

    UncoverableStuff UStuff
    {
        get
        {
            if (uStuff == null)
                uStuff = this.GetComponent<UncoverableStuff>();

            return uStuff;
        }
    }


    void SM_StuffTapped()
    {
        DungeonManager.Instance.DungeonFloorController.MakeStep();

        AudioMaster.Instance.PlayLootSword();

        DungeonManager.Instance.Hero.AddDmg(dmgToAdd);

        UStuff.Dispose();
    }


    void SM_Dispose()
    {
        DungeonManager.Instance.LootManager.DespawnLoot(transform);
    }


    void SM_DungeonFloorSet()
    {
        // Integer division steps the bonus every five floors: floor 12 with dmg 1 adds (2 + 1) × 1
        // = 3.
        dmgToAdd = (UStuff.DungeonNumber / 5 + 1) * dmg;
    }

}
