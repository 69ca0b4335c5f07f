// Stand-in for PathologicalGames PoolManager: named pools placed in the scene that reuse despawned instances of their prefabs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public GameObject[] prefabs = new GameObject[0];
		readonly List<Transform> despawned = new List<Transform>();

		void Awake() { PoolManager.Pools[poolName] = this; }
		void OnDestroy() { if (PoolManager.Pools.TryGetValue(poolName, out var p) && p == this) PoolManager.Pools.Remove(poolName); }

		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			Transform t = despawned.FirstOrDefault(d => d != null && d.name == prefabName);
			if (t != null)
			{
				despawned.Remove(t);
				t.position = pos;
				t.rotation = rot;
				t.gameObject.SetActive(true);
			}
			else
			{
				var prefab = prefabs.First(p => p.name == prefabName);
				t = ((GameObject)Instantiate(prefab, pos, rot)).transform;
				t.name = prefabName;
				t.parent = transform;
			}
			// OnSpawned reaches only the root object's components here, with no argument; real
			// PoolManager broadcasts it to the children too, passing the pool.
			foreach (Component c in t.gameObject.GetComponents<Component>()) Engine.Call(c, "OnSpawned", null);
			return t;
		}

		public void Despawn(Transform instance)
		{
			foreach (Component c in instance.gameObject.GetComponents<Component>()) Engine.Call(c, "OnDespawned", null);
			instance.gameObject.SetActive(false);
			despawned.Add(instance);
		}
	}
}
