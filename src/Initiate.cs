/*
 * Sets up a centred screen element at startup. It caps the frame rate at 60 and loads the saved
 * accent colour into child 1. It clears the text in child 2 and starts the bar in child 3 nearly
 * empty. A coroutine re-centres it on the screen-space canvas every 0.1 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Initiate : MonoBehaviour {

    string path;

    public Color defaultAccent;

    GameObject manager;
    GameObject canvasScreenspace;

    Vector3 center;

    void Start() {
    	Application.targetFrameRate = 60;
    	
        manager = GameObject.Find("Manager");
        canvasScreenspace = GameObject.Find("UI canvas screenspace");

        centerSelf();
        StartCoroutine(positionSelf());
        
        path = Application.dataPath;
        // Application.dataPath points inside the app bundle on macOS and at the _Data folder on
        // Windows and Linux, so these steps reach the folder that holds the game. Other platforms
        // use dataPath unchanged.
        if (Application.platform == RuntimePlatform.OSXPlayer)
            path += "/../../";
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
            path += "/../";
        else if (Application.platform == RuntimePlatform.LinuxPlayer)
            path += "/../";
		path = path + "/SaveData/";
        
        //settings
		if (ES2.Exists(path + "GameSettings")) {
			// The saved accentColorIndex selects one of ManagerMenu's menuAccentColors; without a
			// GameSettings file, entry 0 is used.
			transform.GetChild(1).GetComponent<Image>().color = manager.GetComponent<ManagerMenu>().menuAccentColors[ES2.Load<int>(path + "GameSettings" + "?tag=accentColorIndex")];
	    } else {
			transform.GetChild(1).GetComponent<Image>().color = manager.GetComponent<ManagerMenu>().menuAccentColors[0];
		}
		
		transform.GetChild(2).GetComponent<Text>().text = string.Empty;
		// Darkens grey (0.5) to 0.3 for the bar background.
		transform.GetChild(3).GetComponent<Image>().color = adjustColorBrightness(Color.grey, 0.6f);
		transform.GetChild(3).GetChild(0).GetComponent<Image>().fillAmount = 0.01f;
    }

    /// <summary>
    /// Re-centres often so the element follows canvas size changes.
    /// </summary>
    IEnumerator positionSelf() {
        yield return new WaitForSeconds(0.1f);
        while (gameObject.activeSelf) {
            centerSelf();
            yield return new WaitForSeconds(0.1f);
        }
    }

    void centerSelf() {
        // The centre is half the canvas size times the scale factor, rounded, keeping the current
        // z; a 1920×1080 canvas at scale 1 gives (960, 540).
        center = new Vector3(Mathf.Round(canvasScreenspace.GetComponent<RectTransform>().rect.width * 0.5f * canvasScreenspace.GetComponent<CanvasScaler>().scaleFactor), Mathf.Round(canvasScreenspace.GetComponent<RectTransform>().rect.height * 0.5f * canvasScreenspace.GetComponent<CanvasScaler>().scaleFactor), gameObject.transform.position.z);
        if (transform.position != center)
            transform.position = center;
    }
    
    Color adjustColorBrightness(Color color, float brightness) {
		return new Color(color.r * brightness, color.g * brightness, color.b * brightness, 1);
    }
}
