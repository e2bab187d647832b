using UnityEngine;

/// <summary>
/// Swings its object away by awayOffset from where it stands when switched on, the reverse of
/// SlerpTowards, so the enemy cameras and audio leave with the ship warping out. It switches
/// itself off on arrival; hideEnemyCameras puts the objects back before the next warp-in.
/// </summary>
public class SlerpAway : MonoBehaviour {

	public float speed = 2f;
	// The enemy grid is 140 tiles deep, the distance hideEnemyCameras moves the cameras by.
	public Vector3 awayOffset = new Vector3(0f, 140f, 0f);
	Vector3 targetPosition;

	void OnEnable() {
		targetPosition = transform.localPosition + awayOffset;
	}

	void Update() {
		transform.localPosition = Vector3.Slerp(transform.localPosition, targetPosition, Time.deltaTime * speed);
		if (Vector3.Distance(transform.localPosition, targetPosition) < 0.05f) {
			transform.localPosition = targetPosition;
			enabled = false;
			// The enemy camera's departure ends the warp-out: the ship is cleared silently, as when
			// the player warps away from it.
			if (name == "CameraEnemy") {
				GameObject.Find("EnemyShip").GetComponent<Structures>().selfDestruct(false, "enemy warped out", false);
				GameObject.Find("Manager").GetComponent<ManagerEncounters>().resetEncounterBoolsOnWarpInterrupt();
			}
		}
	}
}
