// Stand-in for the A* Pathfinding Project 3.x path types (Path, ABPath, RandomPath, MultiTargetPath).
// A path is searched on the graph of its start node; it is calculated by AstarPath.StartPath.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding {
	public abstract class Path {
		/** Positions of the path's nodes, start to end. Empty when the path failed. */
		public List<Vector3> vectorPath = new List<Vector3>();
		/** Nodes of the path, start to end. */
		public List<GraphNode> path = new List<GraphNode>();
		public bool error;
		public OnPathDelegate callback;

		/** Length of vectorPath in world units. */
		public float GetTotalLength () {
			if (vectorPath == null) return float.PositiveInfinity;
			float tot = 0;
			for (int i = 0; i < vectorPath.Count - 1; i++) {
				tot += Vector3.Distance(vectorPath[i], vectorPath[i + 1]);
			}
			return tot;
		}

		internal abstract void Calculate ();

		/** Fills path and vectorPath from the last search, ending at \a end. */
		protected void Trace (GraphNode end) {
			path = end.graph.Trace(end);
			vectorPath = path.ConvertAll(node => (Vector3)node.position);
		}
	}

	/** A path from a start point to an end point. */
	public class ABPath : Path {
		public Vector3 startPoint, endPoint;
		public GraphNode startNode, endNode;

		public static ABPath Construct (Vector3 start, Vector3 end, OnPathDelegate callback = null) {
			ABPath p = new ABPath();
			p.startPoint = start;
			p.endPoint = end;
			p.callback = callback;
			return p;
		}

		/** Start node: the nearest walkable node. Returns false (and sets error) when there is none. */
		protected bool FindStart () {
			startNode = AstarPath.active.GetNearest(startPoint, NNConstraint.Default).node;
			error = startNode == null;
			return !error;
		}

		/** The nearest walkable node to \a point that can be reached from the start node. */
		protected GraphNode NearestReachable (Vector3 point) {
			NNConstraint constraint = NNConstraint.Default;
			constraint.constrainArea = true;
			constraint.area = (int)startNode.Area;
			return startNode.graph.GetNearest(point, constraint).node;
		}

		internal override void Calculate () {
			if (!FindStart()) return;
			endNode = NearestReachable(endPoint);
			if (endNode == null) {
				error = true;
				return;
			}
			startNode.graph.Search(startNode, endNode, (node, g) => node == endNode);
			Trace(endNode);
		}
	}

	/** A path from the start to a random node about searchLength away (costs are 1000 a world unit). */
	public class RandomPath : ABPath {
		public int searchLength;
		/** Nodes costing between searchLength and searchLength + spread are picked from at random. */
		public int spread = 5000;

		public static RandomPath Construct (Vector3 start, int length, OnPathDelegate callback = null) {
			RandomPath p = new RandomPath();
			p.startPoint = start;
			p.searchLength = length;
			p.callback = callback;
			return p;
		}

		internal override void Calculate () {
			if (!FindStart()) return;
			GraphNode chosen = null, farthest = null;
			int maxG = 0, count = 0;
			startNode.graph.Search(startNode, null, (node, g) => {
				if (g >= searchLength) {
					if (g <= searchLength + spread) {
						count++;
						if (UnityEngine.Random.value <= 1f / count) chosen = node;
						return false;
					}
					if (chosen == null) chosen = node;
					return true;
				}
				if (g > maxG) {
					maxG = g;
					farthest = node;
				}
				return false;
			});
			endNode = chosen != null ? chosen : farthest;
			if (endNode == null) {
				error = true;
				return;
			}
			Trace(endNode);
		}
	}

	/** A path from the start to the closest (by path length) of several targets. The game passes no per-target callbacks. */
	public class MultiTargetPath : ABPath {
		public Vector3[] targetPoints;
		public GraphNode[] targetNodes;
		/** Index of the target the path leads to, -1 if none. */
		public int chosenTarget = -1;

		public static MultiTargetPath Construct (Vector3 start, Vector3[] targets, OnPathDelegate[] callbackDelegates, OnPathDelegate callback = null) {
			MultiTargetPath p = new MultiTargetPath();
			p.startPoint = start;
			p.targetPoints = targets;
			p.callback = callback;
			return p;
		}

		internal override void Calculate () {
			if (!FindStart()) return;
			targetNodes = Array.ConvertAll(targetPoints, NearestReachable);
			startNode.graph.Search(startNode, null, (node, g) => {
				chosenTarget = Array.IndexOf(targetNodes, node);
				return chosenTarget != -1;
			});
			if (chosenTarget == -1) {
				error = true;
				return;
			}
			endNode = targetNodes[chosenTarget];
			Trace(endNode);
		}
	}
}
