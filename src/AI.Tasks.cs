/*
 * Runs one step of a crew member's task state machine. checkDistance reads the string aiTask
 * together with flags such as isWorking, isManual, isDead and inSpace, and turns the job
 * reference's world position into ship tile indices. It then either moves the task forward, with
 * arrival turning each Heading state into its working state and counters pacing meals, drinks,
 * sleep and healing, or resets the crew member to idle and asks for a new job. Tiles on the ship
 * and the alert flags on structure[0] are shared with other crew, so the unique-ID fields on a
 * tile decide whether this crew member still owns its target. A coroutine repeats the job search
 * while the object stays active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using Pathfinding.RVO;

public partial class AI : MonoBehaviour
{
    /// <summary>
    /// Each call re-checks that the current task is still valid and does one unit of its work.
    /// Branch order matters: a dead body on an empty tile is handled first, then the end and start
    /// of a black alert, then exactly one task branch. If no task branch accepts the state, the
    /// fallback at the end resets the crew member and searches for a job.
    /// </summary>
    public void checkDistance()
    {
        // Only a body still aboard is handled here. The tile index comes from the world position
        // minus the ship origin, with z shifted by one: a ship at (10, 0, 20) and a body at (15.4,
        // 0, 24.7) give tile (5, 5), because the cast truncates 5.4 and 5.7.
        if (isDead && inSpace == false)
        {
            // A null tileType means nothing is built under the body, so the body is sent out
            // through exitAirlock instead of staying on that tile.
            if (myShip.GetComponent<Tiles>().tiles[(int)(transform.position.x - myShip.transform.position.x), (int)(transform.position.z - (myShip.transform.position.z - 1))].tileType == null)
            {
                // The tile's deadValue counts bodies lying on it. The clamp below keeps a stray
                // extra decrement from leaving it negative.
                myShip.GetComponent<Tiles>().tiles[(int)(transform.position.x - myShip.transform.position.x), (int)(transform.position.z - (myShip.transform.position.z - 1))].deadValue--;
                if (myShip.GetComponent<Tiles>().tiles[(int)(transform.position.x - myShip.transform.position.x), (int)(transform.position.z - (myShip.transform.position.z - 1))].deadValue < 0)
                {
                    myShip.GetComponent<Tiles>().tiles[(int)(transform.position.x - myShip.transform.position.x), (int)(transform.position.z - (myShip.transform.position.z - 1))].deadValue = 0;
                }
                // The utility reference is cleared to the null location before exitAirlock, and
                // the early return skips all task logic for the body this step.
                myUtilityReference = myNullLocation;
                exitAirlock();
                return;
            }
        }

        // A crew member who left the ship only because of a black alert is called back once the
        // alert ends. Manual crew and crew still working are left alone.
        if (aiTask == "LeavingShip" && isManual == false && isWorking == false && myShip.GetComponent<Structures>().structure[0].blackAlert == false)
        {
            resetToIdle("black alert ended");
            // This re-runs the whole check in the same step so the state left by the reset is
            // evaluated at once. It re-enters this block only if aiTask is still LeavingShip after
            // the reset.
            checkDistance();
        }

        // When a black alert starts, every non-manual crew member who is aboard and not already
        // leaving or in an airlock drops their task and heads out. This needs at least one valid
        // airlock.
        if (myShip.GetComponent<Structures>().structure[0].blackAlert == true && atLeastOneValidAirlock(true) == true && inSpace == false && aiTask != "LeavingShip" && isManual == false && aiTask != "Airlock")
        {
            resetToIdle("black alert start");
            leaveShip();
            moveToTarget();
        }
        else
        {
            // Only these busy states are checked further. An idle crew member who is not manual
            // falls through with nothing done this step.
            if (isWorking == true || isPersonal == true || isManual == true || isCleaning == true || aiTask == "ReturnToShip" || aiTask == "Airlock" || (aiTask == "LeavingShip" && myShip.GetComponent<Structures>().structure[0].blackAlert == true))
            {
                // x and y are class fields, so the tile indices computed here are also seen by the
                // helper checks called below. The formula is the same as the body case: a job at
                // (15.4, 0, 24.7) on a ship at (10, 0, 20) gives tile (5, 5).
                x = (int)(myJobReference.x - myShip.transform.position.x);
                y = (int)(myJobReference.z - (myShip.transform.position.z - 1));

                // These prints appear only when debugLog is set. They show the tile being checked
                // and the results of the fire and personal checks.
                if(debugLog == true)
                {
                    print("*****");
                    print(aiName + " checking " + x + " , " + y);
                    print("aiTask: " + aiTask);
                    print("anyPartOnFire " + anyPartOnFire(x, y));
                    print("personal " + personalCheckForWork());
                    print("*****");
                }

                // A vocation stays valid only while its tile is workable, powered, at full health,
                // not leaking past leakValueOK, of the same structure type as myVocationType, and
                // still assigned to this uniqueID. While heading there a path must exist. While
                // working, the crew member must stand on a walkable tile within 0.9 of the target,
                // except a Captain, who skips both the walkability and distance checks.
                if (((aiTask == "HeadingToVocation" && isPathPossible(transform.position, myCurrentTarget, "heading to vocation check")) || (aiTask == "WorkingVocation" && (positionIsWalkable(transform.position) == true || aiType == "Captain") && (Vector3.Distance(transform.position, myCurrentTarget) < 0.9f || aiType == "Captain")))
                    && goodStatus(x, y, true) == true && isFullTileHealth(x, y) == true && personalCheckForWork() == true && myShip.GetComponent<Tiles>().tiles[x, y].isWorkable == true && myVocationType == myShip.GetComponent<Tiles>().tiles[x, y].structureType && myShip.GetComponent<Tiles>().tiles[x, y].isPowered == true && uniqueID == myShip.GetComponent<Tiles>().tiles[x, y].myWorkUniqueCrewReference && leakValueOK(x, y) == true)
                {
                    // Arrival within 0.9 switches HeadingToVocation to WorkingVocation and does
                    // the first unit of work in the same step.
                    if (aiTask != "WorkingVocation" && Vector3.Distance(transform.position, myCurrentTarget) < 0.9f)
                    {
                        if (aiTask == "HeadingToVocation")
                        {
                            aiTask = "WorkingVocation";
                            workVocation(x, y);

                            // The crew member faces the job: Right when the job's x is greater
                            // than their own, otherwise Left. The two conditions cannot both hold.
                            if (myJobReference.x > transform.position.x)
                            {
                                moveDirection = "Right";
                            }

                            if (myJobReference.x <= transform.position.x)
                            {
                                moveDirection = "Left";
                            }

                            updateCharacterTexture();
                        }
                    }
                    else if (aiTask == "WorkingVocation")
                    {
                        // Each later check while working adds one more unit of vocation work.
                        workVocation(x, y);
                    }
                    else
                    {
                        moveToTarget();
                    }
                }
                else if (aiTask == "Eating")
                {
                    // countFood paces the meal: food is only applied once the counter reaches
                    // addNum, and the counter then returns to zero.
                    countFood++;

                    int addNum = 2;
                    int nutritionNum = 60;

                    // A chair or table sets myUtilityReference, while the floor leaves it at the
                    // null location. On the floor the meal takes 6 checks instead of 2, and
                    // nutrition starts from 40 plus endurance instead of 60.
                    if (myUtilityReference.x == myNullLocation.x)//if floor chosen, decrease speed and nutrition
                    {
                        addNum = 6;
                        nutritionNum = 40 + aiSkillEndurance;
                    }

                    if (countFood >= addNum)
                    {
                        countFood = 0;
                        // Endurance is added again here. With endurance 5, a seated meal gives 65
                        // food and a floor meal gives 40 + 5 + 5 = 50.
                        updateFood(nutritionNum + aiSkillEndurance);
                        updateEnergy(5);
                        updateHealth(5, false, false);

                        // Mood after eating is 8 at a table, 4 on a chair without a table, and -1
                        // on the floor.
                        int mood = 0;

                        //if chair was not null give a bit of mood back
                        if (myUtilityReference.x != myNullLocation.x)
                        {
                            // The chair is released before the table check, so another crew member
                            // can claim it once this meal is done.
                            clearChair();

                            if (tableCheck((int)myUtilityReference.x, (int)myUtilityReference.z) == true)
                            {
                                mood = 8;
                                print(aiName + " ate at table");
                            }
                            else
                            {
                                mood = 4;
                                print(aiName + " ate at chair");
                            }
                        }
                        else
                        {
                            mood = -1;
                        }

                        // This clears isChairTaken on the ship-relative tile of myCurrentTarget.
                        myShip.GetComponent<Tiles>().tiles[(int)(myCurrentTarget.x - myShip.transform.position.x), (int)(myCurrentTarget.z - (myShip.transform.position.z - 1))].isChairTaken = false;

                        // The reset comes before the mood update and the job search, so
                        // checkForJob starts from an idle state.
                        resetToIdle("Eating done");

                        updateMoral(mood);

                        checkForJob("eating");

                    }
                    else
                    {
                        // While the meal is still counting, the eating sound replays on each
                        // check, but only for the ship object named TileMap.
                        if(myShip.name == "TileMap")
                        {
                            Manager.GetComponent<ManagerAudio>().playSoundEat(this.gameObject.transform.position);
                        }                       
                    }
                }
                else if (aiTask == "Drinking")
                {
                    // With addNum 1 a drink finishes on the first check after arrival and adds 60
                    // plus endurance water.
                    countWater++;

                    int addNum = 1;
                    int nutritionNum = 60;

                    if (countWater >= addNum)
                    {
                        countWater = 0;
                        updateWater(nutritionNum + aiSkillEndurance);
                        updateEnergy(2);
                        updateHealth(1, false, false);
                        resetToIdle("Drinking done");
                        checkForJob("Drinking");
                    }
                }
                else if (aiTask == "HeadingToEat" && isPathPossible(transform.position, myCurrentTarget, "heading to target") == true)
                {
                    // The target's height is replaced with pathfindingHeight so that only
                    // horizontal distance decides arrival within 0.9.
                    if (Vector3.Distance(transform.position, new Vector3(myCurrentTarget.x, pathfindingHeight, myCurrentTarget.z)) < 0.9f)
                    {
                        aiTask = "Eating";

                        updateCharacterTexture();

                        if(myShip.name == "TileMap")
                        {
                            Manager.GetComponent<ManagerAudio>().playSoundEat(this.gameObject.transform.position);
                        }      
                    }
                    else
                    {
                        moveToTarget();
                    }
                }
                else if (aiTask == "HeadingToFood" && (atLeastOneValidFood() == true && isPoweredAndBuilt(x, y) == true && myShip.GetComponent<Structures>().structure[0].reservesFood >= foodRequirement && isPathPossible(transform.position, myCurrentTarget, "heading to target") == true))
                {
                    if (Vector3.Distance(transform.position, new Vector3(myCurrentTarget.x, pathfindingHeight, myCurrentTarget.z)) < 0.9f)
                    {
                        aiTask = "HeadingToEat";
                        
                        // The food is taken on arrival at the source, before eating, and the
                        // reserve check above keeps the reserve at or above zero. The floating
                        // amount appears only on the TileMap ship, next to the adjacent Food
                        // structure.
                        Manager.GetComponent<ManagerResources>().updateResourceReserves("Food", -foodRequirement, myShip, "ai took food");

                        if (myShip.name == "TileMap")
                        {
                            Manager.GetComponent<ManagerParticles>().printNotification(0.0f, "- " + foodRequirement.ToString(), findAdjacentType((int)myCurrentTarget.x, (int)myCurrentTarget.z, "Food"), myShip.GetComponent<Structures>().structure[0].structurePlantColor);
                        }

                        updateCharacterTexture();

                        //Rather than moving to the "food tile" use the find best location for eating to pick the exact spot after taking food
                        myCurrentTarget = pickBestLocationforEating();

                        moveToTarget();
                    }
                    else
                    {
                        moveToTarget();
                    }
                }
                else if (aiTask == "HeadingToWater" && (atLeastOneValidWater() == true && isPoweredAndBuilt(x, y) == true && myShip.GetComponent<Structures>().structure[0].reservesWater >= waterRequirement && isPathPossible(transform.position, myCurrentTarget, "heading to target") == true))
                {
                    if (Vector3.Distance(transform.position, new Vector3(myCurrentTarget.x, pathfindingHeight, myCurrentTarget.z)) < 0.9f)
                    {
                        aiTask = "Drinking";
                        
                        // The water reserve is reduced by waterRequirement, then the drink sound
                        // and floating amount play on the TileMap ship only.
                        Manager.GetComponent<ManagerResources>().updateResourceReserves("Water", -waterRequirement, myShip, "ai took water");
                        
                        if(myShip.name == "TileMap")
                        {
                            Manager.GetComponent<ManagerAudio>().playSoundDrink(this.gameObject.transform.position);
                        }        

                        if (myShip.name == "TileMap")
                        {
                            Manager.GetComponent<ManagerParticles>().printNotification(0.0f, "- " + waterRequirement.ToString(), findAdjacentType((int)myCurrentTarget.x, (int)myCurrentTarget.z, "WaterCooler"), myShip.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor);
                        }

                        updateCharacterTexture();
                    }
                    else
                    {
                        moveToTarget();
                    }
                }
                else if (aiTask == "HeadingToHealthPad" && (atLeastOneValidHealthPad() == true && isPoweredAndBuilt(x, y) == true && isPathPossible(transform.position, myCurrentTarget, "heading to target") == true && goodStatus(x, y, true) == true))
                {
                    if (Vector3.Distance(transform.position, myCurrentTarget) < 0.9f)
                    {
                        aiTask = "Healing";

                        // The pad tile is marked as occupied and redrawn in its healing look, and
                        // countHeal starts again from zero.
                        myShip.GetComponent<Tiles>().tiles[x, y].isCurrentlyStationed = true;
                        myShip.GetComponent<Tiles>().updateTexture(x, y, false, "healing");

                        countHeal = 0;

                        updateCharacterTexture();

                    }
                    else
                    {
                        moveToTarget();
                    }
                }
                else if (aiTask == "Healing" && goodStatus(x, y, true) == true && isPoweredAndBuilt(x, y) == true)
                {
                    // Each healing check adds 3 health. Healing stops only when aiHealth reaches
                    // aiHealthMax or when the pad check above fails and the fallback resets the
                    // task.
                    countHeal++;

                    updateHealth(3, false, false);

                    if (aiHealth >= aiHealthMax)
                    {
                        resetToIdle("just healed");
                        // The pad tile is redrawn after the reset so that its healing look is
                        // refreshed once the patient leaves.
                        myShip.GetComponent<Tiles>().updateTexture(x, y, false, "healing");
                    }

                }
                else if (isDead == false && aiTask == "HeadingToBed" && ((myBedLocation.x != myNullLocation.x && myShip.GetComponent<Tiles>().tiles[(int)myBedLocation.x, (int)myBedLocation.y].myBedUniqueCrewReference == uniqueID && checkBed((int)myBedLocation.x, (int)myBedLocation.y) == true && isPathPossible(transform.position, myCurrentTarget, "heading to target") == true) || (myBedLocation.x == myNullLocation.x && myShip.GetComponent<Tiles>().tiles[(int)(transform.position.x - myShip.transform.position.x), (int)(transform.position.z - (myShip.transform.position.z - 1))].isWalkable == true)))
                {
                    // Arrival for bed uses 0.7, a tighter threshold than the 0.9 used for other
                    // targets.
                    if (Vector3.Distance(transform.position, myCurrentTarget) < 0.7f)
                    {
                        aiTask = "Sleeping";

                        if (myBedLocation.x != myNullLocation.x)
                        {
                            // In a bed the target becomes the bed tile's centre, its x and y
                            // indices plus 0.5 each, with y used as the world z.
                            myCurrentTarget = new Vector3(myBedLocation.x + 0.5f, pathfindingHeight, myBedLocation.y + 0.5f);
                        }

                        countSleep = 0;

                        updateCharacterTexture();
                    }
                    else
                    {
                        moveToTarget();
                    }
                }
                else if (aiTask == "Sleeping" && ((myBedLocation.x != myNullLocation.x && checkBed((int)myBedLocation.x, (int)myBedLocation.y) == true) || (myBedLocation.x == myNullLocation.x && myShip.GetComponent<Tiles>().tiles[(int)(transform.position.x - myShip.transform.position.x), (int)(transform.position.z - (myShip.transform.position.z - 1))].isWalkable == true)))
                {
                    // Sleeping adds 1 mood on every check, and energy is added in chunks paced by
                    // countSleep.
                    countSleep++;
                    updateMoral(1);

                    int addNum = 5;
                    int nutritionNum = 60;

                    // Floor sleep pays out every 7 checks instead of 5. With endurance 5, a bed
                    // gives 65 energy per payout and the floor gives 40 + 5 + 5 = 50.
                    if (myBedLocation.x == myNullLocation.x)//if floor chosen, decrease speed and nutrition
                    {
                        addNum = 7;
                        nutritionNum = 40 + aiSkillEndurance;

                    }

                    if (countSleep >= addNum)
                    {
                        countSleep = 0;
                        updateEnergy(nutritionNum + aiSkillEndurance);

                        if (myBedLocation.x != myNullLocation.x)
                        {
                            // On waking, the crew member is placed directly on a free tile next to
                            // the bed when pickBestBedAdjacent finds one. Otherwise they stay
                            // where they are. Either way they gain mood equal to their
                            // intelligence.
                            myCurrentTarget = pickBestBedAdjacent((int)myBedLocation.x, (int)myBedLocation.y);

                            updateMoral(aiSkillIntelligence);

                            if (myCurrentTarget.x != myNullLocation.x)
                            {
                                transform.position = myCurrentTarget;
                                resetToIdle("Waking up T adjacents");
                            }
                            else
                            {
                                resetToIdle("Waking up NO adjacent");
                            }

                        }
                        else
                        {
                            // Waking from the floor costs mood: -10 plus intelligence, so with
                            // intelligence 4 the change is -6.
                            updateMoral(-10 + aiSkillIntelligence);
                            resetToIdle("Waking up floor");
                        }

                        updateMoral(0);

                        // A job search follows straight after waking, so a rested crew member
                        // picks up work in the same step.
                        checkForJob("sleeping");
                    }
                }
                else if ((aiTask == "HeadingToFire" || aiTask == "FireFighting") && anyPartOnFire(x, y) && personalCheckForWork() && myShip.GetComponent<Tiles>().tiles[x, y].myWorkUniqueCrewReference == uniqueID && ((inSpace == true && TileMap.GetComponent<Structures>().structure[0].greyAlert == false) || inSpace == false) && ((aiTask == "HeadingToFire" && myShip.GetComponent<Tiles>().tiles[x, y].leakValue == 0 && isPathPossible(transform.position, myCurrentTarget, "heading to target") == true) || (aiTask == "FireFighting" && Vector3.Distance(transform.position, myCurrentTarget) < 0.9f)))
                {
                    // Firefighting starts from 1.3 away, but continuing needs 0.9. A crew member
                    // who stops between those distances fails the fighting check on the next step.
                    if (aiTask != "FireFighting" && Vector3.Distance(transform.position, myCurrentTarget) < 1.3f)
                    {
                        if (aiTask == "HeadingToFire")
                        {
                            aiTask = "FireFighting";

                            // The first call passes true and later calls pass false, so fightFire
                            // can tell the start of the fight from its continuation.
                            fightFire(x, y, true);

                            if (myJobReference.x > transform.position.x)
                            {
                                moveDirection = "Right";
                            }

                            if (myJobReference.x <= transform.position.x)
                            {
                                moveDirection = "Left";
                            }
                        }
                    }
                    else if (aiTask == "FireFighting")
                    {
                        fightFire(x, y, false);
                    }
                    else
                    {
                        moveToTarget();
                    }

                    updateCharacterTexture();
                }
                //replaced check with > 0 because better to be safe than sorry incase someone clears it right before they get there.
                else if (((aiTask == "HeadingToDirt" && isPathPossible(transform.position, myCurrentTarget, "heading to target") == true) || (aiTask == "CleaningDirt" && Vector3.Distance(transform.position, myCurrentTarget) < 1.3f)) && myShip.GetComponent<Tiles>().tiles[x, y].dirtValue > 0 && personalCheckForWork() && myShip.GetComponent<Tiles>().tiles[x, y].myWorkUniqueCrewReference == uniqueID)
                {
                    // Cleaning starts within 1.3 and stays valid within 1.3. The vacuum sound
                    // plays once, on the switch, and only on the TileMap ship.
                    if (aiTask != "CleaningDirt" && Vector3.Distance(transform.position, myCurrentTarget) < 1.3f)
                    {
                        if (aiTask == "HeadingToDirt")
                        {
                            aiTask = "CleaningDirt";

                            if (myJobReference.x > transform.position.x)
                            {
                                moveDirection = "Right";
                            }

                            if (myJobReference.x <= transform.position.x)
                            {
                                moveDirection = "Left";
                            }

                            if(myShip.name == "TileMap")
                            {
                                Manager.GetComponent<ManagerAudio>().playSoundVacuum(this.gameObject.transform.position);
                            }                                   
                        }
                    }
                    else if (aiTask == "CleaningDirt")
                    {
                        // Each cleaning check removes dirt through cleanDirt and adds 2 mood. The
                        // branch above is dropped once dirtValue reaches zero.
                        cleanDirt(x, y);
                        updateMoral(2);
                    }
                    else
                    {
                        moveToTarget();
                    }

                    updateCharacterTexture();
                }
                else if ((aiTask == "HeadingToJob" || aiTask == "Working") && haveResources(x, y) == true && isJob(x, y) == true && anyPartOnFire(x, y) == false && myShip.GetComponent<Tiles>().tiles[x, y].deadValue == 0 && (personalCheckForWork() == true || isManual == true) && uniqueID == myShip.GetComponent<Tiles>().tiles[x, y].myWorkUniqueCrewReference && battleStationCheck(x, y) == true && ((inSpace == true && TileMap.GetComponent<Structures>().structure[0].greyAlert == false) || inSpace == false) && ((aiTask == "HeadingToJob" && isPathPossible(transform.position, myCurrentTarget, "heading to target") == true) || (aiTask == "Working" && Vector3.Distance(transform.position, myCurrentTarget) < 0.9f)))
                {
                    if (anyPartOnFire(x, y) == false && aiTask != "Working" && Vector3.Distance(transform.position, myCurrentTarget) < 1.3f)
                    {
                        if (aiTask == "HeadingToJob")
                        {
                            aiTask = "Working";

                            // Repair is chosen when the tile is below its maximum HP and not
                            // marked to become Remove. jobIsRepair records which kind of work the
                            // job started as.
                            if (myShip.GetComponent<Tiles>().tiles[x, y].tileHP < myShip.GetComponent<Tiles>().tiles[x, y].tileHPMax && myShip.GetComponent<Tiles>().tiles[x, y].toBecome != "Remove")
                            {
                                repairJob(x, y);
                                jobIsRepair = true;
                            }
                            else
                            {
                                buildJob(x, y);
                                jobIsRepair = false;
                            }

                            if (isJob(x, y) == false)
                            {
                                // If the very first unit of work finishes the job, the reset is
                                // delayed by 0.1 less than distanceCheckRate instead of running
                                // inside this step.
                                StartCoroutine(resetToIdleDelay(distanceCheckRate - 0.1f, "no longer a job first work"));
                            }

                            if (myJobReference.x > transform.position.x)
                            {
                                moveDirection = "Right";
                            }

                            if (myJobReference.x <= transform.position.x)
                            {
                                moveDirection = "Left";
                            }
                        }
                    }
                    else if (anyPartOnFire(x, y) == false && aiTask == "Working")
                    {
                        // Each later check repeats the same repair-or-build choice, so a tile that
                        // reaches full HP moves on to build work.
                        if (myShip.GetComponent<Tiles>().tiles[x, y].tileHP < myShip.GetComponent<Tiles>().tiles[x, y].tileHPMax && myShip.GetComponent<Tiles>().tiles[x, y].toBecome != "Remove")
                        {
                            repairJob(x, y);
                        }
                        else
                        {
                            buildJob(x, y);
                        }

                        if (isJob(x, y) == false)
                        {
                            // A job finished during ongoing work is reset after a short 0.1 second
                            // delay.
                            StartCoroutine(resetToIdleDelay(0.1f, "no longer job from working"));
                        }
                    }
                    else if (anyPartOnFire(x, y) == true)
                    {
                        stealJob(x, y, false, false, false);
                    }
                    else
                    {
                        moveToTarget();
                    }

                    updateCharacterTexture();
                }
                else if (((aiTask == "LeavingShip" && TileMap.GetComponent<Structures>().structure[0].greyAlert == false && (isLeavingShipToReenterDifferentPlace == true || isManual == true || myShip.GetComponent<Structures>().structure[0].blackAlert == true || (personalCheckForWork() == true && haveResources(x, y) == true && ((isJob(x, y) == true && battleStationCheck(x, y) == true) || anyPartOnFire(x, y) == true) && uniqueID == myShip.GetComponent<Tiles>().tiles[x, y].myWorkUniqueCrewReference))) || (aiTask == "ReturnToShip" && myShip.GetComponent<Structures>().structure[0].blackAlert == false))
                    && cordsWithinBounds((int)myUtilityReference.x, (int)myUtilityReference.z) && isAirlockValid((int)myUtilityReference.x, (int)myUtilityReference.z, false) && isPathPossible(transform.position, myCurrentTarget, "heading to target") == true
                    && ((isWorking == true && x != myNullLocation.x && myShip.GetComponent<Tiles>().tiles[x, y].myWorkUniqueCrewReference == uniqueID) || isWorking == false))
                {
                    if (Vector3.Distance(transform.position, myCurrentTarget) < 1)
                    {
                        // On arrival within 1 the crew member is placed on the airlock tile
                        // itself, with inSpace cleared and countAirlock set to 1.
                        inSpace = false;
                        countAirlock = 0;
                        aiTask = "Airlock";
                        countAirlock++;
                        myCurrentTarget = myUtilityReference;

                        updateCharacterTexture();

                        transform.position = new Vector3(myUtilityReference.x, pathfindingHeight, myUtilityReference.z);
                    }
                    else
                    {
                        moveToTarget();
                    }

                    // The Airlock state is handled in the same step it is entered, so the crew
                    // member passes through the airlock at once and picks the next target.
                    if (aiTask == "Airlock")
                    {
                        if (isDead == false && isWorking == true)
                        {
                            // The crew member goes to fight a fire only when not re-entering
                            // elsewhere, not heading back for a job, the job reference's x is not
                            // -444, and a part of the job tile is burning. Otherwise they resume
                            // the job.
                            if (isLeavingShipToReenterDifferentPlace == false && isHeadingBackToShipForJob == false && (int)myJobReference.x != -444 && anyPartOnFire(x, y) == true)
                            {
                                aiTask = "HeadingToFire";
                            }
                            else
                            {
                                aiTask = "HeadingToJob";
                            }

                            updateCharacterTexture();

                            // For a job tile with at most one structure part, the job reference's
                            // y picks the approach. At 0 the target is a walkable neighbour
                            // reached from the airlock's entry side. At 5 it is a neighbour in
                            // space reached from the airlock's exit side.
                            if (x > 0 && y > 0 && myShip.GetComponent<Tiles>().tiles[x, y].structureParts.Count <= 1 && aiTask != "HeadingToFire")
                            {
                                if (myJobReference.y == 0)
                                {
                                    if (isHeadingBackToShipForJob == false && isLeavingShipToReenterDifferentPlace == false)
                                    {
                                        myCurrentTarget = pickBestTarget(pickBestAirlockEntry((int)myUtilityReference.x, (int)myUtilityReference.z, new Vector3(transform.position.x, pathfindingHeight, transform.position.z), false), findWalkableNeighbours(x, y));
                                    }
                                }
                                else if (myJobReference.y == 5)
                                {
                                    myCurrentTarget = pickBestTarget(getAirlockExit((int)myUtilityReference.x, (int)myUtilityReference.z), findWalkableNeighboursSpace(x, y));
                                }
                            }
                            else if (aiTask == "HeadingToFire")
                            {
                                // A burning floor tile with walkable neighbours is approached from
                                // inside through the airlock entry. Any other burning tile is
                                // approached from space.
                                if (myShip.GetComponent<Tiles>().tiles[x, y].tileType == "Floor" && findWalkableNeighbours(x, y).Count > 0)
                                {
                                    myCurrentTarget = pickBestTarget(pickBestAirlockEntry((int)myUtilityReference.x, (int)myUtilityReference.z, new Vector3(transform.position.x, pathfindingHeight, transform.position.z), false), findWalkableNeighbours(x, y));
                                }
                                else
                                {
                                    myCurrentTarget = pickBestTarget(getAirlockExit((int)myUtilityReference.x, (int)myUtilityReference.z), findWalkableNeighboursSpace(x, y));
                                }
                            }
                            else if (isManual == false && myJobReference.x != -444)
                            {
                                myCurrentTarget = pickBestTarget(getAirlockExit((int)myUtilityReference.x, (int)myUtilityReference.z), findWalkableNeighboursSpace(x, y));
                            }
                        }
                        else
                        {
                            // Manual crew without work, or anyone during a black alert, go idle
                            // and walk to the manual target. Other living crew walk to the manual
                            // target when it is reachable, otherwise to the best walkable
                            // neighbour of the job tile, and otherwise they are reset.
                            if (isDead == false && ((isManual == true && isWorking == false && isLeavingShipToReenterDifferentPlace == false) || myShip.GetComponent<Structures>().structure[0].blackAlert == true))
                            {
                                aiTask = "Idle";
                                myCurrentTarget = myManualTarget;
                            }
                            else if (isDead == false && (int)myJobReference.x != -444)
                            {
                                if (isPathPossible(transform.position, myManualTarget, "exit airlock check") == true)
                                {
                                    myCurrentTarget = myManualTarget;
                                }
                                else
                                {
                                    if (findWalkableNeighbours(x, y).Count > 0)
                                    {
                                        myCurrentTarget = pickBestTarget(transform.position, findWalkableNeighbours(x, y));
                                    }
                                    else
                                    {
                                        print("is manual so setting to idle IDK");
                                        resetToIdle("exiting airlock in unusual circumstances");
                                        myCurrentTarget = myManualTarget;
                                    }
                                }
                            }
                        }

                        if (isDead == true)
                        {
                            print("ok? vent me");
                        }
                        

                        // exitAirlock runs for every crew member in this state, dead or alive.
                        // Only living crew then have their icon reattached, their health display
                        // refreshed and their movement restarted.
                        exitAirlock();
                        updateCharacterTexture();

                        if (isDead == false)
                        {
                            resetSelectedIconParent();
                            updateHealth(0, false, false);
                            moveToTarget();
                        }


                    }
                }
                else if (personalCheckForWork() == true && aiTask == "DumpingTrash" && isAirlockValid((int)myUtilityReference.x, (int)myUtilityReference.z, false) && isPathPossible(transform.position, myCurrentTarget, "heading to target") == true)
                {
                    // Experience grows by 1 on every check while the body is being carried.
                    updateExperience(1);

                    if (Vector3.Distance(transform.position, myCurrentTarget) < 1)
                    {
                        // The trash job is removed first. If the carried object has an AI
                        // component, it is a body: it is placed on the airlock tile in world
                        // coordinates (tile plus ship offset), put into the Airlock state and sent
                        // through exitAirlock.
                        Manager.GetComponent<ManagerJobs>().removeTrash(myTrashJob, myShip);
                        
                        if (myTrashJob.transform.GetComponent<AI>() != null)
                        {
                            // This clears the carrier's own countAirlock, not the body's.
                            countAirlock = 0;
                            myTrashJob.GetComponent<AI>().aiTask = "Airlock";
                            myTrashJob.GetComponent<AI>().myUtilityReference = myUtilityReference;

                            myTrashJob.transform.position = new Vector3(myUtilityReference.x + myShip.transform.position.x, pathfindingHeight, myUtilityReference.z + (myShip.transform.position.z - 1));

                            myTrashJob.GetComponent<AI>().updateCharacterTexture();
                            myTrashJob.GetComponent<AI>().exitAirlock();
                        }

                        resetToIdle("dumped trash");
                    }
                    else
                    {
                        moveToTarget();
                    }                    
                }
                else if (personalCheckForWork() == true && aiTask == "HeadingToTrash" && atLeastOneValidAirlock(true) && isPathPossibleForDeadBody(transform.position, myCurrentTarget, "heading to target") == true)
                {
                    if (Vector3.Distance(transform.position, myCurrentTarget) < 1)
                    {
                        // Picking up the body lowers the deadValue of its tile, and the check
                        // keeps it from dropping below zero.
                        if (myShip.GetComponent<Tiles>().tiles[(int)(myTrashJob.transform.position.x - myShip.transform.position.x), (int)(myTrashJob.transform.position.z - (myShip.transform.position.z - 1))].deadValue > 0)
                        {
                            myShip.GetComponent<Tiles>().tiles[(int)(myTrashJob.transform.position.x - myShip.transform.position.x), (int)(myTrashJob.transform.position.z - (myShip.transform.position.z - 1))].deadValue--;
                        }

                        itemGameobject = myTrashJob;
                        itemGameobject.GetComponent<AI>().isBeingCarried = true;
                        aiTask = "DumpingTrash";

                        // Carrying slows the crew member to their agility minus 0.3. With agility
                        // 2 the maximum speed becomes 1.7.
                        gameObject.GetComponent<RVOController>().maxSpeed = aiSkillAgility - 0.3f;

                        // The closest airlock is chosen from where the body was picked up, and its
                        // entry tile becomes the walk target.
                        myUtilityReference = pickClosestAirlock((transform.position));
                        myCurrentTarget = pickBestAirlockEntry((int)myUtilityReference.x, (int)myUtilityReference.z, transform.position, false);
                        moveToTarget();
                    }
                    else
                    {
                        moveToTarget();
                    }
                }
                else
                {
                    if (isManual == true && isWorking == false)//This is probably unnecessary. it means manual crew not doing anything never gets set to idle.
                    {
                        return;
                    }
                    else
                    {
                        // A crew member who fails while heading to bed or sleeping gives up their
                        // bed reservation before being reset.
                        if (aiTask == "HeadingToBed" || aiTask == "Sleeping")
                        {
                            if (myBedLocation.x != myNullLocation.x)
                            {
                                clearBed();
                            }
                        }
                        // The failed task's name is added to the reset reason, and a job search
                        // follows at once.
                        resetToIdle("Heading to task check failed " + aiTask);
                        checkForJob("distance check failed");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Bounds check for tile indices: x must be between 2 and 138 and y between 2 and 115,
    /// inclusive. For example, (2, 115) passes and (1, 50) or (139, 10) fail. The airlock branch
    /// above uses it before trusting myUtilityReference as a tile.
    /// </summary>
    bool cordsWithinBounds(int x, int y)
    {
        if (x < 2 || x > 138 || y < 2 || y > 115)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Waits delay seconds, then calls checkForJob every repeat seconds. The loop ends when the
    /// object is found inactive at the top of an iteration.
    /// </summary>
    IEnumerator checkForJobRepeat(float delay, float repeat)
    {
        yield return new WaitForSeconds(delay);

        while (gameObject.activeSelf == true)
        {
            checkForJob("coroutine");

            yield return new WaitForSeconds(repeat);
        }
    }
}
