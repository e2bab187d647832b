// Stand-in for the A* Pathfinding Project 3.x RVO movement: RVOController (moves its transform at the
// velocity it is given, up to maxSpeed, while enabled; no local avoidance) and the example agent
// RVOExampleAgent that follows a path to its target, repathing about once a second.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding.RVO {
	public class RVOController : MonoBehaviour {
		public float maxSpeed = 10;

		Vector3 desiredVelocity;

		/** Velocity to move with from now on (clamped to maxSpeed). */
		public void Move (Vector3 vel) {
			desiredVelocity = vel;
		}

		void Update () {
			Vector3 vel = desiredVelocity;
			if (vel.magnitude > maxSpeed) {
				vel *= maxSpeed / vel.magnitude;
			}
			transform.position += vel * Time.deltaTime;
		}
	}

	public class RVOExampleAgent : MonoBehaviour {
		public float repathRate = 1;
		/** Waypoints closer than this are skipped (except the last one). */
		public float moveNextDist = 1;

		float nextRepath;
		Vector3 target;
		bool canSearchAgain = true;
		RVOController controller;
		List<Vector3> vectorPath;
		int wp;

		void Start () {
			controller = GetComponent<RVOController>();
		}

		// A reused agent starts with no path and keeps to where it is until it gets a target.
		void OnEnable () {
			target = transform.position;
			vectorPath = null;
		}

		public void SetTarget (Vector3 target) {
			this.target = target;
			RecalculatePath();
		}

		public void RecalculatePath () {
			canSearchAgain = false;
			nextRepath = Time.time + repathRate * (Random.value + 0.5f);
			AstarPath.StartPath(ABPath.Construct(transform.position, target, OnPathComplete));
		}

		public void OnPathComplete (Path p) {
			canSearchAgain = true;
			wp = 0;
			vectorPath = p.error ? null : p.vectorPath;
		}

		void Update () {
			if (Time.time >= nextRepath && canSearchAgain) {
				RecalculatePath();
			}
			Vector3 dir = Vector3.zero;
			Vector3 pos = transform.position;
			if (vectorPath != null && vectorPath.Count != 0) {
				Vector3 waypoint = vectorPath[wp];
				waypoint.y = pos.y;
				while ((pos - waypoint).sqrMagnitude < moveNextDist * moveNextDist && wp != vectorPath.Count - 1) {
					wp++;
					waypoint = vectorPath[wp];
					waypoint.y = pos.y;
				}
				dir = waypoint - pos;
				float magn = dir.magnitude;
				if (magn > 0) {
					dir *= Mathf.Min(magn, controller.maxSpeed) / magn;
				}
			}
			controller.Move(dir);
		}
	}
}
