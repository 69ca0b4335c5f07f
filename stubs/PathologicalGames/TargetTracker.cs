// Stand-in for PathologicalGames TargetTracker: an area tracker that each frame lists the Targetable objects in range, nearest first.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	public class Targetable : MonoBehaviour { }

	public class Target
	{
		public Transform transform;
		public GameObject gameObject;
	}

	public class TargetList : List<Target> { }

	public class TargetTracker : MonoBehaviour
	{
		public delegate void OnPostSortDelegate(TargetTracker source, TargetList targets);
		OnPostSortDelegate postSort;
		/// <summary>The targets in range at the last sort, nearest first.</summary>
		public TargetList targets { get; protected set; } = new TargetList();
		public void AddOnPostSortDelegate(OnPostSortDelegate handler) { postSort += handler; }
		protected void Notify(TargetList targets) { postSort?.Invoke(this, targets); }
	}

	public class AreaTargetTracker : TargetTracker
	{
		public float range = 100f;

		void Update()
		{
			Vector2 here = transform.position;
			var list = new TargetList();
			list.AddRange(Engine.Objects.Where(g => g.activeInHierarchy && g.GetComponent<Targetable>() != null)
				.Select(g => (g, d: Vector2.Distance(here, g.transform.position))).Where(x => x.d <= range).OrderBy(x => x.d)
				.Select(x => new Target { transform = x.g.transform, gameObject = x.g }));
			targets = list;
			if (list.Count > 0) Notify(list);
		}
	}
}
