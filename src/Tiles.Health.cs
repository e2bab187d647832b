using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Linq;
using Pathfinding;

public partial class Tiles : MonoBehaviour
{
    /// <summary>
    /// Only the mining laser returns early. Every other type gets the colour, width, position and
    /// lifetime ramp below, and an unknown type gets width 0 and a zero offset.
    /// </summary>
    public void updatePoweredParticle(int x, int y, string type)
    {
        if (GetComponent<Tiles>().tiles[x, y].structureType == "SMiningLaser")
        {
            return; //miningLasers have a wider & glowing particle that's drawn as a child within PT_StructureEngineThrustParticle Prefab
        }

        // This start size is applied to every type. The trail's width on screen comes from the x
        // scale set further down.
        float trailWidth = 1.3f;
        // This multiplies engineTrailLifetime to give the final particle lifetime. It stays 1 for
        // MiniEngine and unknown types; for example, an MEngine with lifetime 0.5 ramps to 4 × 0.5
        // = 2.
        float streakScale = 1;

        tiles[x, y].poweredIcon.GetComponent<ParticleSystem>().startSize = trailWidth;

        if(type=="MiniEngine")
        {
            tiles[x, y].poweredIcon.transform.localScale = new Vector3(1, 1, 1);
        }
        else if (type == "SEngine")
        {
            streakScale = 2;
        }
        else if (type == "MEngine")
        {
            streakScale = 4;
        }
        else if (type == "LEngine")
        {
            streakScale = 6;
        }

        float newTrailWidth = getTrailWidth(type);         
        
        Vector3 particlePosition = getTrailPosition(x, y, type);

        // The y position is absolute, while x and z are offset by this ship's position. The extra
        // -1 on z matches the offset used for the streaks and work icons.
        tiles[x, y].poweredIcon.transform.position = new Vector3(particlePosition.x + gameObject.transform.position.x, particlePosition.y, particlePosition.z + gameObject.transform.position.z - 1);
        tiles[x, y].poweredIcon.GetComponent<ParticleSystem>().startColor = structureEngineThrustColor;
        // Only x is scaled, by the per-type width: 1, 2, 3 or 4.5.
        tiles[x, y].poweredIcon.transform.localScale = new Vector3(newTrailWidth, 1, 1);

        float lerpStartLength;

        lerpStartLength = streakScale * Manager.GetComponent<ManagerOptions>().engineTrailLifetime;   
        
        // The layer is chosen from the GameObject's name. A ship with any other name keeps the
        // prefab's layer.
        if (gameObject.name == "EnemyShip")
        {
            tiles[x, y].poweredIcon.layer = 15;
        }
        else if (gameObject.name == "TileMap")
        {
            tiles[x, y].poweredIcon.layer = 13;
        }
            
        // This check comes after poweredIcon has already been used above, so it only guards the
        // coroutine start.
        if (tiles[x, y].poweredIcon != null)
        {
            //smooth instantiation of trail emission
            StartCoroutine(scaleEngineLength(x, y, tiles[x, y].poweredIcon.GetComponent<ParticleSystem>().startLifetime, lerpStartLength, 2));
        }
    }
    /// <summary>
    /// Gives the width of the trail and the streak for each engine type. Unknown types return 0,
    /// which gives a zero-width trail and a streak 2 wide.
    /// </summary>
    float getTrailWidth(string type)
    {
        if (type == "MiniEngine")
        {
            return 1f;
        }
        else if (type == "SEngine")
        {
            return 2f;
        }
        else if (type == "MEngine")
        {
            return 3f;
        }
        else if (type == "LEngine")
        {
            return 4.5f;
        }

        return 0;
    }
    /// <summary>
    /// Gives the trail's local offset from tile (x, y), with y fixed at 3. Unknown types return
    /// Vector3.zero, which puts the trail at the ship's origin rather than at the tile.
    /// </summary>
    Vector3 getTrailPosition(int x, int y, string type)
    {
        if (type == "MiniEngine")
        {
            return new Vector3(x + 0.5f, 3, y - 0.15f);
        }
        else if (type == "SEngine")
        {
            return new Vector3(x + 1, 3, y - 0.15f);
        }
        else if (type == "MEngine")
        {
            return new Vector3(x + 0.5f, 3, y - 0.25f);
        }
        else if (type == "LEngine")
        {
            return new Vector3(x + 1, 3, y - 0.9f);
        }

        return Vector3.zero;
    }
    /// <summary>
    /// Spawns a pooled plane streak behind an engine. It holds full colour for (width + 2) seconds,
    /// then fades to clear over the same length of time; for example, an LEngine waits 6.5 s and
    /// then fades for 6.5 s.
    /// </summary>
    public void createEngineStreak(int x, int y, string type)
    {
        float trailWidth = getTrailWidth(type);
        Vector3 particlePosition = getTrailPosition(x, y, type);
        //create plane emission
        PoolingSystem pS = PoolingSystem.Instance;
        Vector3 newEngineStreakPosition = new Vector3(particlePosition.x + gameObject.transform.position.x, 1, particlePosition.z + (gameObject.transform.position.z - 1));
        // The spawn point's z is pushed back 100 units from the computed position, and the
        // rotation lays the quad flat. Its parent is this ship.
        GameObject planeTrail = pS.InstantiateAPS("EngineStreak", new Vector3(newEngineStreakPosition.x, newEngineStreakPosition.y, newEngineStreakPosition.z - 100), Quaternion.Euler(270, 0, 0), gameObject);

        //APS object has no layer on its own, has to be manually set via objects layer
        if (gameObject.name == "TileMap")
        {
            // The streak gets layer 13 for the TileMap and layer 18 for every other ship, which
            // differs from the 15 used for the enemy powered trail.
            planeTrail.layer = 13;
        }
        else
        {
            planeTrail.layer = 18;
        }
        //set correct length
        planeTrail.transform.localScale = new Vector3(trailWidth + 2, 200, 1);

        //need to recolor so that when we update the color it actually shows up
        GetComponent<Structures>().colorSingleQuadMesh(planeTrail.transform, structureEngineThrustColor);

        //Fade out
        Color[] colorsQuadMesh = new Color[planeTrail.GetComponent<MeshFilter>().mesh.vertices.Length];
        // The colour array is sized from the mesh's vertex count so that every vertex gets the
        // lerped colour. The mesh is read from MeshFilter.mesh, which gives the instance's own
        // copy.
        StartCoroutine(lerpColorUV(trailWidth + 2, planeTrail.GetComponent<MeshFilter>().mesh, colorsQuadMesh, structureEngineThrustColor, Color.clear, trailWidth + 2));

    }
    /// <summary>
    /// Waits for delay, then writes one colour to every vertex each frame until overTime has
    /// passed.
    /// </summary>
    IEnumerator lerpColorUV(float delay, Mesh quadMesh, Color[] colorsQuadMesh, Color source, Color target, float overTime)
    {
        yield return new WaitForSeconds(delay);

        float ElapsedTime = 0.0f;

        while (ElapsedTime < overTime)
        {
            ElapsedTime += Time.deltaTime;

            for(int i=0; i<colorsQuadMesh.Length; i++)
            {
                // ElapsedTime / overTime can go past 1 on the last frame. Color.Lerp clamps t, so
                // the final colour is exactly the target.
                colorsQuadMesh[i] = Color.Lerp(source, target, (ElapsedTime / overTime));
            }

            quadMesh.colors = colorsQuadMesh;

            yield return null;
        }
    }
    /// <summary>
    /// Ramps startLifetime over overTime seconds of Time.fixedTime. poweredIcon is checked every
    /// frame because the tile can be cleared while the ramp is running.
    /// </summary>
    IEnumerator scaleEngineLength(int x, int y, float source, float target, float overTime)
    {
        float startTime = Time.fixedTime;

        while (Time.fixedTime < startTime + overTime)
        {
            if (tiles[x, y].poweredIcon != null)
            {
                tiles[x, y].poweredIcon.GetComponent<ParticleSystem>().startLifetime = Mathf.Lerp(source, target, (Time.fixedTime - startTime) / overTime);
            }

            yield return null;
        }

        //lock to target after loop exits, incase of floating point error
        if (tiles[x, y].poweredIcon != null)
        {
            tiles[x, y].poweredIcon.GetComponent<ParticleSystem>().startLifetime = target;
        }

    }
    /// <summary>
    /// This is the same ramp as scaleEngineLength but drives startSpeed.
    /// </summary>
    IEnumerator scaleEngineSpeed(int x, int y, float source, float target, float overTime)
    {
        float startTime = Time.fixedTime;

        while (Time.fixedTime < startTime + overTime)
        {
            if (tiles[x, y].poweredIcon != null)
            {
                tiles[x, y].poweredIcon.GetComponent<ParticleSystem>().startSpeed = Mathf.Lerp(source, target, (Time.fixedTime - startTime) / overTime);
            }

            yield return null;
        }

        //lock to target after loop exits, incase of floating point error
        if (tiles[x, y].poweredIcon != null)
        {
            tiles[x, y].poweredIcon.GetComponent<ParticleSystem>().startSpeed = target;
        }
    }
    /// <summary>
    /// This is the same ramp but drives startSize. Unlike the other two, it does not snap to target
    /// at the end, so the last value can stop short of it.
    /// </summary>
    IEnumerator scaleTrailSize(int x, int y, float source, float target, float overTime)
    {
        float startTime = Time.fixedTime;

        while (Time.fixedTime < startTime + overTime)
        {
            if (tiles[x, y].poweredIcon != null)
            {
                tiles[x, y].poweredIcon.GetComponent<ParticleSystem>().startSize = Mathf.Lerp(source, target, (Time.fixedTime - startTime) / overTime);
            }

            yield return null;
        }
    }

