/*
 * Contract for objects that accept an impact with intensity, radius, lifetime and speed.
 */
using UnityEngine;

public interface IHittable {
	void Add (Vector3 impactPosition, float maxIntensity, float radius, float maxLifeTime, float speed);
}
