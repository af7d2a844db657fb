// Stands in for Simple Waypoint System (SWS), a path-following plug-in: a path is its child
// transforms in order, and a mover walks its object along one, raising its end event at the last
// waypoint.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
	public class PathManager : MonoBehaviour
	{
		public Transform[] waypoints => transform.Cast<Transform>().ToArray();
	}

	/// <summary>
	/// While enabled on an active object, moves it at speed from the path's first waypoint to its
	/// last, facing its way; the path set before it is enabled is the one it follows.
	/// </summary>
	public class splineMove : MonoBehaviour
	{
		public PathManager pathContainer;
		public float speed = 5;
		public UnityEvent pathEnd = new UnityEvent();
		int next;

		void OnEnable()
		{
			next = 0;
			if (!pathContainer)
				return;
			transform.position = pathContainer.waypoints[0].position;
			next = 1;
		}

		void Update()
		{
			if (next == 0)
				return;
			var waypoints = pathContainer.waypoints;
			var way = waypoints[next].position - transform.position;
			float step = speed * Time.deltaTime;
			if (way.magnitude > 0)
				transform.rotation = Quaternion.LookRotation(way);
			if (way.magnitude > step)
			{
				transform.position += way.normalized * step;
				return;
			}
			transform.position = waypoints[next].position;
			next = next + 1 < waypoints.Length ? next + 1 : 0;
			if (next == 0)
				pathEnd.Invoke();
		}
	}
}
