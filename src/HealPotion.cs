/*
 * Loot that heals the hero when tapped, with the amount scaled by the dungeon floor; a tap also
 * spends a step and disposes the item.
 */
using UnityEngine;

public class HealPotion : MonoBehaviour
{

    public int healMultiplier = 1;


    int heal = 1;

    UncoverableStuff uStuff;

   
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

        DungeonManager.Instance.Hero.Heal(heal * healMultiplier);

        UStuff.Dispose();
    }


    void SM_Dispose()
    {
        DungeonManager.Instance.LootManager.DespawnLoot(transform);
    }


    void SM_DungeonFloorSet()
    {
        // Floors below 1 still heal 1; floor 4 with multiplier 2 heals 4 × 2 = 8.
        heal = Mathf.Max(1, UStuff.DungeonNumber);
    }

}
