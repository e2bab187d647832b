using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// A row of the notification panel. It shows the notification's icon in the chosen notification
/// colour, counts the seconds it has been listed and takes itself off the list once counterLife
/// seconds have passed.
/// </summary>
public class NotificationCounter : MonoBehaviour {

	GameObject Manager;

	[Space(10)]
	public List<Sprite> iconSprites;
	public float counterLife = 60f;
	float counter;

	public void startCounter() {
		// The row may be set up before its own Start has run.
		if (Manager == null) {
			Manager = GameObject.Find("Manager");
		}
		counter = 0;
		StartCoroutine(countDown());
	}

	public void setImage(int iconIndex) {
		if (Manager == null) {
			Manager = GameObject.Find("Manager");
		}
		transform.GetChild(0).GetComponent<Image>().sprite = iconSprites[iconIndex];
		transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[Manager.GetComponent<ManagerMenu>().notificationColorIndex];
	}

	IEnumerator countDown() {
		// Counted in game seconds, so a paused game keeps its notifications listed.
		while (counter < counterLife) {
			yield return new WaitForSeconds(1f);
			counter += 1f;
		}
		Manager.GetComponent<MouseUI>().clearNotificationPanel(gameObject);
	}
}
