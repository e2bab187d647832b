// Stand-in for the Advanced Pooling System asset (PoolingSystem on "Advanced Pooling System", with the
// project's own setupPoolingMaster), and its GameObject.DestroyAPS() extension.
using UnityEngine;
using System.Collections.Generic;

public class PoolingSystem : MonoBehaviour {
	public static PoolingSystem Instance;

	// the pool items of the scene (an inspector list in Unity): prefab name -> builds a fresh copy
	public Dictionary<string, System.Func<GameObject>> prefabs = new Dictionary<string, System.Func<GameObject>>();

	Dictionary<GameObject, string> itemPrefab = new Dictionary<GameObject, string>();
	Dictionary<string, List<GameObject>> freeItems = new Dictionary<string, List<GameObject>>();

	void Awake() {
		Instance = this;
	}

	// mainMenu: the main menu does not use the tile map and asteroid tiles; the items here are built on
	// first use either way, so the pool is ready once it is the instance
	public void setupPoolingMaster(GameObject master, bool mainMenu) {
		Instance = this;
		master.GetComponent<ManagerLoad>().buildOptions();
	}

	public GameObject InstantiateAPS(string itemName, Vector3 pos, Quaternion rot, GameObject parent) {
		GameObject item = null;
		List<GameObject> free;
		if (freeItems.TryGetValue(itemName, out free)) {
			// items destroyed outright, or switched on again by their holder, are not free any more
			free.RemoveAll(go => go == null || go.activeSelf);
			if (free.Count > 0) {
				item = free[free.Count - 1];
				free.RemoveAt(free.Count - 1);
			}
		}
		if (item == null) {
			System.Func<GameObject> build;
			if (!prefabs.TryGetValue(itemName, out build)) {
				Debug.LogError("Advanced Pooling System: no pool item named " + itemName);
				return null;
			}
			item = build();
			item.name = itemName + "(Clone)";
			itemPrefab[item] = itemName;
		}
		if (parent != null) {
			item.transform.SetParent(parent.transform, false);
		}
		item.transform.position = pos;
		item.transform.rotation = rot;
		item.SetActive(true);
		return item;
	}

	public void returnItem(GameObject item) {
		string itemName;
		if (!itemPrefab.TryGetValue(item, out itemName)) {
			return;
		}
		List<GameObject> free;
		if (!freeItems.TryGetValue(itemName, out free)) {
			free = new List<GameObject>();
			freeItems[itemName] = free;
		}
		if (!free.Contains(item)) {
			free.Add(item);
		}
	}
}

public static class PoolingSystemExtensions {
	// deactivates the object and hands it back to the pool that made it
	public static void DestroyAPS(this GameObject item) {
		if (item == null) {
			return;
		}
		item.SetActive(false);
		if (PoolingSystem.Instance != null) {
			PoolingSystem.Instance.returnItem(item);
		}
	}
}
