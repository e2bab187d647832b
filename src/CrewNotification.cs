/*
 * Shows a timed notification, made of an icon and a text box, for a crew member. setType resets
 * it, fills in the sprite, colour and text, and fades it in. A polling coroutine then removes it
 * once its lifetime passes. destroyNotification fades it out, then clears the crew's
 * AI.notificationIcon and hands the object to ManagerParticles.stopParticleRemotely.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CrewNotification : MonoBehaviour {

	GameObject Manager;

	public Color text;
	public Color textBackground;
	
	[Space(10)]
	public List<Sprite> iconSprites;
	Color iconColor;
	
	GameObject crew;
	float lerpTime = 0.15f;
	float aliveTime;
    /// <summary>
    /// Overwritten in Start with ManagerParticles.returnNotificationLife().
    /// </summary>
    float aliveTimeStep = 3f;
    bool delete;
    
    void Start() {
        Manager = GameObject.Find("Manager");
        // The lifetime comes from ManagerParticles, so one value applies to all notifications.
        aliveTimeStep = Manager.GetComponent<ManagerParticles>().returnNotificationLife();
    }
    
    /// <summary>
    /// Manager is looked up again if missing, because setType can run before Start.
    /// </summary>
    public void setType(string notificationText, GameObject crewReference, int iconIndex) {
    	transform.GetChild(0).GetComponent<Image>().color = Color.clear;
    	transform.GetChild(1).GetComponent<Image>().color = Color.clear;
    	transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().color = Color.clear;
        delete = false;
    	
    	if (Manager == null) {
    		Manager = GameObject.Find("Manager");
    	}
    
	    crew = crewReference;
	    transform.GetChild(0).GetComponent<Image>().sprite = iconSprites[iconIndex];
        
        // The icon colour is whichever notificationColors entry ManagerMenu's
        // notificationColorIndex selects.
        iconColor = Manager.GetComponent<ManagerMenu>().notificationColors[Manager.GetComponent<ManagerMenu>().notificationColorIndex];
        
        transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Text>().text = notificationText;
		
		Manager.GetComponent<ManagerParticles>().lerpObjectWithImageColor(transform.GetChild(0).gameObject, Color.clear, iconColor, lerpTime, 0);
		Manager.GetComponent<ManagerParticles>().lerpObjectWithImageColor(transform.GetChild(1).gameObject, Color.clear, textBackground, lerpTime, 0);
        Manager.GetComponent<ManagerParticles>().lerpTextColor(transform.GetChild(1).transform.GetChild(0).gameObject, Color.clear, text, lerpTime, 0);
        
        aliveTime = Time.time;
        StartCoroutine(timeTracker());
    }

    /// <summary>
    /// Checks happen at random 0.6–1.3 s intervals, so removal is late by up to 1.3 s. With a
    /// lifetime of 3 s started at t=10, the notification goes at the first check after 13,
    /// somewhere up to about 14.3. Setting delete ends the loop.
    /// </summary>
    IEnumerator timeTracker() {
        while (gameObject.activeSelf && !delete) {
            if (Time.time > (aliveTime + aliveTimeStep)) {
                destroyNotification();
            }
            yield return new WaitForSeconds(Random.Range(0.6f, 1.3f));
        }
    }
    
    public void destroyNotification() {
        delete = true;
        
        Manager.GetComponent<ManagerParticles>().lerpObjectWithImageColor(transform.GetChild(0).gameObject, transform.GetChild(0).gameObject.GetComponent<Image>().color, Color.clear, lerpTime, 0);
        Manager.GetComponent<ManagerParticles>().lerpObjectWithImageColor(transform.GetChild(1).gameObject, textBackground, Color.clear, lerpTime, 0);
        Manager.GetComponent<ManagerParticles>().lerpTextColor(transform.GetChild(1).transform.GetChild(0).gameObject, text, Color.clear, lerpTime, 0);
        
        // Waits for the fade-out to finish before releasing the object.
        StartCoroutine(resetCrewReference(lerpTime));
    }
    
    IEnumerator resetCrewReference(float delay) {
        yield return new WaitForSeconds(delay);
        // The crew member may have been destroyed meanwhile, so the reference is checked first.
        if (crew != null)
            crew.GetComponent<AI>().notificationIcon = null;
		Manager.GetComponent<ManagerParticles>().stopParticleRemotely(gameObject, 0.1f);
    }
    
    Color adjustColorTransparency(Color color, float trans) {
	    return new Color(color.r, color.g, color.b, trans);
    }
    
    Color adjustColorBrightness(Color color, float brightness) {
		// Scales RGB and forces alpha to 1; for example grey (0.5) at 0.6 gives 0.3.
		return new Color(color.r * brightness, color.g * brightness, color.b * brightness, 1);
    }
}
