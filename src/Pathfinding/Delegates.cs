using UnityEngine;
using Pathfinding;

namespace Pathfinding {
	/** A simple delegate taking a GraphNode as parameter.
	 * - Returns: True if the node should be included, False if excluded
	 */
	public delegate bool GraphNodeDelegateCancelable (GraphNode node);

	/** A simple delegate taking a GraphNode as parameter.
	 */
	public delegate void GraphNodeDelegate (GraphNode node);
}

/** Callback for scanning the graph.
 * - Parameter script: The one and only instance of the #AstarPath script.
 */
public delegate void OnScanDelegate (AstarPath script);

/** Callback for status during scanning.
 * Can for example be used to draw a progress bar.
 */
public delegate void OnScanStatus (Progress progress);

/** Delegate taking a node */
public delegate void NodeDelegate (GraphNode node);

/** Delegate for path callbacks */
public delegate void OnPathDelegate (Path p);

/** Delegate taking a graph */
public delegate void OnGraphDelegate (NavGraph graph);

/** Delegate returning the next targets of a path from the current position */
public delegate Vector3[] GetNextTargetDelegate (Path p, Vector3 currentPosition);
