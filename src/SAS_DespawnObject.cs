using UnityEngine;
using PathologicalGames;

public class SAS_DespawnObject : Abstract_SAS_ScriptAction {

	public bool reparented;
	public string poolName;
	public Transform inst;

	/// <summary>
	/// Returns the instance a spawn action handed over to its pool, under the pool's group when it
	/// was reparented, then finishes.
	/// </summary>
	protected override void OnLaunch ()
	{
		if(inst!=null){
			if(reparented){
				inst.parent = PoolManager.Pools[poolName].group;
			}
			PoolManager.Pools[poolName].Despawn(inst);
			inst = null;
		}
		Done();
	}
}
