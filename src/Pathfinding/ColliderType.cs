using UnityEngine;

namespace Pathfinding {
	/** Which primitive to use.
	 *
	 * When scanning the graph, the physics engine is asked if specific geometry overlaps the nodes.
	 */
	public enum ColliderType {
		/** Uses a sphere. */
		Sphere,
		/** Uses a 3D capsule shape. */
		Capsule,
		/** Casts a 3D ray. */
		Ray
	}
}
