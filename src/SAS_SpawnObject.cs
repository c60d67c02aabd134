/*
 * Spawns a prefab from a named PoolManager pool and optionally reparents it. It then applies the
 * local position, rotation and scale. The instance, its pool name and the reparent flag go to the
 * despawner so the instance can be returned later.
 */
using UnityEngine;
using PathologicalGames;

public class SAS_SpawnObject : Abstract_SAS_ScriptAction {

	public Transform transformPrefab;

    public string poolName = "IngameMisc";

	private Transform inst;

    public bool reparent = false;
	public Transform parent;

	public SAS_DespawnObject despawner;

    public Vector3 position = Vector3.zero;
    public Vector3 rotation = Vector3.zero;
	public Vector3 scale = Vector3.one;
	
	protected override void OnLaunch(){
        inst = PoolManager.Pools[poolName].Spawn(transformPrefab);

		if(inst!=null){
			if(reparent){
				inst.parent = parent;
			}
            
            inst.localPosition = position;
            // rotation holds Euler angles in degrees.
            inst.localRotation = Quaternion.Euler(rotation);
			inst.localScale = scale;
            
            if(despawner!=null){
                despawner.reparented = reparent;
                despawner.poolName = poolName;
                despawner.inst = inst;
            }			
		}
		
		Done();
	}
}
