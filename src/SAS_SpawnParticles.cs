/*
 * Spawns a particle prefab from a pool at the parent's transform. One-shot particles are not
 * tracked. Continuous ones are parented, reset locally and registered with the despawner, and an
 * error is logged when no despawner is set.
 */
using UnityEngine;
using PathologicalGames;

public class SAS_SpawnParticles : Abstract_SAS_ScriptAction {

	public ParticleSystem prefab;
	public string poolName = "Particles";

    public bool oneShotParticle = true;
	
	private Transform instTr;
	public Transform parent;
	public SAS_DespawnObject despawner;
	
	protected override void OnLaunch(){		
		if(oneShotParticle){
			// Only the parent's world position and rotation are used, and the instance is not
			// parented.
			PoolManager.Pools[poolName].Spawn(prefab, parent.position, parent.rotation);
		} else {
			instTr = PoolManager.Pools[poolName].Spawn(prefab.transform);
			
			instTr.parent = parent;
			
			instTr.localPosition = Vector3.zero;
			instTr.localRotation = Quaternion.identity;
			instTr.localScale = Vector3.one;
		
			if(despawner!=null){
				despawner.reparented = true;
				despawner.poolName = poolName;
				despawner.inst = instTr;
			} else {
				Debug.LogError("Continuous particles spawned with no set despawner!");
			}
		}
		
		Done();
	}
}
