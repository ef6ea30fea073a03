/*
 * Treats this object's direct children, in hierarchy order, as a waypoint path. It draws the path
 * in the editor as gizmo lines and spheres, and closes it into a loop when loop is set.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Panda.Examples.Shooter
{
	/// <summary>
	/// A path as a simple string of waypoints.
	/// </summary>
	public class WaypointPath : MonoBehaviour
	{
        public bool loop;

        /// <summary>
        /// The waypoints.
        /// </summary>
        public Transform[] waypoints
        {
			get
			{
				var waypoints = new List<Transform>();
				// Every access walks the direct children and builds a new array, so reordering
				// children in the hierarchy changes the path.
				foreach (Transform t in this.transform) waypoints.Add(t);
				return waypoints.ToArray();
			}
        }

		// Use this for initialization
		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{
		}

        void OnDrawGizmos()
        {
            DrawLines();

            // Small spheres are drawn in all cases. When the object is selected,
            // OnDrawGizmosSelected adds larger white ones.
            DrawSpheres(0.1f);
        }

		void OnDrawGizmosSelected()
		{
			Gizmos.color = Color.white;

			DrawLines();
            
            DrawSpheres(0.5f);
        }

        void DrawSpheres(float r)
        {
            var waypoints = this.waypoints;
			foreach (var waypoint in waypoints)
            {
				Gizmos.DrawSphere(waypoint.position, r);
			}
		}

        void DrawLines()
		{
			var waypoints = this.waypoints;
			// Starts at 1 so each segment joins a waypoint to the previous one. With fewer than
			// two waypoints, no line is drawn.
			for (int i = 1; i < waypoints.Length; ++i)
			{
                Vector3 prev = waypoints[i - 1].position;
                Vector3 pos = waypoints[i].position;
				Gizmos.DrawLine(prev, pos);
			}

            // With exactly two waypoints, the closing line retraces the single segment.
            if (loop && waypoints.Length > 1)
            {
                Vector3 first = waypoints[0].position;
                Vector3 last = waypoints[waypoints.Length- 1].position;
				Gizmos.DrawLine(first, last);
            }
        }
	}
}
