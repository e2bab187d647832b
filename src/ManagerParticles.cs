/*
 * Spawns pooled particle and text objects, schedules their despawn, and animates positions and
 * colours with coroutines. Each public method is a thin wrapper that starts a private coroutine.
 * Some coroutines wait in scaled game time (WaitForSeconds, deltaTime, fixedTime). The "RealTime"
 * ones use Time.realtimeSinceStartup, so they keep running when Time.timeScale is zero. Objects
 * come from PoolingSystem.Instance.InstantiateAPS and go back through DestroyAPS after being
 * parked under MiscParticles. Start must run first, because it looks up every scene object the
 * other methods use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManagerParticles : MonoBehaviour {
    /// <summary>
    /// Parent transforms found by name in Start; the matching clear method walks each one's
    /// children.
    /// </summary>
    GameObject MiscParticles;
    GameObject AsteroidParticles;
    GameObject ProjectileParticles;
    GameObject PlanetParticles;
    GameObject StarParticles;
    GameObject worldspaceSpace;
    GameObject backgroundCamera;
    GameObject stars1;
    GameObject stars2;
    GameObject stars3;
    /// <summary>
    /// Loop guard for lerpBackgroundCamColor: its loop keeps going only while this is true.
    /// </summary>
    bool cameraWarpEffectInProgress;
    GameObject warningPanel;
    /// <summary>
    /// Written by getCenterVectorOfStructure on every call, and read only there.
    /// </summary>
    int partsCount;
    /// <summary>
    /// Text and icon index chosen by createCrewNotification, then sent to both the crew member and
    /// the MouseUI panel.
    /// </summary>
    string notificationText;
    int notificationIconIndex;
    /// <summary>
    /// Lifetime in seconds given to each crew notification icon, and exposed by
    /// returnNotificationLife.
    /// </summary>
    float notificationLife = 8.0f;
    /// <summary>
    /// Reused buffer of eligible crew; cleared at the start of every createCrewNotification call.
    /// </summary>
    List<GameObject> tempCrew = new List<GameObject>();

    /// <summary>
    /// GameObject.Find only returns active objects, so the three star objects must be active when
    /// this runs. They are found first and only then switched off by clearStars. Later toggles go
    /// through these stored references, because Find could no longer see them once inactive.
    /// </summary>
    void Start () {
        MiscParticles = GameObject.Find("MiscParticles");
        AsteroidParticles = GameObject.Find("AsteroidParticles");
        ProjectileParticles = GameObject.Find("ProjectileParticles");
        PlanetParticles = GameObject.Find("PlanetParticles");
        StarParticles = GameObject.Find("StarParticles");
        worldspaceSpace = GameObject.Find("UI canvas worldspace Selections Space");
        backgroundCamera = GameObject.Find("CameraBackground");
        stars1 = GameObject.Find("BackgroundStars");
        stars2 = GameObject.Find("BackgroundStarsRed");
        stars3 = GameObject.Find("BackgroundStarsBlue");
        warningPanel = GameObject.Find("Warning panel");

        clearStars();
    }
	/// <summary>
	/// All three public starters raise target.y by 10 before spawning, so callers pass a position
	/// in the plane and the effect appears 10 units above it. This one uses zero rotation and
	/// colours no children.
	/// </summary>
	public void startParticleRemotely(string particleName, Vector3 target, float delay, Color particleColor, float timeBeforeDespawn, GameObject parent) {
        StartCoroutine(startParticle(particleName, new Vector3(target.x, target.y + 10,target.z), delay, particleColor, timeBeforeDespawn, Quaternion.Euler(0,0,0), 0, parent));
    }

    public void startParticleRemotelyAngle(string particleName, Vector3 target, float delay, Color particleColor, float timeBeforeDespawn, Quaternion angle, GameObject parent) {
        StartCoroutine(startParticle(particleName, new Vector3(target.x, target.y + 10, target.z), delay, particleColor, timeBeforeDespawn, angle, 0, parent));
    }

    /// <summary>
    /// numberOfChildren is how many of the spawned object's first children also get particleColor.
    /// Each of those children must have a ParticleSystem.
    /// </summary>
    public void startParticleRemotelyWithChild(string particleName, Vector3 target, float delay, Color particleColor, float timeBeforeDespawn, int numberOfChildren, GameObject parent) {
        StartCoroutine(startParticle(particleName, new Vector3(target.x, target.y + 10, target.z), delay, particleColor, timeBeforeDespawn, Quaternion.Euler(0, 0, 0), numberOfChildren, parent));
    }
    
    /// <summary>
    /// Waits delay seconds of scaled time, then takes an instance from the pool at target with the
    /// given rotation and parent.
    /// </summary>
    IEnumerator startParticle(string particleName, Vector3 target, float delay, Color particleColor, float timeBeforeDespawn, Quaternion angle, int children, GameObject parent) {

        yield return new WaitForSeconds(delay);

        PoolingSystem pS = PoolingSystem.Instance;
        GameObject particle = pS.InstantiateAPS(particleName, target, angle, parent);

        // Color.clear works as "keep the prefab colour": the root ParticleSystem is tinted only
        // for any other colour, and only if it has one.
        if (particleColor != Color.clear && particle.GetComponent<ParticleSystem>() != null) {
            particle.GetComponent<ParticleSystem>().startColor = particleColor;
        }

        // The child loop has no Color.clear check, so it always writes particleColor to children 0
        // to children-1.
        if (children > 0) {

            for (int i = 0; i < children; i++) {
                particle.transform.GetChild(i).GetComponent<ParticleSystem>().startColor = particleColor;
            }
        }

        // A timeBeforeDespawn of zero or less leaves the object alive. The caller must then end it
        // with stopParticleRemotely or stopParticleRemotelyRealTime.
        if (timeBeforeDespawn > 0) {
            StartCoroutine(stopParticle(particle, timeBeforeDespawn));
        }
    }

    public void stopParticleRemotely(GameObject particle, float delay) {
        StartCoroutine(stopParticle(particle, delay));
    }

    /// <summary>
    /// Waits in scaled time, so a despawn scheduled during a pause (timeScale 0) stays pending
    /// until time runs again.
    /// </summary>
    IEnumerator stopParticle(GameObject particle, float delay) {

        yield return new WaitForSeconds(delay);

        // Before DestroyAPS the object is moved far out of view and reparented under
        // MiscParticles, so it no longer sits under the parent it was given when spawned.
        particle.transform.position = new Vector3(-1000, -1000, -1000);
        particle.transform.SetParent(MiscParticles.transform);
        particle.DestroyAPS();

    }

    public void stopParticleRemotelyRealTime(GameObject particle, float delay) {
        StartCoroutine(stopParticleRealTime(particle, delay));
    }

    /// <summary>
    /// Same despawn as stopParticle, but it counts Time.realtimeSinceStartup every frame, so it
    /// finishes even while timeScale is zero. The notification printers use it for that reason.
    /// </summary>
    IEnumerator stopParticleRealTime(GameObject particle, float delay) {

        float start = Time.realtimeSinceStartup;
        float end = start + delay;
        while (Time.realtimeSinceStartup < end) {
            yield return null;
        }

        particle.transform.position = new Vector3(-1000, -1000, -1000);
        particle.transform.SetParent(MiscParticles.transform);
        particle.DestroyAPS();
    }

    public void moveParticleRemotely(GameObject objectToMove, Vector3 source, Vector3 target, float overTime) {
        StartCoroutine(moveObject(objectToMove, source, target, overTime));
    }

    /// <summary>
    /// Progress is (fixedTime - startTime) / overTime. For example, with overTime 2 and 0.5 s
    /// elapsed, the object sits 25% of the way from source to target. After the loop the position
    /// snaps exactly to target; an overTime of 0 skips the loop and snaps at once.
    /// </summary>
    IEnumerator moveObject(GameObject objectToMove, Vector3 source, Vector3 target, float overTime) {

        float startTime = Time.fixedTime;

        while (Time.fixedTime < startTime + overTime)
        {
            objectToMove.transform.position = Vector3.Lerp(source, target, (Time.fixedTime - startTime) / overTime);
            yield return null;
        }

        objectToMove.transform.position = target;
    }

    public void moveShieldRemotely(GameObject objectToMove, Vector3 source, Vector3 target, float overTime) {
        StartCoroutine(moveShield(objectToMove, source, target, overTime));
    }

    /// <summary>
    /// Same interpolation as moveObject, but the ShieldEffect's shieldAnchor is updated every frame
    /// to the new position, so the two stay matched. The object must have a ShieldEffect.
    /// </summary>
    IEnumerator moveShield(GameObject objectToMove, Vector3 source, Vector3 target, float overTime) {

        float startTime = Time.fixedTime;

        while (Time.fixedTime < startTime + overTime) {
            objectToMove.transform.position = Vector3.Lerp(source, target, (Time.fixedTime - startTime) / overTime);
            objectToMove.GetComponent<ShieldEffect>().shieldAnchor = objectToMove.transform.position;
            yield return null;
        }

        objectToMove.transform.position = target;
        objectToMove.GetComponent<ShieldEffect>().shieldAnchor = target;
    }

    /// <summary>
    /// Sets the start colour at once, so the Image shows it during the delay even before the
    /// coroutine's first step.
    /// </summary>
    public void lerpObjectWithImageColor(GameObject objectWithImage, Color startColor, Color endColor, float overTime, float delay) {
        objectWithImage.GetComponent<Image>().color = startColor;
        StartCoroutine(lerpObjectWithImageColorCoroutine(objectWithImage, delay, startColor, endColor, overTime));
    }

    IEnumerator lerpObjectWithImageColorCoroutine(GameObject objectWithImage, float delay, Color startColor, Color endColor, float overTime) {

        objectWithImage.GetComponent<Image>().color = startColor;

        yield return new WaitForSeconds(delay);

        // ElapsedTime grows before each Lerp, so the first frame already shows some progress.
        // Color.Lerp clamps t at 1 if the last step overshoots. The final assignment then pins
        // endColor.
        float ElapsedTime = 0.0f;

        while (ElapsedTime < overTime) {
            ElapsedTime += Time.deltaTime;
            
            objectWithImage.GetComponent<Image>().color = Color.Lerp(startColor, endColor, (ElapsedTime / overTime));
            yield return null;
        }

        objectWithImage.GetComponent<Image>().color = endColor;
    }

    /// <summary>
    /// Same fade as lerpObjectWithImageColor, but for a SpriteRenderer instead of a UI Image.
    /// </summary>
    public void lerpObjectWithSpriteColor(GameObject objectWithSprite, Color startColor, Color endColor, float overTime, float delay) {
        objectWithSprite.GetComponent<SpriteRenderer>().color = startColor;
        StartCoroutine(lerpObjectWithSpriteColorCoroutine(objectWithSprite, delay, startColor, endColor, overTime));
    }

    IEnumerator lerpObjectWithSpriteColorCoroutine(GameObject objectWithSprite, float delay, Color startColor, Color endColor, float overTime) {

        objectWithSprite.GetComponent<SpriteRenderer>().color = startColor;

        yield return new WaitForSeconds(delay);

        float ElapsedTime = 0.0f;

        while (ElapsedTime < overTime) {
            ElapsedTime += Time.deltaTime;

            objectWithSprite.GetComponent<SpriteRenderer>().color = Color.Lerp(startColor, endColor, (ElapsedTime / overTime));
            yield return null;
        }

        objectWithSprite.GetComponent<SpriteRenderer>().color = endColor;
    }

    public void lerpTextColorRealTime(GameObject objectWithText, Color startColor, Color endColor, float overTime, float delay) {
        StartCoroutine(lerpTextColorCoroutineRealTime(objectWithText, delay, startColor, endColor, overTime));
    }

    /// <summary>
    /// The delay and the fade both run on real time. t equals elapsed / overTime, written as
    /// (overTime - remaining) / overTime. For example, with overTime 0.7 and 0.35 s left, t is 0.5.
    /// </summary>
    IEnumerator lerpTextColorCoroutineRealTime(GameObject objectWithText, float delay, Color startColor, Color endColor, float overTime) {

        objectWithText.GetComponent<Text>().color = startColor;

        yield return StartCoroutine(WaitForRealSeconds(delay));

        float end = Time.realtimeSinceStartup + overTime;

        while (Time.realtimeSinceStartup < end) {

            objectWithText.GetComponent<Text>().color = Color.Lerp(startColor, endColor, ((overTime - (end - Time.realtimeSinceStartup)) / overTime));
            yield return null;
        }

        objectWithText.GetComponent<Text>().color = endColor;
        
    }

    public void lerpTextColor(GameObject objectWithText, Color startColor, Color endColor, float overTime, float delay) {
        StartCoroutine(lerpTextColorCoroutine(objectWithText, delay, startColor, endColor, overTime));
    }

    /// <summary>
    /// Scaled-time version of the text fade: it pauses with timeScale and ends by setting endColor
    /// exactly.
    /// </summary>
    IEnumerator lerpTextColorCoroutine(GameObject objectWithText, float delay, Color startColor, Color endColor, float overTime) {

        objectWithText.GetComponent<Text>().color = startColor;

        yield return new WaitForSeconds(delay);

        float ElapsedTime = 0.0f;

        while (ElapsedTime < overTime) {
            ElapsedTime += Time.deltaTime;

            objectWithText.GetComponent<Text>().color = Color.Lerp(startColor, endColor, (ElapsedTime / overTime));
            yield return null;
        }

        objectWithText.GetComponent<Text>().color = endColor;
    }

    public void moveRectRemotelyRealTime(GameObject rectToMove, Vector3 source, Vector3 target, float overTime) {
        StartCoroutine(moveRectRemotelyRealTimeCR(rectToMove, source, target, overTime));
    }

    /// <summary>
    /// Moves the RectTransform's world position on real time, using the same remaining-time
    /// fraction as the real-time text fade, then snaps to target.
    /// </summary>
    IEnumerator moveRectRemotelyRealTimeCR(GameObject rectToMove, Vector3 source, Vector3 target, float overTime) {

        float start = Time.realtimeSinceStartup;
        float end = start + overTime;

        while (Time.realtimeSinceStartup < end) {

            rectToMove.GetComponent<RectTransform>().position = Vector3.Lerp(source, target, ((overTime - (end - Time.realtimeSinceStartup)) / overTime));

            yield return null;
        }

        rectToMove.GetComponent<RectTransform>().position = target;

    }

    public void moveRectRemotely(GameObject rectToMove, Vector3 source, Vector3 target, float overTime) {
        StartCoroutine(moveRect(rectToMove, source, target, overTime));
    }

    /// <summary>
    /// Scaled-time version, driven by Time.fixedTime like moveObject.
    /// </summary>
    IEnumerator moveRect(GameObject rectToMove, Vector3 source, Vector3 target, float overTime) {

        float startTime = Time.fixedTime;

        while (Time.fixedTime < startTime + overTime) {
            rectToMove.GetComponent<RectTransform>().position = Vector3.Lerp(source, target, (Time.fixedTime - startTime) / overTime);
            yield return null;
        }

        rectToMove.GetComponent<RectTransform>().position = target;
    }

    /// <summary>
    /// Multiplies only RGB by variable. The three-argument Color constructor sets alpha to 1, so
    /// any incoming transparency is dropped. Example: (0.4, 0.2, 0.1) with 0.5 gives (0.2, 0.1,
    /// 0.05, 1). Results above 1 are not clamped here.
    /// </summary>
    public Color adjustColorBrightness(Color incomming, float variable) {
        return new Color(incomming.r * variable, incomming.g * variable, incomming.b * variable);
    }

    /// <summary>
    /// Sets the guard to false before starting a new colour lerp on the background camera.
    /// </summary>
    public void lerpBackgroundCameraBackgroundColor(Color startColor, Color endColor, float overTime) {
        cameraWarpEffectInProgress = false;
        StartCoroutine(lerpBackgroundCamColor(startColor, endColor, overTime));
    }

    /// <summary>
    /// Raises the guard and sets startColor right away. There is no final endColor assignment, so
    /// the result is the colour from the last frame. Color.Lerp clamps t, so the colour reaches
    /// endColor once ElapsedTime passes overTime. If the guard is cleared before then, the colour
    /// stops wherever it is.
    /// </summary>
    IEnumerator lerpBackgroundCamColor(Color startColor, Color endColor, float overTime) {
        cameraWarpEffectInProgress = true;
        float ElapsedTime = 0.0f;
        backgroundCamera.GetComponent<Camera>().backgroundColor = startColor;
        while (ElapsedTime < overTime && cameraWarpEffectInProgress) {
            ElapsedTime += Time.deltaTime;
            backgroundCamera.GetComponent<Camera>().backgroundColor = Color.Lerp(startColor, endColor, (ElapsedTime / overTime));
            yield return null;
        }
    }

    /// <summary>
    /// Returns every child of the matching parent to the pool with DestroyAPS.
    /// </summary>
    public void clearMiscParticles() {

        foreach (Transform child in MiscParticles.transform) {
            child.gameObject.DestroyAPS();
        }
    }

    public void clearAsteroidParticles() {
        foreach (Transform child in AsteroidParticles.transform) {
            child.gameObject.DestroyAPS();
        }
    }

    public void clearPlanetParticles() {
        foreach (Transform child in PlanetParticles.transform) {
            child.gameObject.DestroyAPS();
        }
    }

    /// <summary>
    /// Stars are not returned to the pool directly. Each child must have a StarParent, and its
    /// destroyStar does the teardown.
    /// </summary>
    public void clearStarParticles() {
        foreach (Transform child in StarParticles.transform) {
            child.GetComponent<StarParent>().destroyStar();
        }
    }

    public void clearProjectileParticles() {
        foreach (Transform child in ProjectileParticles.transform) {
            child.gameObject.DestroyAPS();
        }
    }

    /// <summary>
    /// Returns a point at height 10 for the tile structure at grid cell (x, y) of the ship. The
    /// offset from the cell corner depends on how many parts the structure has, and the ship's z is
    /// shifted by -1. Example: the ship is at (10, 0, 5), the cell is (3, 4) and it has 4 parts, so
    /// the result is (14, 10, 8).
    /// </summary>
    public Vector3 getCenterVectorOfStructure(int x, int y, GameObject ship) {

        partsCount = ship.GetComponent<Tiles>().tiles[x,y].structureParts.Count;

        // One part, zero parts, and also 9 parts all return the single-cell centre from here.
        if (partsCount == 1 || partsCount == 9 || partsCount == 0) {
            return new Vector3(x + 0.5f + ship.transform.position.x, 10, y + 0.5f + (ship.transform.position.z - 1));
        }
        // A two-part "MiniEngine" is centred like a single cell, whatever its parts' values.
        if (partsCount == 2 && ship.GetComponent<Tiles>().tiles[x, y].structureType == "MiniEngine") {
            return new Vector3(x + 0.5f + ship.transform.position.x, 10, y + 0.5f + (ship.transform.position.z - 1));
        }
        if (partsCount == 2) {
            // For other two-part structures, the z component of the first part (0 to 3) picks
            // which neighbouring half-cell the centre moves toward.
            if (ship.GetComponent<Tiles>().tiles[x, y].structureParts[0].z == 0) {
                return new Vector3(x + 0.5f + ship.transform.position.x, 10, y + 1f + (ship.transform.position.z - 1));
            }
        }
        if (partsCount == 2) {
            if (ship.GetComponent<Tiles>().tiles[x, y].structureParts[0].z == 2) {
                return new Vector3(x + 0.5f + ship.transform.position.x, 10, y + (ship.transform.position.z - 1));
            }
        }
        if (partsCount == 2) {
            if (ship.GetComponent<Tiles>().tiles[x, y].structureParts[0].z == 1) {
                return new Vector3(x + 1f + ship.transform.position.x, 10, y + 0.5f + (ship.transform.position.z - 1));
            }
        }
        if (partsCount == 2) {
            if (ship.GetComponent<Tiles>().tiles[x, y].structureParts[0].z == 3) {
                return new Vector3(x + 0.0f + ship.transform.position.x, 10, y + 0.5f + (ship.transform.position.z - 1));
            }
        }
        if (partsCount == 4) {
            return new Vector3(x + 1f + ship.transform.position.x, 10, y + 1f + (ship.transform.position.z - 1));
        }
        if (partsCount == 6) {
            return new Vector3(x + 1f + ship.transform.position.x, 10, y + 0.5f + (ship.transform.position.z - 1));
        }
        if (partsCount == 9) {
            return new Vector3(x + 1.5f + ship.transform.position.x, 10, y + 1.5f + (ship.transform.position.z - 1));
        }
        if (partsCount == 12) {
            return new Vector3(x + 0.5f + ship.transform.position.x, 10, y + 1f + (ship.transform.position.z - 1));
        }
        if (partsCount == 24) {
            return new Vector3(x + 1f + ship.transform.position.x, 10, y + 1f + (ship.transform.position.z - 1));
        }

        // Any other part count, or a two-part z outside 0 to 3, gets this message printed and
        // returns Vector3.zero. A caller cannot tell this from a real point at the origin.
        print("ERROR FINDING CENTER OF STRUCTURE");

        return Vector3.zero;
    }

    public void printPowerNotification(float delay, string notice, Vector3 textLocation, Color textColor) {
        textLocation = new Vector3(textLocation.x, textLocation.y, textLocation.z);
        StartCoroutine(printPowerNotificationCoroutine(delay, notice, textLocation, textColor));

    }

    /// <summary>
    /// Waits in real time, then spawns pooled "NotificationText" under the worldspace canvas at a
    /// fixed height, using the canvas rotation. The text is set to size 40.
    /// </summary>
    IEnumerator printPowerNotificationCoroutine(float delay, string notice, Vector3 textLocation, Color textColor) {

        yield return StartCoroutine(WaitForRealSeconds(delay));

        textLocation = new Vector3(textLocation.x, 283, textLocation.z);

        PoolingSystem pS = PoolingSystem.Instance;
        GameObject notification = pS.InstantiateAPS("NotificationText", textLocation, worldspaceSpace.transform.rotation, worldspaceSpace);
        notification.GetComponent<Text>().fontSize = 40;
        notification.GetComponent<Text>().text = notice;
        notification.GetComponent<Text>().color = textColor;

        // The fade starts 0.5 s after spawn and lasts 0.7 s, so it ends at 1.2 s. The real-time
        // despawn starts counting now and fires at 2 s. The text is therefore fully clear before
        // it returns to the pool.
        lerpTextColorRealTime(notification, textColor, Color.clear, 0.7f, 0.5f);

        stopParticleRemotelyRealTime(notification, 2f);

    }

    /// <summary>
    /// Shifts the location by +0.8 in z before the delayed spawn. The coroutine then replaces y
    /// with the fixed canvas height.
    /// </summary>
    public void printNotification(float delay, string notice, Vector3 textLocation, Color textColor) {
        textLocation = new Vector3(textLocation.x, textLocation.y, textLocation.z + 0.8f);
        StartCoroutine(printNotificationCoroutine(delay, notice, textLocation, textColor));

    }

    /// <summary>
    /// Unlike the power version, the delay here is in scaled time. The fade, the movement and the
    /// despawn all run on real time.
    /// </summary>
    IEnumerator printNotificationCoroutine(float delay, string notice, Vector3 textLocation, Color textColor) {

        yield return new WaitForSeconds(delay);

        textLocation = new Vector3(textLocation.x, 283, textLocation.z);

        PoolingSystem pS = PoolingSystem.Instance;
            GameObject notification = pS.InstantiateAPS("NotificationText", textLocation, worldspaceSpace.transform.rotation, worldspaceSpace);
            notification.GetComponent<Text>().fontSize = 28;
            notification.GetComponent<Text>().text = notice;
            notification.GetComponent<Text>().color = textColor;

            lerpTextColorRealTime(notification, textColor, Color.clear, 0.7f, 0.5f);
            // The text drifts 2 units in +z over 1.2 s, ending together with the fade and before
            // the 2 s despawn.
            moveRectRemotelyRealTime(notification, textLocation, new Vector3(textLocation.x, textLocation.y, textLocation.z + 2), 1.2f);

            stopParticleRemotelyRealTime(notification, 2f);

    }

    /// <summary>
    /// Spawns pooled "WarningText" at the panel's origin, in white with the given sentence.
    /// </summary>
    public void printAlert1(string sentence) {
        print("Print warning");
        PoolingSystem pS = PoolingSystem.Instance;
        GameObject warning = pS.InstantiateAPS("WarningText", Vector3.zero , warningPanel.transform.rotation, warningPanel);
        warning.GetComponent<Text>().text = sentence;
        warning.GetComponent<Text>().color = Color.white;
        // Sibling index 0 puts the new warning first among the warning panel's children.
        warning.transform.SetSiblingIndex(0);

        // Scaled-time timeline: the text stays white for 3 s, fades over 6 s until 9 s, and is
        // despawned at 10 s.
        lerpTextColor(warning, warning.GetComponent<Text>().color, Color.clear, 6f , 3f );

        stopParticleRemotely(warning, 10f);
    }

    public void createRandomNotification() {
        // The integer overload of Random.Range excludes its upper bound. Each drawn value maps to
        // one type name through the chain below, and that name goes to createCrewNotification.
        int random = UnityEngine.Random.Range(0, 13);
        string notificationType = "test";

        if (random == 0) notificationType = "Cargo";
        else if (random == 1) notificationType = "Asteroid";
        else if (random == 2) notificationType = "Solar";
        else if (random == 3) notificationType = "Heat";
        else if (random == 4) notificationType = "ShipDetected";
        else if (random == 5) notificationType = "ShipIntercept";
        else if (random == 6) notificationType = "ShipTrade";
        else if (random == 7) notificationType = "ShipHostile";
        else if (random == 8) notificationType = "ShipScanning";
        else if (random == 9) notificationType = "ShipPoweringWeapons";
        else if (random == 10) notificationType = "ShipLeaving";
        else if (random == 11) notificationType = "ShipSurrender";
        else if (random == 12) notificationType = "ShipPassing";
        else if (random == 13) notificationType = "ShipPassive";
        else if (random == 14) notificationType = "ShipEscaping";
        else if (random == 15) notificationType = "BribeSuccess";
        else if (random == 16) notificationType = "BribeFail";
        else if (random == 17) notificationType = "ThreatenSuccess";
        else if (random == 18) notificationType = "ThreatenFail";

        createCrewNotification(notificationType);
    }

    /// <summary>
    /// Looks up the localised text for type in ManagerOptions.languageList and picks an icon index.
    /// It then shows both on one randomly chosen eligible crew member and in the MouseUI panel.
    /// Both components must be on this GameObject.
    /// </summary>
    public void createCrewNotification(string type) {

        if (type == "ShipDetected") {
            notificationText = GetComponent<ManagerOptions>().languageList[44];
            notificationIconIndex = 0;
        }
        else if (type == "ShipIntercept") {
            notificationText = GetComponent<ManagerOptions>().languageList[52];
            notificationIconIndex = 0;
        }
        else if (type == "ShipTrade") {
            notificationText = GetComponent<ManagerOptions>().languageList[53];
            notificationIconIndex = 0;
        }
        else if (type == "ShipHostile") {
            notificationText = GetComponent<ManagerOptions>().languageList[54];
            notificationIconIndex = 1;
        }
        else if (type == "ShipScanning") {
            notificationText = GetComponent<ManagerOptions>().languageList[55];
            notificationIconIndex = 1;
        }
        else if (type == "ShipPoweringWeapons") {
            notificationText = GetComponent<ManagerOptions>().languageList[56];
            notificationIconIndex = 1;
        }
        else if (type == "ShipLeaving") {
            notificationText = GetComponent<ManagerOptions>().languageList[57];
            notificationIconIndex = 0;
        }
        else if (type == "ShipSurrender") {
            notificationText = GetComponent<ManagerOptions>().languageList[40];
            notificationIconIndex = 1;
        }
        else if (type == "ShipPassing") {
            notificationText = GetComponent<ManagerOptions>().languageList[60];
            notificationIconIndex = 0;
        }
        else if (type == "ShipWarpingIn") {
            notificationText = GetComponent<ManagerOptions>().languageList[58];
            notificationIconIndex = 0;
        }
        else if (type == "ShipPassive") {
            notificationText = GetComponent<ManagerOptions>().languageList[65];
            notificationIconIndex = 0;
        }
        else if (type == "ShipTurning") {
            notificationText = GetComponent<ManagerOptions>().languageList[59];
            notificationIconIndex = 0;
        }
        else if (type == "ShipEscaping") {
            notificationText = GetComponent<ManagerOptions>().languageList[66];
            notificationIconIndex = 0;
        }
        else if (type == "ShipSelfDestructing") {
            notificationText = GetComponent<ManagerOptions>().languageList[67];
            notificationIconIndex = 0;
        }
        else if (type == "BribeSuccess") {
            notificationText = GetComponent<ManagerOptions>().languageList[68];
            notificationIconIndex = 0;
        }
        else if (type == "BribeFail") {
            notificationText = GetComponent<ManagerOptions>().languageList[69];
            notificationIconIndex = 0;
        }
        else if (type == "ThreatenSuccess") {
            notificationText = GetComponent<ManagerOptions>().languageList[70];
            notificationIconIndex = 0;
        }
        else if (type == "ThreatenFail") {
            notificationText = GetComponent<ManagerOptions>().languageList[71];
            notificationIconIndex = 0;
        }
        else if (type == "NewCrew") {
            notificationText = GetComponent<ManagerOptions>().languageList[101];
            notificationIconIndex = 0;
        }
        else if (type == "Asteroid") {
            notificationText = GetComponent<ManagerOptions>().languageList[45];
            notificationIconIndex = 0;
        }
        else if (type == "Star") {
            notificationText = GetComponent<ManagerOptions>().languageList[46];
            notificationIconIndex = 2;
        }
        else if (type == "Hostile") {
            notificationText = GetComponent<ManagerOptions>().languageList[47];
            notificationIconIndex = 1;
        }
        else if (type == "Heat") {
            notificationText = GetComponent<ManagerOptions>().languageList[48];
            notificationIconIndex = 2;
        }
        else if (type == "Cargo") {
            notificationText = GetComponent<ManagerOptions>().languageList[49];
            notificationIconIndex = 3;
        }
        else if (type == "CrewFood") {
            notificationText = GetComponent<ManagerOptions>().languageList[72];
            notificationIconIndex = 4;
        }
        else if (type == "CrewWater") {
            notificationText = GetComponent<ManagerOptions>().languageList[73];
            notificationIconIndex = 4;
        }
        else if (type == "CrewFoodAccess") {
            notificationText = GetComponent<ManagerOptions>().languageList[74];
            notificationIconIndex = 4;
        }
        else if (type == "CrewWaterAccess") {
            notificationText = GetComponent<ManagerOptions>().languageList[75];
            notificationIconIndex = 4;
        }
        else if (type == "CourseAsteroid") {
            notificationText = GetComponent<ManagerOptions>().languageList[76];
            notificationIconIndex = 0;
        }
        else if (type == "CourseShip") {
            notificationText = GetComponent<ManagerOptions>().languageList[77];
            notificationIconIndex = 0;
        }
        else if (type == "CourseShipPresent") {
            notificationText = GetComponent<ManagerOptions>().languageList[82];
            notificationIconIndex = 0;
        }
        else if (type == "CourseAsteroidPresent") {
            notificationText = GetComponent<ManagerOptions>().languageList[83];
            notificationIconIndex = 0;
        }
        else {
            print("Crew notification not configured correctly: " + type);
        }



        tempCrew.Clear();

        // A crew member is eligible only if it is alive, is not marked
        // recentlyCreatedNotification, and is not in the "Airlock" or "Sleeping" task. Each crew
        // object must have an AI component.
        foreach (GameObject tempCrew1 in GameObject.Find("TileMap").GetComponent<Crew>().crewList) {
            if (!tempCrew1.GetComponent<AI>().recentlyCreatedNotification && !tempCrew1.GetComponent<AI>().isDead && tempCrew1.GetComponent<AI>().aiTask != "Airlock" && tempCrew1.GetComponent<AI>().aiTask != "Sleeping") {
                tempCrew.Add(tempCrew1);
            }
        }

        // With no eligible crew, nothing is shown: neither the icon nor the MouseUI panel entry.
        if (tempCrew.Count == 0) {
            print("No suitable AI to print notification test");
        }
        else {

            // Random.Range(0, Count) always gives a valid index, because the upper bound is
            // excluded.
            tempCrew[UnityEngine.Random.Range(0, tempCrew.Count)].GetComponent<AI>().createNotificationIcon(notificationText, notificationIconIndex, notificationLife);
            GetComponent<MouseUI>().createNotificationPanelInfo(notificationText, notificationIconIndex);
        }
    }

    public float returnNotificationLife() {
        return notificationLife;
    }

    /// <summary>
    /// Returns the child index that would keep obj in alphabetical order among its siblings; it
    /// does not move obj. The loop starts at childCount - 2, so obj is assumed to be the last child
    /// and the siblings before it already sorted. Example: siblings "A", "C", "D" with obj "B" at
    /// index 3. "D" gives 2, "C" gives 1, and "A" stops the loop, so the result is 1. obj must have
    /// a parent.
    /// </summary>
    public int assignGameObjectAlphabeticallySortedChildIndex(GameObject obj) {
        
        int assign = obj.transform.GetSiblingIndex();

        for (int i = obj.transform.parent.childCount - 2; i >= 0; i--) {

            // string.CompareTo depends on the current culture. The scan stops at the first sibling
            // whose name does not sort after obj.
            if (obj.name.CompareTo(obj.transform.parent.transform.GetChild(i).name) < 0) {
                assign = i;
            }
            else {
                break;
            }
        }

        return assign;
    }

    /// <summary>
    /// Toggles the three background star objects through the references stored in Start.
    /// </summary>
    public void createStars() {
        stars1.SetActive(true);
        stars2.SetActive(true);
        stars3.SetActive(true);
    }

    public void clearStars() {
        stars1.SetActive(false);
        stars2.SetActive(false);
        stars3.SetActive(false);
    }



    /// <summary>
    /// Yields once per frame until the given real seconds pass. Callers wait on it with yield
    /// return StartCoroutine, so delays hold even when timeScale is zero.
    /// </summary>
    IEnumerator WaitForRealSeconds(float time) {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time) {
            yield return null;
        }
    }
}
