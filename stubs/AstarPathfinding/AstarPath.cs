// Stand-in for the A* Pathfinding Project 3.x core (AstarPath, grid graphs, nodes, nearest-node queries,
// graph updates, PathUtilities). Graphs are flat grids of 1x1 nodes, told apart by their height.
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

/** The one pathfinding component in the scene (object "A*"). Holds the graphs, answers nearest node
 * queries, applies graph updates and calculates paths.
 */
public class AstarPath : MonoBehaviour {
	public static AstarPath active;

	public List<GridGraph> graphs = new List<GridGraph>();

	/** Maximum distance to search for a node when the constraint limits the distance (NNConstraint.Default). */
	public float maxNearestNodeDistance = 100;

	List<GraphUpdateObject> graphUpdateQueue = new List<GraphUpdateObject>();

	void Awake () {
		active = this;
	}

	/** Adds a grid graph, as set up in the inspector: width x depth nodes of size 1 at the given height.
	 * \a origin is the corner of the grid: node (x,z) sits at (origin.x+x+0.5, height, origin.z+z+0.5).
	 * \a walkable is the walkability of every node after the scan, restored by updates without modifyWalkability.
	 */
	public GridGraph AddGridGraph (Vector3 origin, int width, int depth, float height, bool walkable) {
		GridGraph graph = new GridGraph(origin, width, depth, height, walkable);
		graphs.Add(graph);
		return graph;
	}

	/** Graph updates queued with UpdateGraphs are applied once a frame, or at once by FlushGraphUpdates. */
	void Update () {
		FlushGraphUpdates();
	}

	/** Returns the nearest node that satisfies \a constraint, in the graph whose height is closest to position.y. */
	public NNInfo GetNearest (Vector3 position, NNConstraint constraint) {
		GridGraph best = null;
		foreach (GridGraph graph in graphs) {
			if (best == null || Mathf.Abs(graph.height - position.y) < Mathf.Abs(best.height - position.y)) {
				best = graph;
			}
		}
		if (best == null) {
			return new NNInfo(null);
		}
		return best.GetNearest(position, constraint);
	}

	/** Queues a graph update. It is applied in the next Update, by FlushGraphUpdates or before the next path is calculated. */
	public void UpdateGraphs (GraphUpdateObject ob) {
		graphUpdateQueue.Add(ob);
	}

	/** Applies all queued graph updates now. */
	public void FlushGraphUpdates () {
		foreach (GraphUpdateObject ob in graphUpdateQueue) {
			foreach (GridGraph graph in graphs) {
				graph.UpdateArea(ob);
			}
		}
		graphUpdateQueue.Clear();
	}

	/** Calculates the path right away (after pending graph updates) and calls its callback, if any. */
	public static void StartPath (Path p, bool pushToFront = false) {
		active.FlushGraphUpdates();
		p.Calculate();
		if (p.callback != null) {
			p.callback(p);
		}
	}

	/** Paths are calculated in StartPath, so there is nothing left to wait for. */
	public static void WaitForPath (Path p) {
	}
}

namespace Pathfinding {
	/** Progress of a scan. */
	public struct Progress {
		public float progress;
		public string description;
	}

	/** Integer position, in millimetres (1000 per world unit). */
	public struct Int3 {
		public const int Precision = 1000;

		public int x, y, z;

		public Int3 (int x, int y, int z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static explicit operator Int3 (Vector3 v) {
			return new Int3((int)Math.Round(v.x * Precision), (int)Math.Round(v.y * Precision), (int)Math.Round(v.z * Precision));
		}

		public static explicit operator Vector3 (Int3 i) {
			return new Vector3(i.x / (float)Precision, i.y / (float)Precision, i.z / (float)Precision);
		}
	}

	/** A node of a grid graph. */
	public class GraphNode {
		public Int3 position;
		internal GridGraph graph;
		internal int index;
		internal bool walkable;
		internal uint area;

		public bool Walkable {
			get { return walkable; }
			set {
				if (walkable != value) {
					walkable = value;
					graph.areasDirty = true;
				}
			}
		}

		/** Connected component of walkable nodes this node belongs to (0 if unwalkable). Recomputed after updates. */
		public uint Area {
			get {
				graph.EnsureAreas();
				return area;
			}
		}
	}

	/** Result of a nearest node query. */
	public struct NNInfo {
		public GraphNode node;

		public NNInfo (GraphNode node) {
			this.node = node;
		}
	}

	/** Which nodes a nearest node query may return. */
	public class NNConstraint {
		public bool constrainWalkability = true;
		public bool walkable = true;
		public bool constrainArea;
		public int area = -1;
		public bool constrainDistance = true;

		/** Walkable nodes within AstarPath.maxNearestNodeDistance. */
		public static NNConstraint Default {
			get { return new NNConstraint(); }
		}

