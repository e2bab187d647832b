/*
 * Plays menu sounds, one-shot effects, looping effects, music and an alarm through AudioSource
 * objects that it takes from PoolingSystem under the pool name "AudioSource" and hands back with
 * DestroyAPS. One-shot sounds go into oneShotSounds, and a coroutine resets them after their clip
 * length plus a margin. Looping sounds go into per-owner lists for the player ship, enemy ships,
 * asteroids, stars and crew, and stay there until a matching stop or remove method takes them out.
 * Each source keeps its volume percentage in an AudioValues component. pauseSounds uses that to
 * silence sources, and unpauseSounds uses it to rebuild their volume from volumeEffects after the
 * settings change. Start must run before any play method, because it looks up the scene objects
 * that sources are placed at and parented to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerAudio : MonoBehaviour
{
    //Variables
    private GameObject TileMap;
    /// <summary>
    /// Parent that removeJetpackSoundFromAudioList moves a crew jetpack source under when it takes
    /// that source off the crew list.
    /// </summary>
    private GameObject MiscParticles;
    /// <summary>
    /// updateMaster writes this to AudioListener.volume, so it scales everything heard, including
    /// music and menu sounds.
    /// </summary>
    public float volumeMaster;
    /// <summary>
    /// Multiplied by the per-call percentage in playMenuSound. For example, 0.5 with the click
    /// percentage 1.3 gives 0.65. AudioSource.volume is limited to 0 to 1, so any product above 1
    /// plays at full volume.
    /// </summary>
    public float volumeMenu;
    /// <summary>
    /// Base for every effect and looping source. The source volume is volumeEffects times the
    /// AudioValues percentage, both when the source starts and when unpauseSounds restores it.
    /// </summary>
    public float volumeEffects;
    /// <summary>
    /// Applied directly, with no percentage, to the theme and background track sources. updateMusic
    /// applies it again.
    /// </summary>
    public float volumeMusic;
    /// <summary>
    /// setAudioSourceSettings copies this onto panStereo. This field and the next three are source
    /// settings, not loudness values, despite the volume prefix.
    /// </summary>
    public float volumeStereo;
    public float volumeSpatial;
    public float volumeDoppler;
    public float volumeMaxDistance;
    /// <summary>
    /// Half-width of the random pitch spread for one-shot effects. With 0.1, each effect plays at a
    /// pitch between 0.9 and 1.1, while menu sounds stay at pitch 1.
    /// </summary>
    public float volumePitch;

    /// <summary>
    /// Index into soundsMusicBackground of the last started background track. It starts at -1, so
    /// the first draw in backgroundMusicManager is never rejected as a repeat.
    /// </summary>
    private int currentlyPlayingBackgroundTrackIndex = -1;

    /// <summary>
    /// Clip lists are addressed by position, and the callers below use fixed indices, so reordering
    /// a list in the inspector changes which clip each method plays.
    /// </summary>
    public List<AudioClip> soundsMenu;
    /// <summary>
    /// Effects are indexed up to 109, the clip used for jetpacks, so this list needs at least 110
    /// entries for every method to find its clip.
    /// </summary>
    public List<AudioClip> soundsEffects;
    /// <summary>
    /// Only element 0 is used, by playSoundTheme.
    /// </summary>
    public List<AudioClip> soundsMusicTheme;
    /// <summary>
    /// backgroundMusicManager picks from this list at random and needs at least two tracks for its
    /// no-repeat loop to find a different index.
    /// </summary>
    public List<AudioClip> soundsMusicBackground;
    /// <summary>
    /// Looping sources on the player ship, which is the object named TileMap: tile loops, the
    /// mining laser and the alarm. The pause and unpause loops skip null entries in this and the
    /// following lists.
    /// </summary>
    public List<GameObject> loopingAudioSourcesPlayer = new List<GameObject>();
    /// <summary>
    /// Looping tile and mining laser sources on ships that are not named TileMap.
    /// </summary>
    public List<GameObject> loopingAudioSourcesEnemy = new List<GameObject>();
    /// <summary>
    /// Holds the asteroid objects themselves, not their sources. Each asteroid's Asteroid component
    /// keeps its source in miningAudioObject.
    /// </summary>
    public List<GameObject> loopingAudioSourcesAsteroid = new List<GameObject>();
    public List<GameObject> loopingAudioSourcesStar = new List<GameObject>();
    public List<GameObject> loopingAudioSourcesCrew = new List<GameObject>();
    /// <summary>
    /// One-shot menu and effect sources that are still playing. resetAudioWithoutDelay removes each
    /// one when its timed reset fires.
    /// </summary>
    public List<GameObject> oneShotSounds = new List<GameObject>();

    /// <summary>
    /// Current music source, either the theme or a background track. Null tells
    /// backgroundMusicManager to start a new track on its next check.
    /// </summary>
    public GameObject currentlyPlayingBackgroundTrackGameObject;
    /// <summary>
    /// A single alarm source reused across alarm changes. stopAlarmLoop only stops it, so
    /// playAlarmLoop finds it set and replays it in place.
    /// </summary>
    public GameObject alarmLoop;

    /// <summary>
    /// Parent for one-shot effect sources.
    /// </summary>
    private GameObject audioEffectsParent;
    /// <summary>
    /// Menu and music sources are spawned at this object's position and parented to it, so they
    /// stay with the listener.
    /// </summary>
    private GameObject audioListenerGameObject;
    /// <summary>
    /// Height that every positioned source is moved to. Only the x and z of the given location are
    /// kept.
    /// </summary>
    private float audioHeight = 950f;

    /// <summary>
    /// Indices into soundsMenu for the four button sounds; they are set from outside this class.
    /// </summary>
    public int enterAudioIndex;
    public int clickAudioIndex;
    public int errorAudioIndex;
    public int successAudioIndex;

    /// <summary>
    /// Alarm currently chosen by updateAlarmLoop ("Black", "Red" or "Grey"), or null. Repeated
    /// calls for the same alert compare against it and return without restarting the sound.
    /// </summary>
    public string alarmType;

    /// <summary>
    /// Scratch field that playEffectAtTileLoop and playSoundMiningLaserLoop reuse to build a source
    /// position.
    /// </summary>
    private Vector3 tileLocation;

    /// <summary>
    /// The one mining laser source. While it is set, playSoundMiningLaserLoop does nothing, so only
    /// one laser loop plays at a time.
    /// </summary>
    public GameObject miningLaserSound;
    public GameObject sunSound;

    /// <summary>
    /// Real-time start of the current 4-second wait in backgroundMusicManager.
    /// </summary>
    private float startbackgroundMusicManager;

    //Setup when the game starts
    void Start()
    {
        // GameObject.Find matches by name in the loaded scene. If an object is missing, its field
        // stays null and the play methods that use it throw.
        audioEffectsParent = GameObject.Find("AudioEffects");
        audioListenerGameObject = GameObject.Find("AudioListenerGameObject");
        TileMap = GameObject.Find("TileMap");
        MiscParticles = GameObject.Find("MiscParticles");
        alarmType = null;
    }

    /// <summary>
    /// Plays a menu sound from the portfolio index and given volume percentage.
    /// The corresponding variable volumeMenu is multiplied by the percentage.
    /// </summary>
    private void playMenuSound(int i, float volumePercentage)
    {
        PoolingSystem poolingSystem = PoolingSystem.Instance;
        // Spawned at the listener object's position and parented to it, so the menu sound sits at
        // the listener whatever spatialBlend is set.
        GameObject newSound = poolingSystem.InstantiateAPS("AudioSource", audioListenerGameObject.transform.position, audioListenerGameObject.transform.rotation, audioListenerGameObject.gameObject);
        newSound.GetComponent<AudioSource>().volume = volumeMenu * volumePercentage;
        newSound.GetComponent<AudioSource>().clip = soundsMenu[i];
        newSound.GetComponent<AudioSource>().pitch = 1f;
        // Stored so unpauseSounds can rebuild the volume. unpauseSounds recomputes every
        // oneShotSounds entry as volumeEffects times this value.
        newSound.GetComponent<AudioValues>().volumePercentage = volumePercentage;
        oneShotSounds.Add(newSound);
        // Applies the shared stereo, spatial, doppler and max-distance values before playback.
        setAudioSourceSettings(newSound);
        newSound.GetComponent<AudioSource>().Play();
        // Reset half a second after the clip ends. For example, a 1.2 s clip is stopped, cleared
        // and returned to the pool after 1.7 s.
        resetAudioWithDelay(newSound, newSound.GetComponent<AudioSource>().clip.length + .5f, "reset menu sound");
    }

    /// <summary>
    /// Plays an effect sound from the portfolio index and given volume percentage and location.
    /// The corresponding variable volumeEffects is multiplied by the percentage.
    /// </summary>
    private void playEffectAtLocationOneShot(int i, Vector3 location, float volumePercentage)
    {
        PoolingSystem poolingSystem = PoolingSystem.Instance;
        // Only the height is overwritten, so callers may pass any y.
        location = new Vector3(location.x, audioHeight, location.z);
        GameObject newSound = poolingSystem.InstantiateAPS("AudioSource", location, this.transform.rotation, audioEffectsParent);
        newSound.GetComponent<AudioSource>().volume = volumeEffects * volumePercentage;
        newSound.GetComponent<AudioSource>().clip = soundsEffects[i];
        // Random.Range on floats includes both ends. With volumePitch 0 the pitch stays exactly 1.
        newSound.GetComponent<AudioSource>().pitch = 1f + UnityEngine.Random.Range(-volumePitch, volumePitch);
        newSound.GetComponent<AudioValues>().volumePercentage = volumePercentage;
        oneShotSounds.Add(newSound);
        setAudioSourceSettings(newSound);
        newSound.GetComponent<AudioSource>().Play();
        // Two seconds of margin after the clip. The reset then removes the source from
        // oneShotSounds and returns it to the pool.
        resetAudioWithDelay(newSound, newSound.GetComponent<AudioSource>().clip.length + 2f, "reset effect sound");
    }

    /// <summary>
    /// Plays an effect sound from the portfolio index and given volume percentage and location.
    /// The volume multiplied by the percentage.
    /// </summary>
    private void playEffectAtTileLoop(int i, GameObject ship, int x, int y, float volumePercentage)
    {
        PoolingSystem poolingSystem = PoolingSystem.Instance;

        // The tile centre comes from ManagerParticles. Its x and z are then offset by the ship's
        // audioParent position, and y is forced to audioHeight.
        tileLocation = this.GetComponent<ManagerParticles>().getCenterVectorOfStructure(x, y, ship);
        tileLocation = new Vector3(tileLocation.x + ship.GetComponent<Structures>().audioParent.transform.position.x, audioHeight, tileLocation.z + ship.GetComponent<Structures>().audioParent.transform.position.z);
        // The source is stored on the tile itself. playSoundFireLoop checks this field to decide
        // between starting a new loop and updating the volume of the existing one.
        ship.GetComponent<Tiles>().tiles[x, y].soundEffect = poolingSystem.InstantiateAPS("AudioSource", tileLocation, this.transform.rotation, ship.GetComponent<Structures>().audioParent);
        ship.GetComponent<Tiles>().tiles[x, y].soundEffect.GetComponent<AudioSource>().clip = soundsEffects[i];
        setAudioSourceSettings(ship.GetComponent<Tiles>().tiles[x, y].soundEffect);
        ship.GetComponent<Tiles>().tiles[x, y].soundEffect.GetComponent<AudioValues>().volumePercentage = volumePercentage;
        // The tile coordinates are recorded on the source so stopTileLoop can find enemy-ship
        // entries by x and y.
        ship.GetComponent<Tiles>().tiles[x, y].soundEffect.GetComponent<AudioValues>().x = x;
        ship.GetComponent<Tiles>().tiles[x, y].soundEffect.GetComponent<AudioValues>().y = y;
        ship.GetComponent<Tiles>().tiles[x, y].soundEffect.GetComponent<AudioSource>().volume = volumeEffects * volumePercentage;
        ship.GetComponent<Tiles>().tiles[x, y].soundEffect.GetComponent<AudioSource>().loop = true;
        ship.GetComponent<Tiles>().tiles[x, y].soundEffect.GetComponent<AudioSource>().Play();
        // Ownership is decided by object name. The object named TileMap is the player ship, and
        // any other ship's loop goes to the enemy list.
        if (ship.name == "TileMap")
        {
            loopingAudioSourcesPlayer.Add(ship.GetComponent<Tiles>().tiles[x, y].soundEffect);
        }
        else
        {
            loopingAudioSourcesEnemy.Add(ship.GetComponent<Tiles>().tiles[x, y].soundEffect);
        }
    }

    /// <summary>
    /// Plays an effect sound from the portfolio index and given volume percentage and location.
    /// The volume multiplied by the percentage.
    /// </summary>
    private void playEffectAtAsteroidLoop(int i, GameObject asteroid, float volumePercentage)
    {
        PoolingSystem poolingSystem = PoolingSystem.Instance;
        Vector3 location = new Vector3(asteroid.transform.position.x, audioHeight, asteroid.transform.position.z);
        // Parented to the asteroid, so the sound moves with it.
        asteroid.GetComponent<Asteroid>().miningAudioObject = poolingSystem.InstantiateAPS("AudioSource", location, this.transform.rotation, asteroid);
        asteroid.GetComponent<Asteroid>().miningAudioObject.GetComponent<AudioSource>().clip = soundsEffects[i];
        setAudioSourceSettings(asteroid.GetComponent<Asteroid>().miningAudioObject);
        asteroid.GetComponent<Asteroid>().miningAudioObject.GetComponent<AudioValues>().volumePercentage = volumePercentage;
        asteroid.GetComponent<Asteroid>().miningAudioObject.GetComponent<AudioSource>().volume = volumeEffects * volumePercentage;
        asteroid.GetComponent<Asteroid>().miningAudioObject.GetComponent<AudioSource>().loop = true;
        asteroid.GetComponent<Asteroid>().miningAudioObject.GetComponent<AudioSource>().Play();
        // The asteroid, not the source, is listed. pauseSounds then calls the asteroid's own
        // stopMiningSound.
        loopingAudioSourcesAsteroid.Add(asteroid);
    }

    /// <summary>
    /// Plays an effect sound from the portfolio index and given volume percentage and location.
    /// The volume multiplied by the percentage.
    /// </summary>
    private void playEffectAtStarLoop(int i, GameObject Star, float volumePercentage)
    {
        PoolingSystem poolingSystem = PoolingSystem.Instance;
        Vector3 location = new Vector3(Star.transform.position.x, audioHeight, Star.transform.position.z);
        // Parented to the star, and stored on its StarParent so stopStarSound can find it.
        Star.GetComponent<StarParent>().speaker = poolingSystem.InstantiateAPS("AudioSource", location, this.transform.rotation, Star);
        Star.GetComponent<StarParent>().speaker.GetComponent<AudioSource>().clip = soundsEffects[i];
        setAudioSourceSettings(Star.GetComponent<StarParent>().speaker);
        Star.GetComponent<StarParent>().speaker.GetComponent<AudioValues>().volumePercentage = volumePercentage;
        Star.GetComponent<StarParent>().speaker.GetComponent<AudioSource>().volume = volumeEffects * volumePercentage;
        Star.GetComponent<StarParent>().speaker.GetComponent<AudioSource>().loop = true;
        Star.GetComponent<StarParent>().speaker.GetComponent<AudioSource>().Play();
        loopingAudioSourcesStar.Add(Star.GetComponent<StarParent>().speaker);
    }

    /// <summary>
    /// Plays the jetpack sound at the crew member with a random volume percentage.
    /// </summary>
    public void playJetpackSound(GameObject crew)
    {
        // Each call picks a fresh percentage between 0.7 and 0.9.
        playJetpackSoundAtCrew(crew, UnityEngine.Random.Range(0.7f, 0.9f));
    }

    /// <summary>
    /// Plays the looping jetpack sound at the crew member with the given volume percentage.
    /// The volume multiplied by the percentage.
    /// </summary>
    private void playJetpackSoundAtCrew(GameObject crew, float volumePercentage)
    {
        // A crew member keeps one jetpack source. It is created only when missing; otherwise the
        // existing source gets new settings and is restarted.
        if (crew.GetComponent<AI>().jetpackSound == null)
        {
            PoolingSystem poolingSystem = PoolingSystem.Instance;
            Vector3 location = new Vector3(crew.transform.position.x, audioHeight, crew.transform.position.z);
            crew.GetComponent<AI>().jetpackSound = poolingSystem.InstantiateAPS("AudioSource", location, this.transform.rotation, crew);
        }
        crew.GetComponent<AI>().jetpackSound.GetComponent<AudioSource>().clip = soundsEffects[109];
        setAudioSourceSettings(crew.GetComponent<AI>().jetpackSound);
        crew.GetComponent<AI>().jetpackSound.GetComponent<AudioValues>().volumePercentage = volumePercentage;
        crew.GetComponent<AI>().jetpackSound.GetComponent<AudioSource>().volume = volumeEffects * volumePercentage;
        crew.GetComponent<AI>().jetpackSound.GetComponent<AudioSource>().loop = true;
        crew.GetComponent<AI>().jetpackSound.GetComponent<AudioSource>().Play();
        // Added on every call, so a reused source can be listed more than once.
        // removeJetpackSoundFromAudioList removes every copy.
        loopingAudioSourcesCrew.Add(crew.GetComponent<AI>().jetpackSound);
    }

    /// <summary>
    /// Pauses all living sounds when the game is paused.
    /// </summary>
    public void pauseSounds()
    {
        // Walks backwards and rechecks the bound on each step, so entries removed while the loop
        // runs cannot push the index past the end of the list.
        for (int i = loopingAudioSourcesPlayer.Count - 1; i >= 0; i--)
        {
            if (i <= loopingAudioSourcesPlayer.Count - 1 && loopingAudioSourcesPlayer[i] != null)
            {
                // The source keeps playing at zero volume rather than pausing. unpauseSounds
                // restores the volume from AudioValues.
                loopingAudioSourcesPlayer[i].GetComponent<AudioSource>().volume = 0f;
            }
        }

        for (int i = loopingAudioSourcesEnemy.Count - 1; i >= 0; i--)
        {
            if (i <= loopingAudioSourcesEnemy.Count - 1 && loopingAudioSourcesEnemy[i] != null)
            {
                loopingAudioSourcesEnemy[i].GetComponent<AudioSource>().volume = 0f;
            }
        }

        for (int i = loopingAudioSourcesAsteroid.Count - 1; i >= 0; i--)
        {
            if (i <= loopingAudioSourcesAsteroid.Count - 1 && loopingAudioSourcesAsteroid[i] != null)
            {
                // Asteroid sounds are stopped through the asteroid instead of being muted.
                loopingAudioSourcesAsteroid[i].GetComponent<Asteroid>().stopMiningSound();
            }
        }

        for (int i = loopingAudioSourcesStar.Count - 1; i >= 0; i--)
        {
            if (i <= loopingAudioSourcesStar.Count - 1 && loopingAudioSourcesStar[i] != null)
            {
                loopingAudioSourcesStar[i].GetComponent<AudioSource>().volume = 0f;
            }
        }

        for (int i = loopingAudioSourcesCrew.Count - 1; i >= 0; i--)
        {
            if (i <= loopingAudioSourcesCrew.Count - 1 && loopingAudioSourcesCrew[i] != null)
            {
                loopingAudioSourcesCrew[i].GetComponent<AudioSource>().volume = 0f;
            }
        }

        // One-shot sounds are muted as well. The music source is not touched here; only
        // updateMusic changes its volume.
        for (int i = oneShotSounds.Count - 1; i >= 0; i--)
        {
            if (i <= oneShotSounds.Count - 1 && oneShotSounds[i] != null)
            {
                oneShotSounds[i].GetComponent<AudioSource>().volume = 0f;
            }
        }
    }

    /// <summary>
    /// Update the master and music volume settings.
    /// </summary>
    public void updateAudioSettings()
    {
        // Effect sources are not updated here. Their new settings and volume are applied only by
        // unpauseSounds.
        updateMaster();
        updateMusic();
    }

    /// <summary>
    /// Upate the master volume.
    /// </summary>
    public void updateMaster()
    {
        // AudioListener.volume is global in Unity, so this scales all sources at once.
        AudioListener.volume = volumeMaster;
    }

    /// <summary>
    /// Update the music volume.
    /// </summary>
    public void updateMusic()
    {
        // Null when no track is active, for example between background tracks.
        if (currentlyPlayingBackgroundTrackGameObject != null)
        {
            currentlyPlayingBackgroundTrackGameObject.GetComponent<AudioSource>().volume = volumeMusic;
        }
    }

    /// <summary>
    /// Unpauses all living soundsPlays. Also will set global audio values, because those can change.
    /// </summary>
    public void unpauseSounds()
    {
        // Reapplies the shared settings and volume to each source in the player, enemy, crew, star
        // and one-shot lists, so settings changed while paused take effect.
        updateMaster();

        foreach (GameObject speaker in loopingAudioSourcesPlayer)
        {
            if (speaker != null)
            {
                setAudioSourceSettings(speaker);
                speaker.GetComponent<AudioSource>().volume = volumeEffects * speaker.GetComponent<AudioValues>().volumePercentage;
            }
        }

        foreach (GameObject speaker in loopingAudioSourcesEnemy)
        {
            if (speaker != null)
            {
                setAudioSourceSettings(speaker);
                speaker.GetComponent<AudioSource>().volume = volumeEffects * speaker.GetComponent<AudioValues>().volumePercentage;
            }
        }

        foreach (GameObject speaker in loopingAudioSourcesCrew)
        {
            if (speaker != null)
            {
                setAudioSourceSettings(speaker);
                speaker.GetComponent<AudioSource>().volume = volumeEffects * speaker.GetComponent<AudioValues>().volumePercentage;
            }
        }

        foreach (GameObject speaker in loopingAudioSourcesStar)
        {
            if (speaker != null)
            {
                setAudioSourceSettings(speaker);
                speaker.GetComponent<AudioSource>().volume = volumeEffects * speaker.GetComponent<AudioValues>().volumePercentage;
            }
        }

        // One-shot sources, menu sounds included, are restored from volumeEffects times their
        // stored percentage.
        foreach (GameObject speaker in oneShotSounds)
        {
            if (speaker != null)
            {
                setAudioSourceSettings(speaker);
                speaker.GetComponent<AudioSource>().volume = volumeEffects * speaker.GetComponent<AudioValues>().volumePercentage;
            }
        }

        updateMusic();
    }

    /// <summary>
    /// Reset the audio by waiting a certain amount of time.
    /// </summary>
    private void resetAudioWithDelay(GameObject speakerToReset, float delay, string source)
    {
        // source is only passed on to resetAudioWithoutDelay as a label and has no effect on the
        // reset.
        StartCoroutine(resetCR(speakerToReset, delay, source));
    }

    /// <summary>
    /// Reset the audio by waiting a certain amount of time.
    /// </summary>
    private IEnumerator resetCR(GameObject speakerToReset, float delay, string source)
    {
        // WaitForSeconds counts scaled game time.
        yield return new WaitForSeconds(delay);
        resetAudioWithoutDelay(speakerToReset, source);
    }

    /// <summary>
    /// Stops and clears a source, drops it from oneShotSounds and returns it to the pool. Callers
    /// remove it from any looping list and clear their own reference to it.
    /// </summary>
    private void resetAudioWithoutDelay(GameObject speakerToReset, string source)
    {
        speakerToReset.GetComponent<AudioSource>().Stop();
        speakerToReset.GetComponent<AudioSource>().loop = false;
        speakerToReset.GetComponent<AudioSource>().clip = null;
        // Pitch goes back to 1 so the next user of the pooled object does not inherit a random
        // pitch.
        speakerToReset.GetComponent<AudioSource>().pitch = 1f;
        // Walks backwards so RemoveAt does not shift entries that are still to be checked. Every
        // copy of the source is removed.
        for (int i = oneShotSounds.Count - 1; i >= 0; i--)
        {
            if (speakerToReset == oneShotSounds[i])
            {
                oneShotSounds.RemoveAt(i);
            }
        }
        speakerToReset.DestroyAPS();
        speakerToReset = null;
    }

    /// <summary>
    /// Copies the four shared settings onto a source. It is called before each Play in this class
    /// and again by unpauseSounds.
    /// </summary>
    private void setAudioSourceSettings(GameObject speakerToSet)
    {
        speakerToSet.GetComponent<AudioSource>().panStereo = volumeStereo;
        speakerToSet.GetComponent<AudioSource>().spatialBlend = volumeSpatial;
        speakerToSet.GetComponent<AudioSource>().dopplerLevel = volumeDoppler;
        speakerToSet.GetComponent<AudioSource>().maxDistance = volumeMaxDistance;
    }

    /// <summary>
    /// Play a custom sound
    /// </summary>
    public void playCustomMenuSound(int i, float volume)
    {
        // volume is a percentage of volumeMenu, as in playMenuSound.
        playMenuSound(i, volume);
    }

    /// <summary>
    /// All link/button/sound calls are below.
    /// </summary>
    public void playSoundMouseEnterButton()
    {
        // Hover plays at 20% of volumeMenu, while the click below plays at 130%.
        playMenuSound(enterAudioIndex, .2f);
    }

    public void playSoundMouseClickButton()
    {
        playMenuSound(clickAudioIndex, 1.3f);
    }

    public void playSoundMouseErrorButton()
    {
        playMenuSound(errorAudioIndex, 1f);
    }

    public void playSoundMouseSuccessButton()
    {
        playMenuSound(successAudioIndex, 1f);
    }

    public void playNotificationBeep()
    {
        playMenuSound(28, 2f);
    }

    public void playSoundMoney()
    {
        playMenuSound(30, 2f);
    }

    public void playSoundPlanBuilding(Vector3 location)
    {
        playMenuSound(29, .4f);
    }

    public void playSoundSmallExplosion(Vector3 location)
    {
        print("Sound playSoundSmallExplosion");
        // Integer Random.Range excludes the upper bound, so this picks one of effects 23 to 28.
        playEffectAtLocationOneShot(UnityEngine.Random.Range(23, 29), location, 1.2f);
    }

    public void playSoundMediumExplosion(Vector3 location)
    {
        print("Sound playSoundMediumExplosion");
        // Picks 29, 30 or 31. The large explosion uses the same three clips at a higher
        // percentage, 2 instead of 1.4.
        playEffectAtLocationOneShot(UnityEngine.Random.Range(29, 32), location, 1.4f);
    }

    public void playSoundLargeExplosion(Vector3 location)
    {
        print("Sound playSoundLargeExplosion");
        playEffectAtLocationOneShot(UnityEngine.Random.Range(29, 32), location, 2f);
    }

    public void playSoundShieldUp(Vector3 location)
    {
        playEffectAtLocationOneShot(9, location, 1.2f);
    }

    public void playSoundShieldDown(Vector3 location)
    {
        playEffectAtLocationOneShot(10, location, .99f);
    }
    public void playSoundShieldImpact(Vector3 location, float volume)
    {
        // Picks 7 or 8. The caller's volume is used as the percentage of volumeEffects.
        playEffectAtLocationOneShot(UnityEngine.Random.Range(7, 9), location, volume);
    }

    public void playSoundShieldBoost(Vector3 location)
    {
        playEffectAtLocationOneShot(11, location, .4f);
    }

    public void playSoundArmorBoost(Vector3 location)
    {
        playEffectAtLocationOneShot(13, location, .4f);
    }

    /// <summary>
    /// Each weapon type maps to one clip from 0 to 6, all at percentage 2. A type string not listed
    /// here plays nothing.
    /// </summary>
    public void playSoundFireWeapon(string type, Vector3 location)
    {
        if (type == "SLaser")
        {
            playEffectAtLocationOneShot(0, location, 2f);
        }
        else if (type == "STorpedo")
        {
            playEffectAtLocationOneShot(1, location, 2f); 
        }
        else if (type == "SRocket")
        {
            playEffectAtLocationOneShot(2, location, 2f); 
        }
        else if (type == "SChaingun")
        {
            playEffectAtLocationOneShot(3, location, 2f);
        }
        else if (type == "SRail")
        {
            playEffectAtLocationOneShot(4, location, 2f); 
        }
        else if (type == "SEMP")
        {
            playEffectAtLocationOneShot(5, location, 2f); 
        }
        else if (type == "SPlasma")
        {
            playEffectAtLocationOneShot(6, location, 2f); 
        }
    }

    public void playSoundToggleDoor(Vector3 location)
    {
        playEffectAtLocationOneShot(12, location, 2f); 
    }

    public void playSoundImpactWeapon(string type, Vector3 location)
    {
        // Torpedo and rocket have no branch here, so those types play nothing.
        if (type == "SLaser")
        {
            playEffectAtLocationOneShot(UnityEngine.Random.Range(36,40), location, 1f);
        }
        else if (type == "SChaingun")
        {
            playEffectAtLocationOneShot(UnityEngine.Random.Range(32,36), location, 1f); 
        }
        else if (type == "SRail")
        {
            playEffectAtLocationOneShot(UnityEngine.Random.Range(42,44), location, 1f); 
        }
        else if (type == "SPlasma")
        {
            playEffectAtLocationOneShot(41, location, 1f);
        }
        else if (type == "SEMP")
        {
            playEffectAtLocationOneShot(40, location, 1f); 
        }
    }

    public void playSoundTileExplosion(Vector3 location)
    {
        // Picks one of effects 19 to 22.
        playEffectAtLocationOneShot(UnityEngine.Random.Range(19, 23), location, 1.5f);
    }

    public void playSoundOreExplosion(Vector3 location)
    {
        playEffectAtLocationOneShot(14, location, 1f);
    }

    public void playSoundAsteroidExplosionLoud(Vector3 location)
    {
        // The three asteroid explosion methods share clips 44 to 49 and differ only in percentage:
        // 2, 1.5 and 1.
        playEffectAtLocationOneShot(UnityEngine.Random.Range(44, 50), location, 2f);
    }

    public void playSoundAsteroidExplosionMedium(Vector3 location)
    {
        playEffectAtLocationOneShot(UnityEngine.Random.Range(44, 50), location, 1.5f);
    }

    public void playSoundAsteroidExplosionQuiet(Vector3 location)
    {
        playEffectAtLocationOneShot(UnityEngine.Random.Range(44, 50), location, 1f);
    }

    public void playSoundWarpJump(Vector3 location)
    {
        playEffectAtLocationOneShot(53, location, 2f);
    }

    public void playSoundEnemyWarpIn(Vector3 location)
    {
        playEffectAtLocationOneShot(61, location, 2f);
    }

    public void playSoundEnemyWarpOut(Vector3 location)
    {
        playEffectAtLocationOneShot(16, location, 2f);
    }

    public void playSoundWelding(Vector3 location)
    {
        playEffectAtLocationOneShot(UnityEngine.Random.Range(54, 60), location, 2f);
    }

    public void playSoundFireFight(Vector3 location)
    {
        playEffectAtLocationOneShot(62, location, 2f);
    }

    public void playSoundConsole(Vector3 location)
    {
        // One call in four draws 0 here and plays nothing.
        if (UnityEngine.Random.Range(0, 4) == 0)
        {
            return;
        }
        // Of the remaining calls, a beepCount of 0 or 1 (half of them) starts a beep series, 2
        // plays clip 102, and 3 plays clip 101, each at 0.2 to 0.4 of volumeEffects.
        int beepCount = UnityEngine.Random.Range(0, 4);
        float volumeMin = .2f;
        float volumeMax = .4f;
        if (beepCount <= 1)
        {
            StartCoroutine(randomBeeps(location, volumeMin, volumeMax));
        }
        else if (beepCount == 2)
        {
            playEffectAtLocationOneShot(102, location, UnityEngine.Random.Range(volumeMin, volumeMax));
        }
        else
        {
            playEffectAtLocationOneShot(101, location, UnityEngine.Random.Range(volumeMin, volumeMax));
        }
    }

    private IEnumerator randomBeeps(Vector3 location, float min, float max)
    {
        // count is 0 to 5, so a series can be empty. Each beep is followed by a 0.1 to 0.4 second
        // pause.
        int count = UnityEngine.Random.Range(0, 6);
        while (count > 0)
        {
            playEffectAtLocationOneShot(100, location, UnityEngine.Random.Range(min, max));
            count--;
            yield return new WaitForSeconds(UnityEngine.Random.Range(.1f, .4f));
        }
    }

    public void playSoundAirlock(Vector3 location)
    {
        playEffectAtLocationOneShot(UnityEngine.Random.Range(84, 90), location, 2f);
    }

    public void playSoundDrink(Vector3 location)
    {
        // The first sip plays at once. Each of the two follow-ups has its own one-in-two chance,
        // so 0, 1 or 2 quieter sips follow.
        playEffectAtLocationOneShot(UnityEngine.Random.Range(63, 66), location, 1f);
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            StartCoroutine(drinkdelay(UnityEngine.Random.Range(.7f, 1.2f), location));
        }
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            StartCoroutine(drinkdelay(UnityEngine.Random.Range(1.5f, 3f), location));
        }
    }

    /// <summary>
    /// Play the sound after a delay.
    /// </summary>
    private IEnumerator drinkdelay(float delay, Vector3 location)
    {
        yield return new WaitForSeconds(delay);
        playEffectAtLocationOneShot(UnityEngine.Random.Range(63, 66), location, .8f);
    }

    public void playSoundEat(Vector3 location)
    {
        // Picks one of effects 66 to 74.
        playEffectAtLocationOneShot(UnityEngine.Random.Range(66, 75), location, 1.5f);
    }

    public void playSoundVacuum(Vector3 location)
    {
        playEffectAtLocationOneShot(75, location, .5f);
    }

    public void playSoundWaterPlant(Vector3 location)
    {
        // At 0.02 this is very quiet: with volumeEffects 1, the source volume is 0.02.
        playEffectAtLocationOneShot(76, location, .02f);
    }

    public void playSoundCompleteJobBase(Vector3 location)
    {
        playEffectAtLocationOneShot(78, location, .5f);
    }

    public void playSoundCompleteJobStructure(Vector3 location)
    {
        playEffectAtLocationOneShot(UnityEngine.Random.Range(81, 84), location, .5f);
        // A second clip from the same range follows after 0.3 seconds.
        StartCoroutine(playSoundCompleteJobStructure2(location));
    }

    private IEnumerator playSoundCompleteJobStructure2(Vector3 location)
    {
        yield return new WaitForSeconds(.3f);
        playEffectAtLocationOneShot(UnityEngine.Random.Range(81, 84), location, .5f);
    }

    public void playSoundPowerUp()
    {
        StartCoroutine(playSoundPowerUpCR());
    }

    private IEnumerator playSoundPowerUpCR()
    {
        // After a short delay, plays at the player ship's centre, structure[0].shipCenter.
        yield return new WaitForSeconds(.05f);
        playEffectAtLocationOneShot(79, TileMap.GetComponent<Structures>().structure[0].shipCenter, 1f);
    }

    public void playSoundPowerDown()
    {
        StartCoroutine(playSoundPowerDownCR());
    }

    private IEnumerator playSoundPowerDownCR()
    {
        yield return new WaitForSeconds(.05f);
        playEffectAtLocationOneShot(80, TileMap.GetComponent<Structures>().structure[0].shipCenter, 1f);
    }

    public void playSoundHurtCrew(Vector3 location, int gender)
    {
        // Range(0, 10) gives 0 to 9, and values 6 to 9 return here, so 60% of calls play a sound.
        if (UnityEngine.Random.Range(0, 10) > 5)
        {
            return;
        }
        // gender 0 picks clips 90 to 94, and any other value picks 95 to 99.
        if (gender == 0)
        {
            playEffectAtLocationOneShot(UnityEngine.Random.Range(90, 95), location, .3f);
        }
        else
        {
            playEffectAtLocationOneShot(UnityEngine.Random.Range(95, 100), location, .3f);
        }
    }

    public void playTileLoop(string type, GameObject ship, int x, int y)
    {
        // All engine sizes share clip 60 and differ only by percentage. Other type strings start
        // no loop.
        if (type == "MiniEngine")
        {
            playEffectAtTileLoop(60, ship, x, y, .2f);
        }
        else if (type == "SEngine")
        {
            playEffectAtTileLoop(60, ship, x, y, .6f);
        }
        else if (type == "MEngine")
        {
            playEffectAtTileLoop(60, ship, x, y, .8f);
        }
        else if (type == "LEngine")
        {
            playEffectAtTileLoop(60, ship, x, y, 1f);
        }
    }

    public void playSoundMiningLaserLoop(GameObject ship, int x, int y)
    {
        // While the laser source is set, further calls return without effect, whatever ship, x or
        // y is passed.
        if (miningLaserSound == null)
        {
            PoolingSystem poolingSystem = PoolingSystem.Instance;
            // Positioned at the player ship's centre and parented to its audioParent, whichever
            // ship is passed.
            tileLocation = TileMap.GetComponent<Structures>().structure[0].shipCenter;
            tileLocation = new Vector3(tileLocation.x, audioHeight, tileLocation.z);
            miningLaserSound = poolingSystem.InstantiateAPS("AudioSource", tileLocation, this.transform.rotation, TileMap.GetComponent<Structures>().audioParent);
            miningLaserSound.GetComponent<AudioSource>().clip = soundsEffects[52];
            setAudioSourceSettings(miningLaserSound);
            miningLaserSound.GetComponent<AudioValues>().volumePercentage = 0.3f;
            miningLaserSound.GetComponent<AudioValues>().x = x;
            miningLaserSound.GetComponent<AudioValues>().y = y;
            miningLaserSound.GetComponent<AudioSource>().volume = volumeEffects * 0.3f;
            miningLaserSound.GetComponent<AudioSource>().loop = true;
            miningLaserSound.GetComponent<AudioSource>().Play();
            if (ship.name == "TileMap")
            {
                print("adding a mining laser sound");
                loopingAudioSourcesPlayer.Add(miningLaserSound);
            }
            else
            {
                loopingAudioSourcesEnemy.Add(miningLaserSound);
            }
        }
    }

    public void stopMiningSound()
    {
        // Entries equal to the laser source are taken off the player list before the source is
        // reset.
        for (int i = loopingAudioSourcesPlayer.Count - 1; i >= 0; i--)
        {
            GameObject tempHack = loopingAudioSourcesPlayer[i];
            if (tempHack == miningLaserSound)
            {
                loopingAudioSourcesPlayer.RemoveAt(i);
            }
        }
        if (miningLaserSound != null)
        {
            miningLaserSound.GetComponent<AudioSource>().Stop();
            resetAudioWithoutDelay(miningLaserSound, "stop mining");
        }
        // Cleared so the next playSoundMiningLaserLoop creates a new source.
        miningLaserSound = null;
    }

    public void playSoundAsteroidMiningLoop(GameObject asteroid)
    {
        float asteroidScale = asteroid.GetComponent<Asteroid>().returnScale();
        // A scale up to 2 becomes 4, a scale above 2 up to 5 becomes 5.5, and larger scales stay
        // as they are. Then -0.1 to 1 is added, and the result is divided by 8 and multiplied by
        // 0.8. For example, scale 1 with +0.5 gives 4.5 / 8 * 0.8 = 0.45.
        if (asteroidScale <= 2f)
        {
            asteroidScale = 4f;
        }
        else if (asteroidScale <= 5f)
        {
            asteroidScale = 5.5f;
        }
        asteroidScale += UnityEngine.Random.Range(-.1f, 1f);
        playEffectAtAsteroidLoop(50, asteroid, (asteroidScale / 8f * .8f));
    }

    public void playSoundStarLoop(GameObject Star)
    {
        // Stars use clip 103 at percentage 2.
        playEffectAtStarLoop(103, Star, 2f);
    }

    public void stopStarSound(GameObject Star)
    {
        // Requires the star to have a speaker. It is taken off the star list, stopped, reset, and
        // then the star's reference is cleared.
        removeStarFromAudioList(Star.GetComponent<StarParent>().speaker);
        Star.GetComponent<StarParent>().speaker.GetComponent<AudioSource>().Stop();
        resetAudioWithoutDelay(Star.GetComponent<StarParent>().speaker, "reset tilemap xy sound");
        Star.GetComponent<StarParent>().speaker = null;
    }

    public void playSoundFireLoop(GameObject ship, int x, int y, string size)
    {
        // The tile's soundEffect works as the flag. When it is empty, fire clip 51 starts;
        // otherwise only the volume changes, so a fire can grow from Small to Large without
        // restarting its loop.
        if (ship.GetComponent<Tiles>().tiles[x, y].soundEffect == null)
        {
            playEffectAtTileLoop(51, ship, x, y, returnFireVolume(size));
        }
        else
        {
            updateFireVolume(ship, x, y, size);
        }
    }

    private void updateFireVolume(GameObject ship, int x, int y, string size)
    {
        ship.GetComponent<Tiles>().tiles[x, y].soundEffect.GetComponent<AudioValues>().volumePercentage = returnFireVolume(size);
        // The percentage is stored too, so a later unpause keeps the new fire size.
        ship.GetComponent<Tiles>().tiles[x, y].soundEffect.GetComponent<AudioSource>().volume = volumeEffects * returnFireVolume(size);
    }

    private float returnFireVolume(string size)
    {
        if (size == "Small")
        {
            return .2f;
        }
        else if (size == "Medium")
        {
            return .4f;
        }
        else if (size == "Large")
        {
            return .6f;
        }
        else
        {
            // Any other size string gives 0, which leaves a running loop that is silent.
            return 0f;
        }
    }

    public void stopTileLoop(GameObject ship, int x, int y)
    {
        // Player-ship sources are matched by reference, and other ships' sources by their stored x
        // and y.
        if (ship.name == "TileMap")
        {
            for (int i = loopingAudioSourcesPlayer.Count - 1; i >= 0; i--)
            {
                GameObject tempHack = loopingAudioSourcesPlayer[i];
                if (tempHack == ship.GetComponent<Tiles>().tiles[x, y].soundEffect)
                {
                    loopingAudioSourcesPlayer.RemoveAt(i);
                }
            }
        }
        else
        {
            for (int i = loopingAudioSourcesEnemy.Count - 1; i >= 0; i--)
            {
                if (loopingAudioSourcesEnemy[i].GetComponent<AudioValues>().x == x && loopingAudioSourcesEnemy[i].GetComponent<AudioValues>().y == y)
                {
                    loopingAudioSourcesEnemy.RemoveAt(i);
                }
            }
        }
        // Requires a source on the tile. It is stopped and returned to the pool, and the tile
        // field is cleared so playSoundFireLoop will start a fresh loop.
        ship.GetComponent<Tiles>().tiles[x, y].soundEffect.GetComponent<AudioSource>().Stop();
        resetAudioWithoutDelay(ship.GetComponent<Tiles>().tiles[x, y].soundEffect, "reset tilemap xy sound");
        ship.GetComponent<Tiles>().tiles[x, y].soundEffect = null;
    }

    /// <summary>
    /// Only drops the asteroid from the list; its source is not stopped here.
    /// </summary>
    public void removeAsteroidFromAudioList(GameObject asteroid)
    {
        for (int i = loopingAudioSourcesAsteroid.Count - 1; i >= 0; i--)
        {
            if (loopingAudioSourcesAsteroid[i] == asteroid)
            {
                loopingAudioSourcesAsteroid.RemoveAt(i);
            }
        }
    }

    public void removeStarFromAudioList(GameObject speaker)
    {
        for (int i = loopingAudioSourcesStar.Count - 1; i >= 0; i--)
        {
            if (loopingAudioSourcesStar[i] == speaker)
            {
                loopingAudioSourcesStar.RemoveAt(i);
            }
        }
    }

    public void removeJetpackSoundFromAudioList(GameObject jetpackSound)
    {
        for (int i = loopingAudioSourcesCrew.Count - 1; i >= 0; i--)
        {
            if (loopingAudioSourcesCrew[i] == jetpackSound)
            {
                // Reparented to MiscParticles before removal, so the source no longer follows the
                // crew member.
                loopingAudioSourcesCrew[i].transform.parent = MiscParticles.transform;
                loopingAudioSourcesCrew.RemoveAt(i);
            }
        }
    }

    public void playSoundTheme()
    {
        PoolingSystem poolingSystem = PoolingSystem.Instance;
        // The theme loops, so backgroundMusicManager never sees it stop playing.
        currentlyPlayingBackgroundTrackGameObject = poolingSystem.InstantiateAPS("AudioSource", audioListenerGameObject.transform.position, audioListenerGameObject.transform.rotation, audioListenerGameObject.gameObject);
        currentlyPlayingBackgroundTrackGameObject.GetComponent<AudioSource>().volume = volumeMusic;
        currentlyPlayingBackgroundTrackGameObject.GetComponent<AudioSource>().clip = soundsMusicTheme[0];
        currentlyPlayingBackgroundTrackGameObject.GetComponent<AudioSource>().loop = true;
        currentlyPlayingBackgroundTrackGameObject.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Starts the loop to play background music
    /// </summary>
    public void startBackgroundMusic()
    {
        // The coroutine runs without end and stops only when this component's object is disabled
        // or destroyed.
        StartCoroutine(backgroundMusicManager());
    }

    /// <summary>
    /// Constantly waits for each song to pass and then will load the next one after a few seconds
    /// </summary>

    private IEnumerator backgroundMusicManager()
    {
        // Checks every 4 real seconds. With no track, it draws an index different from the last
        // and plays it. When the track has finished, it returns the source to the pool and clears
        // the field, so the next pass starts another track. realtimeSinceStartup keeps the gap
        // independent of timeScale.
        while (true)
        {
            if (currentlyPlayingBackgroundTrackGameObject == null)
            {
                int cacheIndex = currentlyPlayingBackgroundTrackIndex;
                // Redraws until the index differs from the previous one. For example, with a last
                // index of 2 and 3 tracks, it keeps drawing until it gets 0 or 1.
                while (currentlyPlayingBackgroundTrackIndex == cacheIndex)
                {
                    currentlyPlayingBackgroundTrackIndex = UnityEngine.Random.Range(0, soundsMusicBackground.Count);
                }
                playBackgroundMusic(currentlyPlayingBackgroundTrackIndex);
            }
            else if (currentlyPlayingBackgroundTrackGameObject.GetComponent<AudioSource>().isPlaying == false)
            {
                currentlyPlayingBackgroundTrackGameObject.GetComponent<AudioSource>().clip = null;
                currentlyPlayingBackgroundTrackGameObject.DestroyAPS();
                currentlyPlayingBackgroundTrackGameObject = null;
            }
            startbackgroundMusicManager = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < startbackgroundMusicManager + 4f)
            {
                yield return null;
            }
        }
    }

    public void playBackgroundMusic(int i)
    {
        PoolingSystem poolingSystem = PoolingSystem.Instance;
        currentlyPlayingBackgroundTrackGameObject = poolingSystem.InstantiateAPS("AudioSource", audioListenerGameObject.transform.position, audioListenerGameObject.transform.rotation, audioListenerGameObject.gameObject);
        currentlyPlayingBackgroundTrackGameObject.GetComponent<AudioSource>().clip = soundsMusicBackground[i];
        currentlyPlayingBackgroundTrackGameObject.GetComponent<AudioSource>().volume = volumeMusic;
        // loop is false so that isPlaying turns false at the end of the clip.
        currentlyPlayingBackgroundTrackGameObject.GetComponent<AudioSource>().loop = false;
        currentlyPlayingBackgroundTrackGameObject.GetComponent<AudioSource>().Play();
    }

    public void updateAlarmLoop()
    {
        // With alarm sounds turned off in ManagerOptions, any current alarm is stopped and
        // alarmType is cleared.
        if (!this.GetComponent<ManagerOptions>().playAlarmSounds)
        {
            stopAlarmLoop();
            return;
        }
        // Black takes priority over red, and red over grey, so only the highest active alert
        // plays.
        if (TileMap.GetComponent<Structures>().structure[0].blackAlert)
        {
            // The same alarm is already chosen, so it returns without restarting the sound.
            if (alarmType == "Black")
            {
                return;
            }
            else if (alarmType != "Black" || alarmType != null)
            {
                stopAlarmLoop();
            }
            alarmType = "Black";
            // Playback starts 0.05 s later through a coroutine. alarmType is set now, so a
            // repeated call in between returns early.
            StartCoroutine(playAlarmLoopDelay(17));
        }
        else if (TileMap.GetComponent<Structures>().structure[0].redAlert)
        {
            if (alarmType == "Red")
            {
                return;
            }
            else if (alarmType != "Red" || alarmType != null)
            {
                stopAlarmLoop();
            }
            alarmType = "Red";
            StartCoroutine(playAlarmLoopDelay(15));
        }
        else if (TileMap.GetComponent<Structures>().structure[0].greyAlert)
        {
            if (alarmType == "Grey")
            {
                return;
            }
            else if (alarmType != "Grey" || alarmType != null)
            {
                stopAlarmLoop();
            }
            alarmType = "Grey";
            StartCoroutine(playAlarmLoopDelay(18));
        }
        else
        {
            // No alert is active, so the alarm stops and alarmType is cleared.
            stopAlarmLoop();
        }
        if (alarmType != null)
        {
            print("alarmType: " + alarmType);
        }
    }

    private IEnumerator playAlarmLoopDelay(int index)
    {
        // Short wait before the alarm source is set up and played.
        yield return new WaitForSeconds(.05f);
        playAlarmLoop(index);
    }

    public void playAlarmLoop(int audioIndex)
    {
        // The alarm sits at the player ship's centre at audioHeight. An existing source is moved
        // there instead of spawning a new one.
        Vector3 location = new Vector3(TileMap.GetComponent<Structures>().structure[0].shipCenter.x, audioHeight, TileMap.GetComponent<Structures>().structure[0].shipCenter.z);
        if (alarmLoop == null)
        {
            PoolingSystem poolingSystem = PoolingSystem.Instance;
            alarmLoop = poolingSystem.InstantiateAPS("AudioSource", location, audioListenerGameObject.transform.rotation, TileMap.GetComponent<Structures>().audioParent);
        }
        else
        {
            alarmLoop.transform.position = location;
        }
        if (alarmLoop != null)
        {
            alarmLoop.GetComponent<AudioSource>().Stop();
        }
        alarmLoop.GetComponent<AudioSource>().clip = soundsEffects[audioIndex];
        setAudioSourceSettings(alarmLoop);
        alarmLoop.GetComponent<AudioValues>().volumePercentage = 1f;
        alarmLoop.GetComponent<AudioSource>().volume = volumeEffects * 1f;
        alarmLoop.GetComponent<AudioSource>().loop = true;
        alarmLoop.GetComponent<AudioSource>().Play();
        // Added on each play, so the same alarm source can be listed several times in
        // loopingAudioSourcesPlayer. Pause and unpause then set its volume once per copy.
        loopingAudioSourcesPlayer.Add(alarmLoop);
    }

    public void stopAlarmLoop()
    {
        // Clearing alarmType lets the next updateAlarmLoop start an alarm again. The source stays
        // in alarmLoop for reuse.
        alarmType = null;
        if (alarmLoop != null)
        {
            alarmLoop.GetComponent<AudioSource>().Stop();
        }
    }
}
