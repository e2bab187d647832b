/*
 * Fills each single-child entry's label with that child's object name.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		foreach (Transform child in gameObject.transform) {
			if (child.childCount == 1)
			child.GetChild(0).GetComponent<Text>().text = child.GetChild(0).name;
		}
	}
}
