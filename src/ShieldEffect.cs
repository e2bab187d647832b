using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ship shield's impact ripples. Projectiles, mining lasers and asteroids hand each hit to Add;
/// every frame the live hits are written to the shield material, each ripple spreading from its
/// impact point at its speed while its strength fades to nothing over its lifetime. Hits are kept
/// relative to shieldAnchor, which follows the shield as it moves with the ship.
/// </summary>
public class ShieldEffect : MonoBehaviour, IHittable {

	public Vector3 shieldAnchor;
	// The number of hit slots the shield shader has; the oldest ripple gives way to a new one.
	public const int maxHits = 10;

	class ShieldHit {
		public Vector3 offset;
		public float maxIntensity;
		public float radius;
		public float maxLifeTime;
		public float speed;
		public float age;
	}

	List<ShieldHit> hits = new List<ShieldHit>();

	static string[] hitPositionNames = new string[maxHits];
	static string[] hitRadiusNames = new string[maxHits];
	static string[] hitIntensityNames = new string[maxHits];

	static ShieldEffect() {
		for (int i = 0; i < maxHits; i++) {
			hitPositionNames[i] = "_HitPosition" + i;
			hitRadiusNames[i] = "_HitRadius" + i;
			hitIntensityNames[i] = "_HitIntensity" + i;
		}
	}

	/// <summary>
	/// radius is in the shield's own units: callers divide by the shield's scale so a ripple keeps
	/// its size in the world on a shield of any size.
	/// </summary>
	public void Add(Vector3 impactPosition, float maxIntensity, float radius, float maxLifeTime, float speed) {
		if (hits.Count == maxHits) {
			hits.RemoveAt(0);
		}
		ShieldHit hit = new ShieldHit();
		hit.offset = impactPosition - shieldAnchor;
		hit.maxIntensity = maxIntensity;
		hit.radius = radius;
		hit.maxLifeTime = maxLifeTime;
		hit.speed = speed;
		hits.Add(hit);
	}

	void Update() {
		// Backwards, so removing a finished ripple does not skip the next one.
		for (int i = hits.Count - 1; i >= 0; i--) {
			hits[i].age += Time.deltaTime;
			if (hits[i].age >= hits[i].maxLifeTime) {
				hits.RemoveAt(i);
			}
		}

		Material material = GetComponent<Renderer>().material;
		for (int i = 0; i < maxHits; i++) {
			if (i < hits.Count) {
				// Example: a 1 s hit at speed 3 is 2.5 times its radius and at half strength after
				// 0.5 s.
				Vector3 position = transform.InverseTransformPoint(shieldAnchor + hits[i].offset);
				material.SetVector(hitPositionNames[i], new Vector4(position.x, position.y, position.z, 0f));
				material.SetFloat(hitRadiusNames[i], hits[i].radius * (1f + hits[i].age * hits[i].speed));
				material.SetFloat(hitIntensityNames[i], hits[i].maxIntensity * (1f - hits[i].age / hits[i].maxLifeTime));
			} else {
				material.SetFloat(hitIntensityNames[i], 0f);
			}
		}
	}
}
