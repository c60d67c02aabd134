/*
 * Spawns pooled particle effects with no rotation: a fire hit at the position the caller gives,
 * and heal and resurrection at the hero's position at the moment of the call.
 */
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Spawns the dungeon's particle effects from the "Particles" pool.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public ParticleSystem fireHitPrefab;
    public ParticleSystem healPrefab;
    public ParticleSystem resurrectionPrefab;

    public void PlayFireHit(Vector3 position)
    {
        PoolManager.Pools["Particles"].Spawn(fireHitPrefab, position, Quaternion.identity);
    }

    public void PlayHeal()
    {
        // Reaches the hero through DungeonManager.Instance, which must exist in the scene.
        PoolManager.Pools["Particles"].Spawn(healPrefab, DungeonManager.Instance.Hero.transform.position, Quaternion.identity);
    }

    public void PlayResurrection()
    {
        PoolManager.Pools["Particles"].Spawn(resurrectionPrefab, DungeonManager.Instance.Hero.transform.position, Quaternion.identity);
    }
}
