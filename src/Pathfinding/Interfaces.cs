using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding {
	/** Interface for the funnel modifier to support a specific graph type.
	 * Make sure the funnel modifier supports some graph type before attempting to use anything from this interface
	 * @see FunnelModifier
	 */
	public interface IFunnelGraph {
		/** \see FunnelModifier */
		void BuildFunnelCorridor (List<GraphNode> path, int sIndex, int eIndex, List<Vector3> left, List<Vector3> right);

		/** Adds a portal between two nodes directly.
		 * The portal will be from left to right when looking from \a n1 to \a n2
		 */
		void AddPortal (GraphNode n1, GraphNode n2, List<Vector3> left, List<Vector3> right);
	}

	/// <summary>
	/// Lets a caller walk the graph's nodes through a cancelable callback.
	/// </summary>
	public interface INavmesh {
		void GetNodes (GraphNodeDelegateCancelable del);
	}

	/// <summary>
	/// Converts between vertex and tile indices for navmesh nodes.
	/// </summary>
	public interface INavmeshHolder {
		Int3 GetVertex (int i);

		int GetVertexArrayIndex (int index);

		void GetTileCoordinates (int tileIndex, out int x, out int z);
	}

	/** Defines different methods that can be used to optimize the heuristics */
	public enum HeuristicOptimizationMode {
		None,
		Random,
		RandomSpreadOut,
		Custom
	}

}