    /// <summary>
    /// Adds amount to the tile's HP, clamps at max, shows a work bar while the tile is damaged or
    /// has a pending job, and destroys the tile at 0 or below. It can call itself again to pass on
    /// leftover amounts.
    /// </summary>
    public void updateTileHP(int x, int y, int amount, bool explosion, bool fireChance)
    {
        // The coordinates as passed in are kept because the recursive work-step call below must
        // start again from the same tile, not from the main part.
        int oX = x;
        int oY = y;
        // Set once a hit on a full tile has taken its HP down below, so it is not taken twice.
        bool hpChanged = false;

        // Empty cells, with neither a tile nor a structure, are ignored.
        if(tiles[x,y].tileType==null && tiles[x, y].structureType==null)
        {
            return;
        }
        //set active structure part to main part to exhaust its properties (doesn't use child tile's hp to update HP/job priority)
        if (tiles[x, y].structureParts.Count > 1)
        {
            // For multi-tile structures, all HP and job state is kept on structureParts[0], the
            // main part.
            x = (int)tiles[x, y].structureParts[0].x;
            y = (int)tiles[x, y].structureParts[0].y;
        }

        //If we are repairing a structure, check to see if we can AI target
        if(amount < 0)
        {
            if (tiles[x, y].tileHP == tiles[x, y].tileHPMax)
            {
                // HP changes only when there is no pending toBecome or when toBecome is "Remove".
                // The same guard is used again below, so a tile being built keeps its HP here.
                if (checkToBecomeIsNull(x, y) ||tiles[x, y].toBecome == "Remove")
                {
                    tiles[x, y].tileHP = tiles[x, y].tileHP + amount;
                    hpChanged = true;
                    // The tile was at full HP, so its HP now drops below max and the job is
                    // queued.
                    Manager.GetComponent<ManagerJobs>().addJob(x, y, gameObject); //add job to specific Queue 

                    //this structure just finished being destroyed by an enemy
                    if (gameObject.name == "TileMap")
                    {
                        //once this structure's hp was restored, allow it's damage to reach max again
                        tiles[x, y].takenMaxDamage = false;

                        MouseUI mouseUI = DetectionPanel.GetComponent<MouseUI>();
                        bool foundMatchingVerts = false;
                        int uniqueStructureIndex = -1;

                        //verify if a UI tooltip should be opened
                        if (mouseUI.isStructureTooltipActive)
                        {
                            // int.MinValue marks "not found" for both the structure index and the
                            // unique index.
                            int structureIndex = int.MinValue;

                            for (int i = 0; i < GetComponent<Structures>().structure.Length; i++)
                            {
                                if (GetComponent<Structures>().structure[i].structureName.ToString() == mouseUI.structurePartTooltipName)
                                {
                                    structureIndex = i; //found structure index that matches the currently inspected structure

                                    break;
                                }
                            }

                            if (structureIndex != int.MinValue)
                            {
                                //indicates structure part is found
                                uniqueStructureIndex = GetComponent<Structures>().findUniqueStructureIndexWithVertices(structureIndex, mouseUI.structurePartVector2Position.x, mouseUI.structurePartVector2Position.y);
                                //if indicates structure part is found, reopen same structure's tooltip again
                                foundMatchingVerts = uniqueStructureIndex != int.MinValue;
                            }

                            if(foundMatchingVerts)
                            {
                                // The tooltip is reopened only if it belongs to this exact
                                // structure instance, matched by both its structure index and its
                                // unique index.
                                if(GetComponent<Structures>().structureUIDList[tiles[x, y].uIDIndex].structureIndex == structureIndex && GetComponent<Structures>().structureUIDList[tiles[x, y].uIDIndex].index == uniqueStructureIndex)
                                {
                                    //this structure part was just repaired after the StructureInformation Window was openened, so we need to open it again
                                    mouseUI.openStructurePartsMenu(mouseUI.structurePartTooltipName, mouseUI.structurePartVector2Position.x, mouseUI.structurePartVector2Position.y, "struct dmg is 0 but toBe null and tile map");
                                }
                            }
                        }
                    }
                }
            }
        }

        //subtract or add amount from tile structure HP
        if ((checkToBecomeIsNull(x, y) ||tiles[x, y].toBecome == "Remove") && !hpChanged)
        {
            tiles[x, y].tileHP = tiles[x, y].tileHP + amount;
        }

        //supplement structure's "virtual bar" HP value to accurate indicate total structure HP loss
        if (tiles[x, y].tileHP < 0)
        {
            // A negative tileHP, meaning damage past zero, is also passed to the armor total, so
            // the total reflects the full loss.
            GetComponent<Structures>().updateArmorHP(tiles[x, y].tileHP);
        }

        //this repair was just for a structure part with fire
        if(amount < 0 && tiles[x, y].structureType==null)
        {
            // The structure total is used when the tile is burning, and the armor total otherwise.
            if(tiles[x, y].fireValue > 0)
            {
                GetComponent<Structures>().updateStructureHP(amount);
            }
            else
            {
                GetComponent<Structures>().updateArmorHP(amount);
            }
        }

        //stop adding HP or removing HP when a tile reaches its MAX / MIN values
        if (tiles[x, y].tileHP >= tiles[x, y].tileHPMax && checkToBecomeIsNull(x, y))
        {
            // HP is clamped here, so HP never stays above max once there is no pending job.
            tiles[x, y].tileHP = tiles[x, y].tileHPMax;

            //check to see if anything is being repaired
            if (checkToBecomeIsNull(x, y))
            {
                //job is done, remove from Queue
                Manager.GetComponent<ManagerJobs>().removeJob(x, y, gameObject);
            }

            if (tiles[x, y].structureType == null)
            {
                updateTileDamageVisual(x, y, "on repair reached max HP");
                updateTileMesh("Structures");
            }

            // Wear resets only when the tile reaches full HP.
            tiles[x, y].wearValue = 0;

            //remove any work icon if there is one
            if (tiles[x, y].pointsIcon != null)
            {
                // The icon goes back to the pool and the reference is cleared, so the null check
                // further down creates a new icon next time.
                tiles[x, y].pointsIcon.DestroyAPS(); ;
                tiles[x, y].pointsIcon = null;
            }
        }
        else if (tiles[x, y].tileHP > 0 && (tiles[x, y].tileHP < tiles[x, y].tileHPMax || tiles[x, y].toBecome != "Remove" && tiles[x, y].toBecome !=null) || tiles[x, y].toBecome != "Remove" && tiles[x, y].toBecome != null)
        {
            //structure is being repaired, substract hp per second
            if (tiles[x, y].toBecome != "Remove" && tiles[x, y].toBecome != null)
            {
                //first completed step can be 1 wood off the HPMax
                if (tiles[x, y].workValue > 0)
                {
                    // workValue is read before workJob runs, because workJob consumes it. The
                    // difference left afterwards is what remains for the next step.
                    float hpToLose = tiles[x, y].workValue;

                    Manager.GetComponent<ManagerJobs>().workJob(x, y, amount, gameObject); //if work is larger than amount we hit that structure with, the actual amount of adjusted is whats left in work up to 'amount'
                    // For example, with amount 10 and workValue 4, the leftover passed on is 6.
                    amount -= (int)hpToLose; //leftover amount that wasnt able to be used to repair the first work step
                }

                //do this to repair the structure with the rest of (amount)
                if (tiles[x, y].workValue <= 0 && amount != 0)
                {
                    // Once the current work step is used up, the job is removed and rebuilt. The
                    // call then restarts from the original coordinates with the leftover amount
                    // and returns, so the code below never runs on old step state.
                    tiles[x, y].removeJob = true;
                    Manager.GetComponent<ManagerJobs>().removeJobs(gameObject); //adjust crew by the new workValue for #of crew needed protocol
                    updateTileMesh("All"); //add a new icon for the new workstep
                    updateTileHP(oX, oY, amount, explosion, fireChance);
                    return;
                }
            }
            else if (tiles[x, y].structureType == null)
            {
                updateTileDamageVisual(x, y, "on tileDamageHP where tBe is null");
                updateTileMesh("Structures");
            }

            //only show new work status icons for top left tiles or obstacles
            if (tiles[x, y].structureType != null && tiles[x, y].pointsIcon == null)
            {
                //workbar icon
                PoolingSystem pS = PoolingSystem.Instance;

                //what parent to add it to?
                if(gameObject.name=="EnemyShip")
                {
                    // Work bars go under a separate parent for the enemy ship and for the player's
                    // ship. They are placed at the parent's height, on the same x and z offsets as
                    // the tile.
                    tiles[x, y].pointsIcon = pS.InstantiateAPS("RepairIconPrefab", new Vector3(x + transform.position.x, workIconParentEnemy.transform.position.y, y + (transform.position.z - 1)), transform.rotation, workIconParentEnemy); //adds to last place in Hierarchy
                }
                else
                {
                    tiles[x, y].pointsIcon = pS.InstantiateAPS("RepairIconPrefab", new Vector3(x + transform.position.x, workIconParent.transform.position.y, y + (transform.position.z - 1)), transform.rotation, workIconParent); //adds to last place in Hierarchy
                }
                
                if (tiles[x, y].structureType != null)
                {
                    Manager.GetComponent<MouseUI>().resizeAndPositionStructureIcon(tiles[x, y].pointsIcon, tiles[x, y].structureParts.Count, tiles[x, y].structureType, (int)tiles[x, y].structureParts[0].z);
                }
                else
                {
                    Manager.GetComponent<MouseUI>().resizeAndPositionStructureIcon(tiles[x, y].pointsIcon, 1, tiles[x, y].tileType, 0);
                }
                
                // The bar's tint always comes from structure[0] of the TileMap, at 75% alpha,
                // whichever ship the tile belongs to.
                tiles[x, y].pointsIcon.transform.GetChild(0).GetComponent<Image>().color = adjustColorTransparency(TileMap.GetComponent<Structures>().structure[0].structureBar, 0.75f);
            }

            //only update icons for top left tiles or obstacles
            if (tiles[x, y].structureType != null)
            {
                // The fill is HP divided by max; for example, 30 / 120 gives 0.25. The float casts
                // stop the result from being rounded down to 0 by integer division.
                tiles[x, y].pointsIcon.transform.GetChild(0).GetComponent<Image>().fillAmount = (float)tiles[x, y].tileHP / (float)tiles[x, y].tileHPMax;
            }
        }

        //particle explosion and removal of structures when they reach 0 hp
        else if (tiles[x, y].tileHP <= 0) //do not remove tiles outside of if statement
        {
            tiles[x, y].isBeingWorked = false;
            tiles[x, y].myWorkUniqueCrewReference = null;

            //no repair UI Should be sown on the UI bar
            tiles[x, y].myBedUniqueCrewReference = null;

            //turn OFF available job when crew cant work on it
            tiles[x, y].wasPowered = false; //setting to off should only ever be nested within check to turn it to true

            //only one particle explosion accross multiple structure gaming object sizes
            if (tiles[x, y].structureType == "FloorMarking" || tiles[x, y].structureType == "HullMarking")
            {
                // Marking structures never explode, even when the caller asked for an explosion.
                explosion = false;
            }

            //nobody repaired an originally unpowered structure, so dont set unpowered random floors on fire
            if (tiles[x, y].isPowered == false)
            {
                // Destroying an unpowered tile never starts a fire.
                fireChance = false; 
            }

            //accelerate tile & armor update if the tile had HP remaining, happens only if the tile was fireHP / not structHP
            bool accelerateHP = false;
            int carryHP = 0;

            if (tiles[x, y].tileType != null && tiles[x, y].structureType != null)
            {
                accelerateHP = true;

                //tile destroyed, but remaining outgoing hp skips it and damaged next one
                carryHP = tiles[x, y].tileHP;
            }

            // Pooled icons, particles and trails are returned before completeJob removes the
            // structure, so none are left orphaned.
            clearTileGameObjects(x,y);

            //clear weapon target line & status values
            if (Manager.GetComponent<MouseUI>().isWeapon(x, y, gameObject, false))
            {
                tiles[x, y].isShooting = false;
                updateTargetLine(x, y, "tile destroyed"); //line will still be present if tile hp not 0                             
                DetectionPanel.GetComponent<MouseUI>().clearTargetLines("tile destroyed"); //clears all other target lines and buttons
            }

            if(tiles[x, y].structureType==null) //only trigger on armor tiles
            {
                if (explosion)
                {
                    Manager.GetComponent<ManagerParticles>().startParticleRemotely("TileExplosion", new Vector3(x + 0.5f + transform.position.x, 0, y + 0.5f + (transform.position.z - 1)), 0, GetComponent <Structures>().structure[0].structureHullColor, 8f, MiscParticles);
                    Manager.GetComponent<ManagerAudio>().playSoundTileExplosion(new Vector3(x + 0.5f + transform.position.x, 0, y + 0.5f + (transform.position.z - 1))); //play sound at structure location
                }

                //stop fire
                if(tiles[x, y].fireValue>0)
                {
                    tiles[x, y].fireValue = 0;
                    updateFire(x, y);
                }
            }
            else
            {
                foreach (Vector2 sP in tiles[x, y].structureParts)
                {
                    //dont let fire play on top of explosion particle
                    Color particleFireColor = Color.white;

                    // The explosion uses the structure's colour only when there is no pending
                    // toBecome. A tile with a pending build explodes in white.
                    if (tiles[x, y].toBecome == null)
                    {
                        particleFireColor = tiles[x, y].structureColor;
                    }

                    //tile explosion particle
                    if (explosion)
                    {
                        Manager.GetComponent<ManagerParticles>().startParticleRemotelyWithChild("TileExplosion", new Vector3((int)sP.x + 0.5f + transform.position.x, 0, (int)sP.y + 0.5f + (transform.position.z - 1)), 0, particleFireColor, 8f, 1, MiscParticles);

                        if (tiles[x, y].isPowered)
                        {
                            // Powered structures switch the accent colour to their mode colour at
                            // full alpha. The base explosion above has already used the earlier
                            // colour.
                            particleFireColor = adjustColorTransparency(getModeColor(tiles[x, y].structureType), 1.0f);
                        }

                        Manager.GetComponent<ManagerParticles>().startParticleRemotely("TileExplosionAccent", new Vector3((int)sP.x + 0.5f + transform.position.x, 0, (int)sP.y + 0.5f + (transform.position.z - 1)), 0, particleFireColor, 8f, MiscParticles);
                        // The sound plays once per part, but always at the main part's position.
                        Manager.GetComponent<ManagerAudio>().playSoundTileExplosion(new Vector3(x + 0.5f + transform.position.x, 0, y + 0.5f + (transform.position.z - 1))); //play sound at structure location
                    }

                    //random floors catch on fire
                    if (tiles[(int)sP.x,(int)sP.y].tileType=="Floor" && fireChance && !GetComponent<Structures>().selfDestructCheck && tiles[(int)sP.x, (int)sP.y].tileType != null)
                    {
                        // Random.Range with ints excludes the maximum, so the size is 1 to 3 and
                        // the roll is 1 to 100.
                        int fireSize = UnityEngine.Random.Range(1, 4);
                        // A roll above 70 gives 30 of 100 outcomes, which is the 30% fire chance.
                        int randomRoll = UnityEngine.Random.Range(1, 101);
                        string fireSizeString = "Small";

                        //type of fire
                        if (fireSize == 2)
                        {
                            fireSizeString = "Medium";
                        }
                        else if (fireSize == 3)
                        {
                            fireSizeString = "Large";
                        }

                        //only 30% chance to catch fire, cull randoms that shouldnt be on fire             
                        if (randomRoll>70)
                        {
                            startFire((int)sP.x, (int)sP.y, fireSizeString);
                        }                   
                    }
                    //clear Floor Fire the structure above it catches fire
                    else if (tiles[(int)sP.x, (int)sP.y].tileType != "Floor" && tiles[(int)sP.x, (int)sP.y].fireValue>0)
                    {
                        tiles[(int)sP.x, (int)sP.y].fireValue = 0;
                        updateFire((int)sP.x, (int)sP.y);
                    }
                }
            }

            //hide selection menu before it destroy's itself
            if (gameObject.name == "TileMap" && DetectionPanel.GetComponent<MouseUI>().selectedStructures.Count == 1 && DetectionPanel.GetComponent<MouseUI>().isSelectionMenuActive)
            {
                if (DetectionPanel.GetComponent<MouseUI>().checkIfGhost()) //close selection menu if there is a ghost structure queued to be placed
                {
                    DetectionPanel.GetComponent<MouseUI>().hideSelectedMenu(true, true, "1selected menu open, 1object selected");
                }
            }

            if (gameObject.name == "EnemyShip")
            {
                if (GetComponent<Tiles>().tiles[x, y].structureParts.Count > 1)
                {
                    // The enemy ship records destroyed tiles by the main part's position, so a
                    // multi-tile structure is recorded once per destruction.
                    GetComponent<Structures>().structure[0].destroyedTiles.Add(new Vector2(GetComponent<Tiles>().tiles[x, y].structureParts[0].x, GetComponent<Tiles>().tiles[x, y].structureParts[0].y));
                }
                else
                {
                    GetComponent<Structures>().structure[0].destroyedTiles.Add(new Vector2(x, y));
                }
            }

            //prepare tile to be removed
            tiles[x, y].toBecome = "Remove";

            //remove structures in the function
            Manager.GetComponent<ManagerJobs>().completeJob(x, y, gameObject, false, true);
            
            Camera.main.GetComponent<ManagerCamera>().shakeCamera(0.25f, 1.5f, gameObject);

            //If this structure had remaining hp, resart this function with the prior x,y, to pass the remainng HP amount to the next structure
            if(accelerateHP)
            {
                // This is called with explosion and fire turned off, so the carried overflow does
                // not repeat the effects.
                updateTileHP(x, y, carryHP, false, false);
            }
        }

        

        // The selected-tile HP text is refreshed only when exactly one structure is selected and
        // it is this one, compared by its main-part coordinates.
        if (gameObject.name == "TileMap" && DetectionPanel.GetComponent<MouseUI>().selectedStructures.Count == 1 && DetectionPanel.GetComponent<MouseUI>().isSelectionMenuActive)
        {
            if (DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].x == x && DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].y == y)
            {
                GameObject tHPT = GameObject.Find("TileHPSelectedText");
                if(tHPT!=null)
                {
                    tHPT.transform.GetChild(0).GetComponent<Text>().text = tiles[x, y].tileHP + " / " + tiles[x, y].tileHPMax;
                }
            }
        }

        //operate the UI bar graphics and text if this structure does not have 0 HP, remove structure if its not refreshing next update loop due to fireValue only, not structure HP 
        updateStructurePanel(x, y, gameObject, "updateTileHp");
    }
    public void updateTileRepairBar(int x, int y) //used on a limited basis to sync armor tiles hp that are using the spacecraft (conveyor) structure this has an icon, but can be using any other structure, future considerations
    {
        //spawn UI on ANY structure that has HP below max, dont check isBeingWorked since if another crew CHANGES their tasks elsewhere, they'd never spawn repair task bar
        if (tiles[x, y].structureType != null && tiles[x, y].pointsIcon == null && tiles[x, y].tileHP < tiles[x, y].tileHPMax)
        {
            //workbar icon
            PoolingSystem pS = PoolingSystem.Instance;

            //what parent to add it to?
            if (gameObject.name == "EnemyShip")
            {
                tiles[x, y].pointsIcon = pS.InstantiateAPS("RepairIconPrefab", new Vector3(x + transform.position.x, workIconParentEnemy.transform.position.y, y + (transform.position.z - 1)), transform.rotation, workIconParentEnemy); //adds to last place in Hierarchy
            }
            else
            {
                tiles[x, y].pointsIcon = pS.InstantiateAPS("RepairIconPrefab", new Vector3(x + transform.position.x, workIconParent.transform.position.y, y + (transform.position.z - 1)), transform.rotation, workIconParent); //adds to last place in Hierarchy
            }

            if (tiles[x, y].structureType != null)
            {
                Manager.GetComponent<MouseUI>().resizeAndPositionStructureIcon(tiles[x, y].pointsIcon, tiles[x, y].structureParts.Count, tiles[x, y].structureType, (int)tiles[x, y].structureParts[0].z);
            }
            else
            {
                Manager.GetComponent<MouseUI>().resizeAndPositionStructureIcon(tiles[x, y].pointsIcon, 1, tiles[x, y].tileType, 0);
            }

            tiles[x, y].pointsIcon.transform.GetChild(0).GetComponent<Image>().color = adjustColorTransparency(TileMap.GetComponent<Structures>().structure[0].structureBar, 0.75f);
        }

        //sync the spacecraft respawned structure icon's hp between instance changes
        if (tiles[x, y].structureType != null && tiles[x, y].pointsIcon != null)
        {
            // Keeps an existing bar's fill in step with HP, even when no bar was created above.
            tiles[x, y].pointsIcon.transform.GetChild(0).GetComponent<Image>().fillAmount = (float)tiles[x, y].tileHP / (float)tiles[x, y].tileHPMax;
        }
    }

    public int returnPlantHigh()
    {
        return plantHigh;
    }
    public int returnPlantMax()
    {
        return plantMax;
    }

    /// <summary>
    /// Returns every pooled object a tile owns to the pool and nulls each reference, so repeated
    /// calls are harmless and later null checks skip them.
    /// </summary>
    public void clearTileGameObjects(int x, int y)
    {
        //remove any work/job ui menu or target icon if there is one
        if (tiles[x, y].pointsIcon != null)
        {
            tiles[x, y].pointsIcon.DestroyAPS();
            tiles[x, y].pointsIcon = null;
        }

        //target ui
        if (tiles[x, y].targettingIcon != null)
        {
            tiles[x, y].targettingIcon.DestroyAPS();
            tiles[x, y].targettingIcon = null;
        }

        //remove particles
        if (tiles[x, y].heatVentParticle != null)
        {
            tiles[x, y].heatVentParticle.DestroyAPS();
            tiles[x, y].heatVentParticle = null;
        }

        //remove LaserWeapon/Target line particles
        if(GetComponent<Tiles>().tiles[x, y].targetLine != null)
        {
            GetComponent<Tiles>().tiles[x, y].targetLine.DestroyAPS();
            GetComponent<Tiles>().tiles[x, y].targetLine = null;
        }

        //stop any emission trails structures may have, for example Engines, Mining Lasers Type Weapons
        if (GetComponent<Tiles>().tiles[x, y].poweredIcon != null)
        {
            // A mining laser's trail holds a Projectile that is shut down first, before the
            // generic release below.
            if(tiles[x,y].structureType=="SMiningLaser")
            {
                tiles[x, y].poweredIcon.GetComponent<Projectile>().destoryMiningLaser("on job complete");
            }

            // The reference is checked again before the pool release, so nothing is called on a
            // reference cleared by the step above.
            if (GetComponent<Tiles>().tiles[x, y].poweredIcon != null)
            {
                //failsafe: Always destroy the powered trail
                GetComponent<Tiles>().tiles[x, y].poweredIcon.DestroyAPS();
                GetComponent<Tiles>().tiles[x, y].poweredIcon = null;
            }
        }
    }
}
