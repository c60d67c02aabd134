/*
 * A heal pickup that works once per floor. A tap while it is full spends a step, plays an effect,
 * heals the hero and, one second later, switches to the empty sprite. Setting the dungeon floor
 * makes it full again. Unlike the other pickups, it does not dispose itself when used.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class FullHealth : MonoBehaviour {
  public SpriteRenderer spriteRenderer;

  public Sprite fullSprite;
  public Sprite emptySprite;
  public ParticleSystem healthTakenEffect;

  bool full = true;
	UncoverableStuff uStuff;
	UncoverableStuff UStuff {
    get {
      if (uStuff == null) {
        uStuff = GetComponent<UncoverableStuff>();
      }
      return uStuff;
    }
	}

  void SM_StuffTapped() {
    if (full) {
      int missing = DungeonManager.Instance.Hero.InitialHP - DungeonManager.Instance.Hero.HP;
      // Heals the missing HP, but at least 20. For example, with InitialHP 100 a hero at 90 gets
      // 20 and a hero at 30 gets 70.
      DoHeal(Mathf.Max(missing, 20));
    }
  }

  void DoHeal(int amount) {
    DungeonManager.Instance.DungeonFloorController.MakeStep();
    AudioMaster.Instance.PlayLootHeal();
    if (healthTakenEffect != null) {
      PoolManager.Pools["Particles"].Spawn(
        healthTakenEffect, transform.position, Quaternion.identity
      );
    }
    DungeonManager.Instance.Hero.Heal(amount);
    // The flag flips at once, so a tap during the one-second delay does nothing.
    full = false;
    StartCoroutine(HealthTakenCoroutine());
  }

  void SM_Dispose() {
    DungeonManager.Instance.LootManager.DespawnLoot(transform);
  }

	void SM_DungeonFloorSet() {
    this.spriteRenderer.sprite = fullSprite;
	  this.full = true;
  }

	IEnumerator HealthTakenCoroutine() {
    yield return new WaitForSeconds(1);
    spriteRenderer.sprite = emptySprite;
  }
}