		/** Any node, at any distance. */
		public static NNConstraint None {
			get { return new NNConstraint { constrainWalkability = false, constrainDistance = false }; }
		}

		public virtual bool Suitable (GraphNode node) {
			if (constrainWalkability && node.Walkable != walkable) return false;
			if (constrainArea && area >= 0 && node.Area != (uint)area) return false;
			return true;
		}
	}

	public abstract class NavGraph {
	}

	/** A grid of 1x1 nodes at one height. Each node connects to its 8 neighbours; a diagonal only
	 * when both nodes beside it are walkable, so paths never cut corners.
	 */
	public class GridGraph : NavGraph {
		public Vector3 origin;
		public int width, depth;
		public float height;
		/** Walkability of the nodes as scanned. */
		public bool scanWalkable;
		public GraphNode[] nodes;

		internal bool areasDirty = true;
		static uint lastArea;

		static readonly int[] neighbourXOffsets = { 0, 1, 0, -1, 1, 1, -1, -1 };
		static readonly int[] neighbourZOffsets = { -1, 0, 1, 0, -1, 1, 1, -1 };

		// Search state, reused between searches: a node is open when stamp == search, closed when stamp == search + 1.
		int[] g, parent, stamp;
		int search;

		public GridGraph (Vector3 origin, int width, int depth, float height, bool walkable) {
			this.origin = origin;
			this.width = width;
			this.depth = depth;
			this.height = height;
			scanWalkable = walkable;
			nodes = new GraphNode[width * depth];
			for (int z = 0; z < depth; z++) {
				for (int x = 0; x < width; x++) {
					GraphNode node = new GraphNode();
					node.graph = this;
					node.index = z * width + x;
					node.walkable = walkable;
					node.position = (Int3)new Vector3(origin.x + x + 0.5f, height, origin.z + z + 0.5f);
					nodes[node.index] = node;
				}
			}
		}

		bool Open (int x, int z, int dir) {
			int nx = x + neighbourXOffsets[dir], nz = z + neighbourZOffsets[dir];
			return nx >= 0 && nz >= 0 && nx < width && nz < depth && nodes[nz * width + nx].walkable;
		}

		/** Fills \a buf with the nodes connected to \a node, returns their count. Axis neighbours first, then diagonals. */
		internal int GetConnections (GraphNode node, GraphNode[] buf) {
			if (!node.walkable) return 0;
			int n = 0, x = node.index % width, z = node.index / width;
			for (int dir = 0; dir < 8; dir++) {
				if (dir >= 4 && !(Open(x, z, dir - 4) && Open(x, z, (dir - 3) % 4))) continue;
				if (Open(x, z, dir)) {
					buf[n++] = nodes[(z + neighbourZOffsets[dir]) * width + x + neighbourXOffsets[dir]];
				}
			}
			return n;
		}

		/** Recomputes the connected components of walkable nodes if the graph changed since the last time. */
		internal void EnsureAreas () {
			if (!areasDirty) return;
			areasDirty = false;
			foreach (GraphNode node in nodes) {
				node.area = 0;
			}
			Stack<GraphNode> stack = new Stack<GraphNode>();
			GraphNode[] buf = new GraphNode[8];
			foreach (GraphNode node in nodes) {
				if (!node.walkable || node.area != 0) continue;
				node.area = ++lastArea;
				stack.Push(node);
				while (stack.Count > 0) {
					int n = GetConnections(stack.Pop(), buf);
					for (int i = 0; i < n; i++) {
						if (buf[i].area == 0) {
							buf[i].area = node.area;
							stack.Push(buf[i]);
						}
					}
				}
			}
		}

		/** Nearest suitable node: rings of nodes around the (clamped) position, outward until no closer node can follow. */
		internal NNInfo GetNearest (Vector3 position, NNConstraint constraint) {
			int cx = Mathf.Clamp(Mathf.FloorToInt(position.x - origin.x), 0, width - 1);
			int cz = Mathf.Clamp(Mathf.FloorToInt(position.z - origin.z), 0, depth - 1);
			float maxDist = constraint.constrainDistance ? AstarPath.active.maxNearestNodeDistance : float.PositiveInfinity;
			GraphNode best = null;
			float bestDist = float.PositiveInfinity;
			for (int r = 0; r < Math.Max(width, depth) && r - 0.5f <= bestDist && r - 0.5f <= maxDist; r++) {
				for (int z = Math.Max(0, cz - r); z <= Math.Min(depth - 1, cz + r); z++) {
					int step = (z == cz - r || z == cz + r) ? 1 : 2 * r;
					for (int x = cx - r; x <= cx + r; x += step) {
						if (x < 0 || x >= width) continue;
						GraphNode node = nodes[z * width + x];
						if (!constraint.Suitable(node)) continue;
						float dist = Vector3.Distance((Vector3)node.position, position);
						if (dist < bestDist) {
							bestDist = dist;
							best = node;
						}
					}
				}
			}
			return new NNInfo(bestDist <= maxDist ? best : null);
		}

