using UnityEngine;

/// <summary>
/// Brings its object back to the local position it holds in the scene. hideEnemyCameras moves the
/// enemy cameras and audio away and the warp-in switches this on, so the view swings in onto the
/// arriving ship. It switches itself off on arrival.
/// </summary>
public class SlerpTowards : MonoBehaviour {

	public float speed = 2f;
	Vector3 targetPosition;

	void Awake() {
		targetPosition = transform.localPosition;
	}

	void Update() {
		transform.localPosition = Vector3.Slerp(transform.localPosition, targetPosition, Time.deltaTime * speed);
		if (Vector3.Distance(transform.localPosition, targetPosition) < 0.05f) {
			transform.localPosition = targetPosition;
			enabled = false;
			// The enemy camera's arrival ends the warp-in: the ship is loaded and its AI set up.
			if (name == "CameraEnemy") {
				GameObject.Find("Manager").GetComponent<ManagerEncounters>().shipLoaded(true);
			}
		}
	}
}
