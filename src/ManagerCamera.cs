/*
 * Drives the orthographic camera rig for the play field: mouse-wheel zoom toward the cursor, drag
 * panning with parallax on three background cameras, and scripted moves such as centering, a
 * cinematic pan, object tracking and screen shake. Every zoom change is applied to the main camera
 * and its five companion cameras together, and the audio listener's local z follows the zoom.
 * Panning moves the "Ship cameras" object, and LateUpdate clamps it after all Update work, so
 * coroutine or scripted moves are clamped in the same frame. Start must run before the other
 * methods, because they use the objects it finds by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ManagerCamera : MonoBehaviour
{
	GameObject DetectionPanel;
	GameObject ShipCameras;
	GameObject camAnchor;
	GameObject Manager;
	GameObject canvasScreenspace;
	GameObject TileMap;
	
	/// <summary>
	/// Default of -1 sets every bit, so the mask includes every layer.
	/// </summary>
	public LayerMask maskTileMap = -1;

	/// <summary>
	/// Starting orthographic size given to all nine cameras in Start.
	/// </summary>
	public float camSize;
	public int zoomFade;
	
	Camera cam;
	public Camera camEnemy;
	public Camera camEnemyAI;
	public Camera camTileMapAI;
	public Camera camDeadAI;
	public Camera camWeapons;
	public Camera camBackground;
	public Camera camBackgroundPlanets;
	public Camera camBackgroundStar;
	
	/// <summary>
	/// Screen-center marker shown and hidden by showCenter; null means it is not shown.
	/// </summary>
	GameObject screenCenter;
	/// <summary>
	/// Zoom limits on orthographicSize; a smaller size shows less of the world, so 10 is the
	/// closest zoom.
	/// </summary>
	private float zoomMin = 10f;
	private float zoomMax = 40f;
	/// <summary>
	/// Bounds for the "Ship cameras" position: x is kept between minX and maxX, and z between minY
	/// and maxY.
	/// </summary>
	private float maxX = 117f;
	private float minY = -1f;
	private float maxY = 140f;
	/// <summary>
	/// Snapshot restored by resetCamera; these literals apply until setCamera overwrites them.
	/// </summary>
	private Vector3 resetCameraPos = new Vector3(56.49f, 1000f, 66.76f);
	private Vector3 resetCameraBackgroundPos = new Vector3(56.49f, 10f, 66.76f);
	private float resetCameraZoom = 17f;
	
	public Transform background;
	public float dragSensitivity;
	public float zoomSensitivity;
	
	bool isMiddlePressed;

	private float lastRealtimeSinceStartup = 0f;
	
	private float minX;
	private float screenH;
	private float screenW;
	public static bool zoomedIn = true;
	public static bool canKeyboardCamera = true;
	private float xAxisValue;
	private float zAxisValue;
	
	GameObject audioListenerGameObject;
	/// <summary>
	/// Offsets from the last moveCameraToNewPosition call, stored in fields but only used inside
	/// that call.
	/// </summary>
	private float distanceToMoveX;
	private float distanceToMoveZ;
	
	private float starttime;

	/// <summary>
	/// Gates all input handling in Update; until it is set, scroll and drag input do nothing.
	/// </summary>
	public bool gameLoadedActivateCameraStuff = false;

	GameObject torp;

	GameObject objectToFollow;
	
	public void Start()
	{
		UnityEngine.Profiler.maxNumberOfSamplesPerFrame = -1;
		// These objects are looked up once by exact name, and later methods use them without null
		// checks.
		DetectionPanel = GameObject.Find("Detection panel");
		ShipCameras = GameObject.Find("Ship cameras");
		camAnchor = GameObject.Find("Main Camera Anchor");
		Manager = GameObject.Find("Manager");
		audioListenerGameObject = GameObject.Find("AudioListenerGameObject");
		canvasScreenspace = GameObject.Find("UI canvas screenspace");
		TileMap = GameObject.Find("TileMap");
		
		cam = GetComponent<Camera>();
		cam.orthographicSize = camSize;
		camEnemy.orthographicSize = camSize;
		camWeapons.orthographicSize = camSize;
		camBackground.orthographicSize = camSize;
		camBackgroundPlanets.orthographicSize = camSize;
		camBackgroundStar.orthographicSize = camSize;
		camEnemyAI.orthographicSize = camSize;
		camTileMapAI.orthographicSize = camSize;
		camDeadAI.orthographicSize = camSize;

		// With size s, the listener sits at local z = zoomMin - s, e.g. s 17 gives -7, so it backs
		// away as the view widens.
		audioListenerGameObject.transform.localPosition = new Vector3(0f, 0f, -camSize + zoomMin);

		cam.depthTextureMode = DepthTextureMode.DepthNormals;

		cam.transparencySortMode = TransparencySortMode.Orthographic;
		camEnemy.transparencySortMode = TransparencySortMode.Orthographic;
		camWeapons.transparencySortMode = TransparencySortMode.Orthographic;
		camBackground.transparencySortMode = TransparencySortMode.Orthographic;
		camBackgroundPlanets.transparencySortMode = TransparencySortMode.Orthographic;
		camBackgroundStar.transparencySortMode = TransparencySortMode.Orthographic;
		camEnemyAI.transparencySortMode = TransparencySortMode.Orthographic;
		camTileMapAI.transparencySortMode = TransparencySortMode.Orthographic;
		camDeadAI.transparencySortMode = TransparencySortMode.Orthographic;
	}
	
	public void Update()
	{	
		// Zoom reacts only when no main menu is open and the cursor is not over a menu.
		if (gameLoadedActivateCameraStuff && ManagerMenu.mainMenuActive == false && MouseTile.isHittingMenu == false)
		{
			if (Input.GetAxis("Mouse ScrollWheel") > 0f)
			{
				// Scrolling up passes a positive amount, which shrinks orthographicSize and zooms
				// in.
				ZoomOrthoCamera(Camera.main.ScreenToWorldPoint(Input.mousePosition), Manager.GetComponent<ManagerOptions>().cameraZoomSensitivity);
			}
			if (Input.GetAxis("Mouse ScrollWheel") < 0f)
			{
				ZoomOrthoCamera(Camera.main.ScreenToWorldPoint(Input.mousePosition), -Manager.GetComponent<ManagerOptions>().cameraZoomSensitivity);
			}
		}
		
		// While the key bound at index 2 is held, the rig moves opposite to the mouse delta, so
		// the view follows the drag.
		if (gameLoadedActivateCameraStuff && ManagerMenu.mainMenuActive == false && Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[2]) == true)
		{
			ShipCameras.transform.position -= cam.transform.right * Input.GetAxis("Mouse X") * dragSensitivity;
			ShipCameras.transform.position -= cam.transform.up * Input.GetAxis("Mouse Y") * dragSensitivity;

			// Backgrounds move by 0.2 of the raw mouse delta, without dragSensitivity, for a
			// slower parallax layer; they stay still once the rig is outside its bounds.
			if (cameraWithinBounds())
			{
				camBackground.transform.position -= background.transform.right * (Input.GetAxis("Mouse X") * 0.2f);
				camBackground.transform.position -= background.transform.up * (Input.GetAxis("Mouse Y") * 0.2f);

				camBackgroundPlanets.transform.position -= background.transform.right * (Input.GetAxis("Mouse X") * 0.2f);
				camBackgroundPlanets.transform.position -= background.transform.up * (Input.GetAxis("Mouse Y") * 0.2f);

				camBackgroundStar.transform.position -= background.transform.right * (Input.GetAxis("Mouse X") * 0.2f);
				camBackgroundStar.transform.position -= background.transform.up * (Input.GetAxis("Mouse Y") * 0.2f);
			}
		}
		
		if (gameLoadedActivateCameraStuff && Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[2]))
		{
			isMiddlePressed = true;
		}

		if (gameLoadedActivateCameraStuff && Input.GetKeyUp(Manager.GetComponent<ManagerOptions>().keyBinds[2]))
		{
			isMiddlePressed = false;
		}

		// Any selection menu is hidden for as long as the drag key is held.
		if (gameLoadedActivateCameraStuff && isMiddlePressed == true && DetectionPanel.GetComponent<MouseUI>().isSelectionMenuActive == true)
		{
			DetectionPanel.GetComponent<MouseUI>().hideSelectedMenu(false, false, "camera drag");
		}
	}
	
	void LateUpdate()
	{		
		// Runs after all Update and coroutine moves, so the rig never renders outside the bounds;
		// y is always forced back to 1000.
		ShipCameras.transform.position = new Vector3(Mathf.Clamp(ShipCameras.transform.position.x, minX, maxX), 1000f, Mathf.Clamp(ShipCameras.transform.position.z, minY, maxY));
	}
	
	/// <summary>
	/// Sets position, background position and zoom directly, without clamping; the next LateUpdate
	/// still clamps x and z.
	/// </summary>
	public void setCamerasManually(Vector3 manualPosition, Vector3 manualPositionBackground, float manualZoom)
	{
		ShipCameras.transform.position = manualPosition;

		camBackground.transform.position = manualPositionBackground;
		camBackgroundPlanets.transform.position = manualPositionBackground;
		camBackgroundStar.transform.position = manualPositionBackground;

		cam.orthographicSize = manualZoom;
		camEnemy.orthographicSize = manualZoom;
		camWeapons.orthographicSize = manualZoom;
		camEnemyAI.orthographicSize = manualZoom;
		camTileMapAI.orthographicSize = manualZoom;
		camDeadAI.orthographicSize = manualZoom;

		audioListenerGameObject.transform.localPosition = new Vector3(0f, 0f, -cam.orthographicSize + zoomMin);
	}
	
	/// <summary>
	/// Converts a target into a delta so the backgrounds can move by the same delta times 0.2; the
	/// rig itself ends exactly at (x, current y, y-argument as z).
	/// </summary>
	public void moveCameraToNewPosition(float x, float y)
	{
		distanceToMoveX = x - ShipCameras.transform.position.x;
		distanceToMoveZ = y - ShipCameras.transform.position.z;
		
		ShipCameras.transform.position = new Vector3(ShipCameras.transform.position.x + distanceToMoveX, ShipCameras.transform.position.y, ShipCameras.transform.position.z + distanceToMoveZ);
		
		// Example: a move of +10 in x shifts each background camera by +2.
		camBackground.transform.position = new Vector3(camBackground.transform.position.x + (distanceToMoveX * 0.2f), camBackground.transform.position.y, camBackground.transform.position.z + (distanceToMoveZ * 0.2f));
		camBackgroundPlanets.transform.position = new Vector3(camBackgroundPlanets.transform.position.x + (distanceToMoveX * 0.2f), camBackgroundPlanets.transform.position.y, camBackgroundPlanets.transform.position.z + (distanceToMoveZ * 0.2f));
		camBackgroundStar.transform.position = new Vector3(camBackgroundStar.transform.position.x + (distanceToMoveX * 0.2f), camBackgroundStar.transform.position.y, camBackgroundStar.transform.position.z + (distanceToMoveZ * 0.2f));
	}

	public void centerCamera()
	{
		// Plays an error sound when structure 0 has no tiles or a self-destruct check is pending;
		// otherwise it centers on that structure's shipCenter.
		if (TileMap.GetComponent<Structures>().structure[0].allTilesList.Count < 1 || 
			TileMap.GetComponent<Structures>().selfDestructCheck == true)
		{
			Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();
		}
		else
		{
			moveCameraToNewPosition(TileMap.GetComponent<Structures>().structure[0].shipCenter.x, TileMap.GetComponent<Structures>().structure[0].shipCenter.z);
		}
	}

	public void cinematicCamera()
	{
		moveCameraToNewPosition(0f, 70f);
		StartCoroutine(cameraPanCR());
	}

	/// <summary>
	/// Each resume steps the rig by (0.0325, 0.011), and WaitForSeconds resumes at most once per
	/// frame, so the pan speed depends on frame rate. It stops after 20 seconds of Time.fixedTime,
	/// and the background cameras are left in place.
	/// </summary>
	IEnumerator cameraPanCR()
	{
		starttime = Time.fixedTime;

		while (Time.fixedTime < starttime + 20f)
		{
			ShipCameras.transform.position = 
				new Vector3(ShipCameras.transform.position.x + 0.0325f, ShipCameras.transform.position.y, ShipCameras.transform.position.z + 0.011f);

			yield return new WaitForSeconds(0.005f);
		}
	}

	/// <summary>
	/// A target is taken only when none is stored, and every call starts another tracking
	/// coroutine.
	/// </summary>
	public void startTorepoTracking(GameObject torpToTrack)
	{
		if (torp == null)
		{
			torp = torpToTrack;
		}

		StartCoroutine(torpTrack());
	}

	IEnumerator torpTrack()
	{
		// Tracking ends once the torpedo is destroyed or deactivated.
		while (torp != null && torp.activeSelf)
		{
			if (torp != null)
			{
				moveCameraToNewPosition(torp.transform.position.x, torp.transform.position.z);
			}

			yield return new WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// The coroutine reads the field on each step, so any running objectTrack loops switch to the
	/// newest target too.
	/// </summary>
	public void trackThisObject(GameObject thing)
	{
		objectToFollow = thing;
		StartCoroutine(objectTrack());
	}

	IEnumerator objectTrack()
	{
		while (objectToFollow != null && objectToFollow.activeSelf)
		{
			moveCameraToNewPosition(objectToFollow.transform.position.x, objectToFollow.transform.position.z);

			yield return new WaitForSeconds(0.01f);
		}
	}

	public void setCamera()
	{
		// Snapshots the current view for resetCamera; only camBackground's position is stored, and
		// reset gives it to all three background cameras.
		resetCameraPos = ShipCameras.transform.position;
		resetCameraBackgroundPos = camBackground.transform.position;
		resetCameraZoom = cam.orthographicSize;
	}
	
	public void resetCamera()
	{
		ShipCameras.transform.position = resetCameraPos;
		camBackground.transform.position = resetCameraBackgroundPos;
		camBackgroundPlanets.transform.position = resetCameraBackgroundPos;
		camBackgroundStar.transform.position = resetCameraBackgroundPos;
		cam.orthographicSize = resetCameraZoom;
		camEnemy.orthographicSize = resetCameraZoom;
		camWeapons.orthographicSize = resetCameraZoom;
		camEnemyAI.orthographicSize = resetCameraZoom;
		camTileMapAI.orthographicSize = resetCameraZoom;
		camDeadAI.orthographicSize = resetCameraZoom;
		audioListenerGameObject.transform.localPosition = new Vector3(0f, 0f, -cam.orthographicSize + zoomMin);
	}

	public void showCenter()
	{
		// Works as a toggle: the first call spawns a pooled marker at the canvas center with a
		// random color, and the next call returns it to the pool.
		if (screenCenter == null)
		{
			PoolingSystem pool = PoolingSystem.Instance;
			screenCenter = pool.InstantiateAPS("ScreenCenter", new Vector3(canvasScreenspace.GetComponent<RectTransform>().rect.width * 0.5f, canvasScreenspace.GetComponent<RectTransform>().rect.height * 0.5f, 0f), canvasScreenspace.transform.rotation, canvasScreenspace);
			screenCenter.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerEncounters>().returnRandomColor();
		}
		else
		{
			screenCenter.DestroyAPS();
			screenCenter = null;
		}
	}
	
	public void shakeCamera(float duration, float strentgh, GameObject ship)
	{		
		Transform trans = cam.transform;

		// Hits on the object named "EnemyShip" shake camEnemy; all others shake the main camera.
		if (ship.name == "EnemyShip")
		{
			trans = camEnemy.transform;
		}
		
		StartCoroutine(shakeCameraCoroutine(duration, strentgh, trans, trans.position));
	}

	private IEnumerator shakeCameraCoroutine(float duration, float strentgh, Transform camTrans, Vector3 originalPos)
	{
		float elapsed = 0.0f;

		// elapsed advances by fixedDeltaTime once per rendered frame, so the real length depends
		// on frame rate.
		while (elapsed < duration)
		{
			elapsed += Time.fixedDeltaTime;
    		
			float percentComplete = elapsed / duration;
			// damper stays 1 for the first 75% and then falls linearly to 0, e.g. at 87.5% it is 1
			// - (3.5 - 3) = 0.5.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			// map noise to [-1, 1]
			float x = Random.value * 2.0f - 1.0f;
			float z = Random.value * 2.0f - 1.0f;
			// The offset per axis is at most strength * 0.1 * damper around camAnchor; y is taken
			// unchanged from the anchor.
			x *= strentgh * 0.1f * damper;
			z *= strentgh * 0.1f * damper;
			
			camTrans.position = new Vector3(camAnchor.transform.position.x + x, camAnchor.transform.position.y, camAnchor.transform.position.z + z);
			
			yield return null;
		}
		
		// Snaps back to the anchor position rather than to the position captured when the shake
		// began.
		camTrans.position = camAnchor.transform.position;
	}

	/// <summary>
	/// Inclusive check against the same bounds that LateUpdate clamps to.
	/// </summary>
	bool cameraWithinBounds()
	{
		if (ShipCameras.transform.position.x >= minX)
		{
			if (ShipCameras.transform.position.x <= maxX)
			{
				if (ShipCameras.transform.position.z >= minY)
				{
					if (ShipCameras.transform.position.z <= maxY)
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	public void setBackgroundMask(Color color)
	{
		camBackground.backgroundColor = color;
	}

	/// <summary>
	/// After any inversion, a positive amount zooms in; steps toward the cursor only happen while
	/// zooming in and while the size is strictly between the limits.
	/// </summary>
	void ZoomOrthoCamera(Vector3 zoomTowards, float amount)
	{
		if (Manager.GetComponent<ManagerOptions>().cameraZoomInvert == true)
		{
			amount = -amount;
		}

		// Example: size 20 and amount 2 give mod 0.1, so the rig moves 10% of the way to the
		// cursor point, and the size then becomes 18.
		float mod = 1f / cam.orthographicSize * amount;
		if (Manager.GetComponent<ManagerOptions>().cameraZoomToMouse == true && amount > 0f && cam.orthographicSize > zoomMin && cam.orthographicSize < zoomMax)
		{
			ShipCameras.transform.position += (zoomTowards - ShipCameras.transform.position) * mod;
		}

		// The three background cameras keep their size; only the main camera and its five
		// companions zoom, each clamped to [10, 40].
		cam.orthographicSize -= amount;
		camEnemy.orthographicSize -= amount;
		camWeapons.orthographicSize -= amount;
		camEnemyAI.orthographicSize -= amount;
		camTileMapAI.orthographicSize -= amount;
		camDeadAI.orthographicSize -= amount;
		cam.orthographicSize = Mathf.Clamp(cam.orthographicSize, zoomMin, zoomMax);
		camEnemy.orthographicSize = Mathf.Clamp(camEnemy.orthographicSize, zoomMin, zoomMax);
		camWeapons.orthographicSize = Mathf.Clamp(camWeapons.orthographicSize, zoomMin, zoomMax);
		camEnemyAI.orthographicSize = Mathf.Clamp(camEnemyAI.orthographicSize, zoomMin, zoomMax);
		camTileMapAI.orthographicSize = Mathf.Clamp(camTileMapAI.orthographicSize, zoomMin, zoomMax);
		camDeadAI.orthographicSize = Mathf.Clamp(camDeadAI.orthographicSize, zoomMin, zoomMax);
		
		audioListenerGameObject.transform.localPosition = new Vector3(0f, 0f, -cam.orthographicSize + zoomMin);
	}
}