		/** Applies a graph update to the nodes whose centres lie in its bounds, if this graph's height is inside them. */
		internal void UpdateArea (GraphUpdateObject o) {
			Bounds b = o.bounds;
			if (height < b.min.y || height > b.max.y) return;
			int x0 = Math.Max(0, Mathf.CeilToInt(b.min.x - origin.x - 0.5f)), x1 = Math.Min(width - 1, Mathf.FloorToInt(b.max.x - origin.x - 0.5f));
			int z0 = Math.Max(0, Mathf.CeilToInt(b.min.z - origin.z - 0.5f)), z1 = Math.Min(depth - 1, Mathf.FloorToInt(b.max.z - origin.z - 0.5f));
			for (int z = z0; z <= z1; z++) {
				for (int x = x0; x <= x1; x++) {
					if (o.modifyWalkability) {
						nodes[z * width + x].Walkable = o.setWalkability;
					} else if (o.updatePhysics) {
						// Rescan: back to the walkability the graph was scanned with
						nodes[z * width + x].Walkable = scanWalkable;
					}
				}
			}
		}

		static int Heuristic (GraphNode a, GraphNode b) {
			if (b == null) return 0;
			int dx = Math.Abs(a.position.x - b.position.x) / Int3.Precision, dz = Math.Abs(a.position.z - b.position.z) / Int3.Precision;
			return 1000 * (dx + dz) - 586 * Math.Min(dx, dz);
		}

		/** A* from \a start (Dijkstra when \a target is null). Costs are 1000 a straight step and 1414 a diagonal one.
		 * \a visit is called with each node as it is closed and its cost from start; returning true ends the search.
		 */
		internal void Search (GraphNode start, GraphNode target, Func<GraphNode, int, bool> visit) {
			if (g == null) {
				g = new int[nodes.Length];
				parent = new int[nodes.Length];
				stamp = new int[nodes.Length];
			}
			search += 2;
			PriorityQueue<int, int> open = new PriorityQueue<int, int>();
			GraphNode[] buf = new GraphNode[8];
			g[start.index] = 0;
			parent[start.index] = -1;
			stamp[start.index] = search;
			open.Enqueue(start.index, Heuristic(start, target));
			while (open.TryDequeue(out int i, out int f)) {
				if (stamp[i] == search + 1) continue;
				stamp[i] = search + 1;
				if (visit(nodes[i], g[i])) return;
				int n = GetConnections(nodes[i], buf);
				for (int k = 0; k < n; k++) {
					int m = buf[k].index;
					int cost = g[i] + (m % width != i % width && m / width != i / width ? 1414 : 1000);
					if (stamp[m] == search + 1 || (stamp[m] == search && g[m] <= cost)) continue;
					stamp[m] = search;
					g[m] = cost;
					parent[m] = i;
					open.Enqueue(m, cost + Heuristic(buf[k], target));
				}
			}
		}

		/** Nodes from the start of the last search to \a end. */
		internal List<GraphNode> Trace (GraphNode end) {
			List<GraphNode> path = new List<GraphNode>();
			for (int i = end.index; i != -1; i = parent[i]) {
				path.Add(nodes[i]);
			}
			path.Reverse();
			return path;
		}
	}

	/** Changes the nodes inside bounds: sets their walkability when modifyWalkability is set, else rescans them. */
	public class GraphUpdateObject {
		public Bounds bounds;
		public bool modifyWalkability;
		public bool setWalkability;
		public bool updatePhysics = true;

		public GraphUpdateObject (Bounds b) {
			bounds = b;
		}
	}

	public static class PathUtilities {
		/** True when both nodes are walkable and connected. */
		public static bool IsPathPossible (GraphNode n1, GraphNode n2) {
			return n1.Walkable && n2.Walkable && n1.Area == n2.Area;
		}

		/** All walkable nodes reachable from \a seed (seed included), depth first. */
		public static List<GraphNode> GetReachableNodes (GraphNode seed, int tagMask = -1) {
			List<GraphNode> list = new List<GraphNode>();
			if (!seed.Walkable || (tagMask & 1) == 0) return list;
			HashSet<GraphNode> map = new HashSet<GraphNode>();
			Stack<GraphNode> stack = new Stack<GraphNode>();
			GraphNode[] buf = new GraphNode[8];
			map.Add(seed);
			list.Add(seed);
			stack.Push(seed);
			while (stack.Count > 0) {
				int n = seed.graph.GetConnections(stack.Pop(), buf);
				for (int i = 0; i < n; i++) {
					if (map.Add(buf[i])) {
						list.Add(buf[i]);
						stack.Push(buf[i]);
					}
				}
			}
			return list;
		}
	}
}
