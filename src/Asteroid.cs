/*
 * Moves a pooled asteroid in a straight line, spins its child model, and removes it once it leaves
 * the play area or is destroyed. activateAsteroid starts the movement and bounds-check coroutines,
 * and scaleAsteroid sets size, collider radius, health and spin. Damage arrives in two ways:
 * shield collisions through OnCollisionEnter, and periodic tile checks against the player TileMap
 * and the EnemyShip. Lasers shrink it through mineAsteroid. Every removal path ends in
 * destroyAsteroid, which picks particles, fragments and sound by scale and ore flags, then stops
 * the mining sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Asteroid : MonoBehaviour
{
    // components
    GameObject Manager;
    GameObject TileMap;
    GameObject MiscParticles;
    GameObject EnemyShip;
    /// <summary>
    /// Uniform scale of the model; it drives collider radius, health, damage, spin speed, fragment,
    /// particle and sound choices.
    /// </summary>
    float scale;
    public int asteroidHealth;
    public int asteroidType;
    float velocity = 1.5f;
    float asteroidDamage = 4f;
    int baseAsteroidHealth = 1;
    float spin;
    /// <summary>
    /// Per-axis spin rates in degrees per second for myModel; setSpinValues gives at most one of a,
    /// b, c a nonzero value.
    /// </summary>
    float a;
    float b;
    float c;
    public bool isGold = false;
    public bool isSilicon = false;
    public bool isMetal = false;
    public bool isIce = false;
    /// <summary>
    /// Lets only the first shield contact deal damage; OnEnable clears it so a reused asteroid can
    /// hit again.
    /// </summary>
    bool isColliding = false;
    float intensity;
    float radius;
    float lifetime;
    float impactSize;
    float shotSpeed;
    int r;
    /// <summary>
    /// Random 6–12 s value chosen on enable; it sets the upper bound of the first tile-check delay.
    /// </summary>
    float checkForTileRepeat;
    int asteroidX;
    int asteroidY;
    /// <summary>
    /// Travel is along -direction, so the asteroid moves opposite to transform.forward as captured
    /// in OnEnable.
    /// </summary>
    public Vector3 direction;
    int chance;
    public GameObject miningAudioObject;
    public GameObject myModel;



    // uses:   obtains manager gameobject for use in other scripts
    void Start()
    {
        Manager = GameObject.Find("Manager");
        TileMap = GameObject.Find("TileMap");
        EnemyShip = GameObject.Find("EnemyShip");
        MiscParticles = GameObject.Find("MiscParticles");
        // The rotating mesh is the first child, so the root's collider and movement stay
        // unrotated.
        myModel = transform.GetChild(0).gameObject;
    }



    void OnEnable() {
        isColliding = false;
        checkForTileRepeat = Random.Range(6f, 12f);
        direction = transform.forward;
    }



    /// <summary>
    /// Must follow positioning and scaleAsteroid, because the coroutines use the current direction,
    /// scale and spin rates.
    /// </summary>
    public void activateAsteroid() {
        StartCoroutine(moveAsteroid(0.0166f, 0.0166f));
        StartCoroutine(asteroidCheck(0.2f, 1f));
    }



    // move asteroid along a straight path
    IEnumerator moveAsteroid(float delay, float repeat) {
        yield return new WaitForSeconds(delay);
        while (gameObject.activeSelf == true) {
            // Each tick moves velocity * Time.deltaTime units along -direction; the loop ends when
            // the object is deactivated.
            transform.Translate(-direction * Time.deltaTime * velocity, Space.World);

            myModel.transform.Rotate(a * Time.deltaTime, b * Time.deltaTime, c * Time.deltaTime);

            yield return new WaitForSeconds(repeat);
        }
    }



    IEnumerator asteroidCheck(float delay, float repeat) {
        yield return new WaitForSeconds(delay);
        while (gameObject.activeSelf == true) {

            // The play area is x in [-150, 260] and z in [-40, 550]; outside it the asteroid is
            // removed with no fragments, explosion or sound.
            if (transform.position.x > 260 || transform.position.x < -150 || transform.position.z > 550 || transform.position.z < -40) {
                destroyAsteroid(Vector3.zero, false, false, false);
            }

            yield return new WaitForSeconds(repeat);
        }
    }


    public void setNewDirection(Vector3 newDirection) {

        // Normalized so velocity alone sets the speed.
        direction = newDirection.normalized;
    }



    // scale the asteroid and collider
    public void scaleAsteroid(float scaleToApply, bool startSpin) {

        scale = scaleToApply;

        transform.GetChild(0).localScale = new Vector3(scale, scale, scale);
        
        // Collider radius is 0.4 * scale, e.g. scale 2.5 gives 1.0.
        GetComponent<CapsuleCollider>().radius = 0.4f * scale;

        GetComponent<CapsuleCollider>().enabled = true;

        // Only plain asteroids of scale 1 or more check tiles; ore asteroids and small fragments
        // never damage tiles.
        if (isGold == false && isMetal == false && isSilicon == false && isIce == false && scale >= 1) {
            StartCoroutine(checkForTile(Random.Range(0.5f, checkForTileRepeat), checkForTileRepeat));
        }

        if (startSpin == true) {
            setSpinValues();
            // Health is 1 * ceil(scale), e.g. scale 2.3 gives 3. It is set only when spin starts,
            // so mining's rescale leaves health unchanged.
            asteroidHealth = baseAsteroidHealth * Mathf.CeilToInt(scale);
        }
    }



    // sets the spin values of the mesh so that the collider of the gameobject is unaffected
    public void setSpinValues() {
  
        if (myModel == null) {
            myModel = transform.GetChild(0).gameObject;
        }
        // first set a random rotation so that not all asteroids spin the same
        myModel.transform.localEulerAngles = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));

        // set spin values to zero
        a = 0f;
        b = 0f;
        c = 0f;

        // set spinning speed
        spin = Random.Range(75f, 125f) / scale;

        // apply spin to a random axes
        r = Random.Range(1, 8);

        if (r == 1 || r == 4 || r == 5 || r == 7) {
            a = spin;
        }
        else if (r == 2 || r == 5 || r == 6 || r == 7) {
            b = spin;
        }
        else if (r == 3 || r == 4 || r == 6 || r == 7) {
            c = spin;
        }
    }

    void OnCollisionEnter(Collision collision) {

        // Only objects named TileMapShield or EnemyShipShield are handled; any other collision is
        // ignored.
        if (collision.transform.name != "TileMapShield" && collision.transform.name != "EnemyShipShield") {
            return;
        }

        if (isColliding == true) {
            return;
        }

        isColliding = true;

        // Shield damage is ceil(4 * scale), e.g. scale 2.3 gives 10. The shield's parent must
        // carry Structures.
        collision.transform.parent.GetComponent<Structures>().updateShieldHP(-Mathf.CeilToInt(asteroidDamage * scale));
        // print notification
        Manager.GetComponent<ManagerParticles>().printNotification(0f, "- " + (Mathf.CeilToInt(asteroidDamage * scale)).ToString(), new Vector3(collision.contacts[0].point.x, 10f, collision.contacts[0].point.z), collision.transform.parent.GetComponent<Structures>().structure[0].structureShieldModeColor);


        IHittable hit = collision.collider.gameObject.GetComponent(typeof(IHittable)) as IHittable;
        if (hit != null && gameObject.activeSelf == true) {
            
            lifetime = 0.75f * scale;
            shotSpeed = 3f;
            impactSize = 0.75f * scale;
            float shieldScale = collision.transform.localScale.x;
            intensity = shieldScale * 4f;
            // Example: scale 1 on a shield of x-scale 2 gives intensity 8, impactSize 0.75 and
            // radius 1 / 4 * 0.75 = 0.1875.
            radius = 1 / (2f * shieldScale) * impactSize;

            
            hit.Add(collision.contacts[0].point, intensity, radius, lifetime, shotSpeed);

            
            Manager.GetComponent<ManagerAudio>().playSoundShieldImpact(collision.contacts[0].point, 1f + scale * 0.1f);
   
        }
        else
        {
            print("null: collider doesn't have shield effect");
        }

        // The asteroid fragments and plays its sound without an explosion effect, whether or not a
        // shield effect was found.
        destroyAsteroid(collision.contacts[0].point, true, false, true);
    }
    


    public void updateAsteroidHP(int amount) {

        // Negative amounts deal damage; at zero or below the asteroid is destroyed with fragments,
        // explosion and sound.
        asteroidHealth = asteroidHealth + amount;

        if (asteroidHealth <= 0) {
            
            destroyAsteroid(transform.position, true, true, true);
        }
    }



    IEnumerator checkForTile(float delay, float repeat) {
        yield return new WaitForSeconds(delay);
        while (gameObject.activeSelf == true) {
            // World x and z are truncated to ints. The TileMap path uses them directly as tile
            // indices.
            asteroidX = (int)transform.position.x;
            asteroidY = (int)transform.position.z;

            if (didAsteroidHitShip(asteroidX, asteroidY, TileMap) == true) {
                damageTileFromAsteroid(asteroidX, asteroidY, TileMap, false);
                damageTileNeighboursFromAsteroid(asteroidX, asteroidY, TileMap);
                destroyAsteroid(transform.position, true, true, true);
            }
            else if (didAsteroidHitShip(asteroidX, asteroidY, EnemyShip) == true) {
                // Enemy tiles are indexed relative to the ship origin, with z shifted by one to
                // match the index math in didAsteroidHitShip.
                damageTileFromAsteroid((int)(asteroidX - EnemyShip.transform.position.x), (int)(asteroidY - (EnemyShip.transform.position.z - 1)), EnemyShip, false);
                damageTileNeighboursFromAsteroid((int)(asteroidX - EnemyShip.transform.position.x), (int)(asteroidY - (EnemyShip.transform.position.z - 1)), EnemyShip);
                destroyAsteroid(transform.position, true, true, true);
            }

            // After the first hit test, later tests come every 6–12 seconds at random.
            yield return new WaitForSeconds(Random.Range(6f, 12f));
        }
    }

    // uses:       the Manager object
    bool didAsteroidHitShip(int x, int y, GameObject ship) {

        if (ship.name == "EnemyShip") {
            // An inactive enemy encounter can never be hit.
            if (Manager.GetComponent<ManagerEncounters>().enemyShipActive == false) {
                return false;
            }
        }

        if (positionIsOverRelevantMap(ship) == true && isWithinShipBounds(ship) == true) {
            // A hit needs a tile with a structure or tile type; empty space lets the asteroid
            // pass.
            if (ship.GetComponent<Tiles>().tiles[(int)(x - ship.transform.position.x), (int)(y - (ship.transform.position.z - 1))].structureType != null ||
                ship.GetComponent<Tiles>().tiles[(int)(x - ship.transform.position.x), (int)(y - (ship.transform.position.z - 1))].tileType != null) {
                    if (ship.name == "EnemyShip") {
                        return true;
                    }
                    // The enemy ship is always hit. For the player ship, chance 0–4 hits on 0 or
                    // when it is at least shipEvade; with shipEvade 3, values 0, 3 and 4 hit, so 3
                    // in 5. An evasion shows a notification and the asteroid flies on.
                    chance = Random.Range(0, 5);
                    if (chance == 0) {
                        return true;
                    }
                    if (chance >= ship.GetComponent<Structures>().structure[0].shipEvade) {
                        return true;
                    }
                    Manager.GetComponent<ManagerParticles>().printNotification(0f, Manager.GetComponent<ManagerOptions>().languageList[619], transform.position, Manager.GetComponent<ManagerResources>().asteroidDefaultColor);
                    return false;
            }
            else {
                return false;
            }
        }
        else {
            return false;
        }
    }

    // uses:       the collider x and z
    bool positionIsOverRelevantMap(GameObject ship) {
        // Strict bounds: x must lie between ship.x and ship.x + 117, and z between ship.z - 1 and
        // ship.z + 139.
        if (transform.position.x > ship.transform.position.x) {
            if (transform.position.x < ship.transform.position.x + 117f) {
                if (transform.position.z > ship.transform.position.z - 1) {
                    if (transform.position.z < ship.transform.position.z + 139f) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    // uses:       tilemap structure array x, y, underground min and max offsets, and the collider x and y and z
    // effects:    returns true if and only if within hull boundaries
    bool isWithinShipBounds(GameObject ship) {
        // Inclusive hull extents maxLeft/maxRight/maxDown/maxUp, offset from the ship origin with
        // z shifted by one as in tile indexing.
        if (transform.position.x >= ship.GetComponent<Structures>().structure[0].maxLeft + ship.transform.position.x) {
            if (transform.position.x <= ship.GetComponent<Structures>().structure[0].maxRight + ship.transform.position.x) {
                if (transform.position.z >= ship.GetComponent<Structures>().structure[0].maxDown + (ship.transform.position.z - 1)) {

                    if (transform.position.z <= ship.GetComponent<Structures>().structure[0].maxUp + (ship.transform.position.z - 1)) {
                        return true;
                    }
                }
            }
        }
        return false;
    }



    void damageTileFromAsteroid(int x, int y, GameObject ship, bool neighbour) {

        // A tile belonging to a structure redirects the coordinates through its structureParts
        // list before damage and job handling.
        if (ship.GetComponent<Tiles>().tiles[x, y].structureType != null && ship.GetComponent<Tiles>().tiles[x, y].structureParts.Count > 0) {
            x = (int)ship.GetComponent<Tiles>().tiles[x, y].structureParts[0].x;
            y = (int)ship.GetComponent<Tiles>().tiles[x, y].structureParts[0].y;
        }

        // A pending job on the tile (toBecome set) is flagged for removal and the ship's jobs are
        // purged before damage.
        if (ship.GetComponent<Tiles>().tiles[x, y].toBecome != null) {
            ship.GetComponent<Tiles>().tiles[x, y].removeJob = true;
            print("removing job from asteroid damage");
            Manager.GetComponent<ManagerJobs>().removeJobs(ship);
        }

        int damage = Mathf.CeilToInt(scale * asteroidDamage);

        if (neighbour == true) {
            // Neighbours take a quarter, rounded up, e.g. scale 3 gives 12 direct and 3 neighbour
            // damage.
            damage = Mathf.CeilToInt(damage * 0.25f);
        }

        // Structure parts show the notification in the structure colour, except HullCorner tiles,
        // which use the tile colour like plain tiles.
        if (ship.GetComponent<Tiles>().tiles[x, y].structureParts.Count > 0 && ship.GetComponent<Tiles>().tiles[x, y].tileType != "HullCorner") {
            Manager.GetComponent<ManagerParticles>().printNotification(0f, "- " + damage.ToString(), Manager.GetComponent<ManagerParticles>().getCenterVectorOfStructure(x, y, ship), ship.GetComponent<Tiles>().tiles[x, y].structureColor);
        }
        else {
            Manager.GetComponent<ManagerParticles>().printNotification(0f, "- " + damage.ToString(), Manager.GetComponent<ManagerParticles>().getCenterVectorOfStructure(x, y, ship), ship.GetComponent<Tiles>().tiles[x, y].tileColor);
        }

        ship.GetComponent<Tiles>().updateTileHP(x, y, -damage, true, true);
    }

    void damageTileNeighboursFromAsteroid(int x, int y, GameObject ship) {
        // Only asteroids of scale 2.5 or more splash onto the four orthogonal neighbours that hold
        // content.
        if (scale < 2.5f) {
            return;
        }

        if (ship.GetComponent<Tiles>().tiles[x - 1, y].structureType != null || ship.GetComponent<Tiles>().tiles[x - 1, y].tileType != null) {
            damageTileFromAsteroid(x - 1, y, ship, true);
        }

        if (ship.GetComponent<Tiles>().tiles[x + 1, y].structureType != null || ship.GetComponent<Tiles>().tiles[x + 1, y].tileType != null) {
            damageTileFromAsteroid(x + 1, y, ship, true);
        }

        if (ship.GetComponent<Tiles>().tiles[x, y - 1].structureType != null || ship.GetComponent<Tiles>().tiles[x, y - 1].tileType != null) {
            damageTileFromAsteroid(x, y - 1, ship, true);
        }

        if (ship.GetComponent<Tiles>().tiles[x, y + 1].structureType != null || ship.GetComponent<Tiles>().tiles[x, y + 1].tileType != null) {
            damageTileFromAsteroid(x, y + 1, ship, true);
        }
    }



    public void mineAsteroid() {
   
        // A coroutine cannot be started on an inactive object, so calls after destruction are
        // dropped here.
        if (gameObject.activeSelf == false) {
            return;
        }

        StartCoroutine(mineAsteroidCoroutine(0f));
    }



    IEnumerator mineAsteroidCoroutine(float delay) {
        yield return new WaitForSeconds(delay);

        float astX = transform.position.x;

        // Each mining tick shrinks scale by 0.05 without reapplying spin or health, and keeps the
        // x position it had before the rescale.
        scaleAsteroid(scale - 0.05f, false);
        transform.position = new Vector3(astX, transform.position.y, transform.position.z);

        
        // Below 0.7 the remnant is destroyed; starting from scale 1 that takes about seven ticks.
        if (scale < 0.7f) {
            destroyAsteroid(transform.position, true, true, true);
        }
    }



    void destroyAsteroid(Vector3 contact, bool fragment, bool explosion, bool sound) {

        if (explosion == true) {
            // Plain asteroids get an ore burst in the default colour plus a size-based explosion:
            // small for scale 1.3–2, medium above 2 up to 3.5, large above 3.5, none below 1.3.
            // Ore asteroids get only a shorter burst in their resource colour.
            if (isGold == false && isMetal == false && isSilicon == false && isIce == false) {
                Manager.GetComponent<ManagerParticles>().startParticleRemotely("AsteroidOreExplosion", contact, 0f, Manager.GetComponent<ManagerResources>().asteroidDefaultColor, 5f, MiscParticles);

                if (scale >= 1.3f && scale <= 2f) {
                    Manager.GetComponent<ManagerParticles>().startParticleRemotely("AsteroidExplosionSmall", contact, 0f, Color.clear, 5f, MiscParticles);
                }
                else if (scale > 2f && scale <= 3.5f) {
                    Manager.GetComponent<ManagerParticles>().startParticleRemotely("AsteroidExplosionMedium", contact, 0f, Color.clear, 5f, MiscParticles);
                }
                else if (scale > 3.5f) {
                    Manager.GetComponent<ManagerParticles>().startParticleRemotely("AsteroidExplosionLarge", contact, 0f, Color.clear, 5f, MiscParticles);
                }
            }
            else {
                if (isMetal == true) {
                    Manager.GetComponent<ManagerParticles>().startParticleRemotely("AsteroidOreExplosion", contact, 0f, Manager.GetComponent<ManagerResources>().resourceMetal, 2f, MiscParticles);
                }
                else if (isGold == true) {
                    Manager.GetComponent<ManagerParticles>().startParticleRemotely("AsteroidOreExplosion", contact, 0f, Manager.GetComponent<ManagerResources>().resourceGold, 2f, MiscParticles);
                }
                else if (isSilicon == true) {
                    Manager.GetComponent<ManagerParticles>().startParticleRemotely("AsteroidOreExplosion", contact, 0f, Manager.GetComponent<ManagerResources>().resourceSilicon, 2f, MiscParticles);
                }
                else if (isIce == true) {
                    Manager.GetComponent<ManagerParticles>().startParticleRemotely("AsteroidOreExplosion", contact, 0f, Manager.GetComponent<ManagerResources>().resourceWater, 2f, MiscParticles);
                }
            }


            Manager.GetComponent<ManagerAudio>().playSoundOreExplosion(contact);
        }



        // Reparented under MiscParticles before fragments are spawned from its position.
        transform.SetParent(MiscParticles.transform);

        // Only asteroids larger than 1.5 split, and fragments inherit the type string. Gold is
        // tested first here.
        if (fragment == true && scale > 1.5f) {
            if (isGold == true) {
                Manager.GetComponent<ManagerEncounters>().createAsteroidFragments(transform.position, scale, "Gold");
            }
            else if (isSilicon == true) {
                Manager.GetComponent<ManagerEncounters>().createAsteroidFragments(transform.position, scale, "Silicon");
            }
            else if (isMetal == true) {
                Manager.GetComponent<ManagerEncounters>().createAsteroidFragments(transform.position, scale, "Metal");
            }
            else if (isIce == true) {
                Manager.GetComponent<ManagerEncounters>().createAsteroidFragments(transform.position, scale, "Ice");
            }
            else {
                Manager.GetComponent<ManagerEncounters>().createAsteroidFragments(transform.position, scale, "Asteroid");
            }
        }

        // Sound volume tier follows scale: loud above 2, medium above 1, quiet otherwise.
        if (sound == true && scale > 2f) {
            Manager.GetComponent<ManagerAudio>().playSoundAsteroidExplosionLoud(contact);
        }
        else if (sound == true && scale > 1f) {
            Manager.GetComponent<ManagerAudio>().playSoundAsteroidExplosionMedium(contact);
        }
        else if (sound == true) {
            Manager.GetComponent<ManagerAudio>().playSoundAsteroidExplosionQuiet(contact);
        }

        // The mining loop is stopped before the object is released so no loop is left attached to
        // a removed asteroid.
        stopMiningSound();

        gameObject.DestroyAPS();
    }


    // returns the asteroid scale
    public float returnScale() {
        return scale;
    }

    // returns the asteroid direction
    public Vector3 returnDirection() {
        return direction;
    }

    public string returnType() {
        // When several flags are set, Metal takes precedence, then Silicon, Gold and Ice.
        if (isMetal == true) {
            return "Metal";
        }
        else if (isSilicon == true) {
            return "Silicon";
        }
        else if (isGold == true) {
            return "Gold";
        }
        else if (isIce == true) {
            return "Ice";
        }
        else {
            return "Asteroid";
        }
    }



    public void createMiningSound() {
       
        if (Manager == null) {
            Manager = GameObject.Find("Manager");
        }

        // A new loop is requested when there is no audio object or the current one is silent or
        // stopped; a stale object is torn down first.
        if (miningAudioObject == null || miningAudioObject.GetComponent<AudioSource>().volume == 0 || miningAudioObject.GetComponent<AudioSource>().isPlaying == false) {
            if (miningAudioObject != null) {
                destroySound();
            }
            Manager.GetComponent<ManagerAudio>().playSoundAsteroidMiningLoop(gameObject);
        }
    }



    public void stopMiningSound() {
        int count = 0;



        // Counts mining lasers whose projectile targets this asteroid; once two or more do, the
        // sound is kept and the method returns.
        foreach (Vector2 laserLocation in TileMap.GetComponent<Structures>().structure[0].miningLaserList) {
            if (TileMap.GetComponent<Tiles>().tiles[(int)laserLocation.x, (int)laserLocation.y].poweredIcon != null && TileMap.GetComponent<Tiles>().tiles[(int)laserLocation.x, (int)laserLocation.y].poweredIcon.GetComponent<Projectile>().returnOre() == transform) {
                count++;
            }

            if (count > 1) {
                return;
            }
        }

        destroySound();

        Manager.GetComponent<ManagerAudio>().removeAsteroidFromAudioList(gameObject);
    }



    void destroySound() {
        if (miningAudioObject != null) {
            miningAudioObject.GetComponent<AudioSource>().Stop();
            miningAudioObject.GetComponent<AudioSource>().loop = false;
            // The source is stopped, unlooped and cleared before release; nulling the reference
            // lets later calls skip the teardown.
            miningAudioObject.GetComponent<AudioSource>().clip = null;

            miningAudioObject.DestroyAPS();
            
            miningAudioObject = null;
        }
    }
}
