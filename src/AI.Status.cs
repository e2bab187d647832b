/*
 * Manages a crew member's status: morale, experience and levelling, the selection and notification
 * icons, trips to food, water, health pads and beds, and death and despawn. Changes to morale and
 * experience update the stored value first. The menu bars are then refreshed only while the
 * single-crew selection menu shows this character. When a gain overflows the experience threshold,
 * updateExperience calls levelUp and then resetExperience, which asks possibleToLevel for the next
 * threshold. levelUp and possibleToLevel test skills in the same priority order. The headTo
 * methods share one sequence: reject conflicting tasks, drop any job, pick a target, set aiTask,
 * then call moveToTarget.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Pathfinding.RVO;

public partial class AI : MonoBehaviour
{
    /// <summary>
    /// Adds amount, which may be negative, and clamps the result to the range 0 to aiMoralMax. Dead
    /// characters are left unchanged.
    /// </summary>
    public void updateMoral(int amount)
    {
        if (isDead)
        {
            return; //do nothing, character is dead
        }


        // Example: aiMoral 8 and max 10 with amount 5 gives 13, which is clamped to 10. With
        // amount -20 the result is -12, which is clamped to 0.
        aiMoral = aiMoral + amount;

        if (aiMoral >= aiMoralMax || aiMoral <= 0)
        {
            if (aiMoral >= aiMoralMax)
            {
                aiMoral = aiMoralMax;
            }

            if (aiMoral <= 0)
            {
                aiMoral = 0;
            }
        }

        // The menu bar is rewritten only when exactly one crew member is selected, this one has a
        // selection icon and the selection menu is open, so the bar on screen belongs to this
        // character.
        if(detectionPanel.GetComponent<MouseUI>().selectedCrew.Count == 1 && selectedIcon != null && detectionPanel.GetComponent<MouseUI>().isSelectionMenuActive)
        {
            GameObject moralBar = GameObject.Find("MenuMoralBar");
            // The float casts avoid integer division, which would give 0 for any value below the
            // maximum. Example: 5 / 10 fills the bar halfway at 0.5.
            moralBar.transform.GetChild(1).GetComponent<Image>().fillAmount = (float)aiMoral / (float)aiMoralMax;

            // The tooltip text is replaced only while the pointer is over the bar, so an open
            // tooltip shows the live value.
            if(moralBar.GetComponent<MouseUI>().isMouseOverUI == true)
            {
                moralBar.GetComponent<MouseUI>().toolTipTextDescription.text = Manager.GetComponent<ManagerOptions>().languageList[436] + "\n" + aiMoral + " / " + aiMoralMax;
            }
        }


  
        // The face is refreshed only outside the listed personal tasks, and never while the game
        // is paused.
        if (aiTask != "Sleeping" && aiTask != "Eating" && aiTask != "Drinking"  && aiTask != "Airlock" && isDead == false && ManagerOptions.paused == false)
        {
            updateFace();
        }
    }

    /// <summary>
    /// Passes amount to updateHealth, then spawns a burn particle parented to visualChild so it
    /// moves with the character. ManagerParticles is asked to stop it after 2 seconds.
    /// </summary>
    public void burnCrew(int amount)
    {
        updateHealth(amount, false, true);

        PoolingSystem poolSys = PoolingSystem.Instance;
        burnParticle = poolSys.InstantiateAPS("ParticleBurnCrew", this.transform.position, Quaternion.Euler(0,0,0), visualChild.gameObject);

        Manager.GetComponent<ManagerParticles>().stopParticleRemotely(burnParticle, 2f);
    }

    /// <summary>
    /// Removes any health or oxygen icon first, because the selection icon carries both bars. A new
    /// icon is built only when none exists, and never for an enemy-ship crew member while that ship
    /// is warping.
    /// </summary>
    public void createSelectedIcon()
    {
        if (isDead) { return; }

        if (healthIcon != null) { healthIcon.DestroyAPS(); healthIcon = null; }
        if (oxygenIcon != null) { oxygenIcon.DestroyAPS(); oxygenIcon = null; }


        if (selectedIcon == null)
        {
            if(myShip.name == "EnemyShip" && Manager.GetComponent<ManagerEncounters>().enemyShipWarping)
            {
                return;
            }


            PoolingSystem poolSys = PoolingSystem.Instance;

            // Both branches use the same position, offset -0.5 on x and +0.5 on z at height 15
            // plus heightSpaceMod. Only the parent canvas changes, chosen by inSpace.
            if (inSpace == false)
            {
                selectedIcon = poolSys.InstantiateAPS("SelectionCrewIconPrefab", new Vector3(transform.position.x - 0.5f, 15f + heightSpaceMod, transform.position.z + 0.5f), myShip.transform.rotation, canvasSelections);
            }
            else
            {
                selectedIcon = poolSys.InstantiateAPS("SelectionCrewIconPrefab", new Vector3(transform.position.x - 0.5f, 15f + heightSpaceMod, transform.position.z + 0.5f), myShip.transform.rotation, canvasSelectionsSpace);
            }

            // Child layout of the icon: 3/0 holds the name text, 0/0 the health fill and 1/0 the
            // oxygen fill. Both bar colours come from structure[0] on the TileMap.
            selectedIcon.transform.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = aiName;
            selectedIcon.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].healthBar;
            selectedIcon.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().fillAmount = (float)aiHealth / (float)aiHealthMax;

            selectedIcon.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].oxygenBar;
            // The oxygen bar shows a fraction only in space. Inside the ship it is left empty.
            if(inSpace == true)
            {
                selectedIcon.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().fillAmount = (float)aiOxygen / (float)aiOxygenMax;
            }
            else
            {
                selectedIcon.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().fillAmount = 0f;
            }
        }


        // Runs even when the icon already existed, and needs myCrewPanel to be assigned. It lights
        // panel child 7 white, and clearSelectedIcon sets the same image back to clear.
        myCrewPanel.transform.GetChild(1).transform.GetChild(7).GetComponent<Image>().color = Color.white;
    }

    /// <summary>
    /// Sets isSelected and tints crew panel child 2 with the highlight or primary colour from the
    /// MouseUI on detectionPanel. The tint is skipped when there is no crew panel.
    /// </summary>
    public void setSelected(bool select)
    {
        if (select == true)
        {
            isSelected = true;

            if(myCrewPanel != null)
            {
                myCrewPanel.transform.GetChild(2).GetComponent<Image>().color = detectionPanel.GetComponent<MouseUI>().selectionMenuHighlight;
            }
        }
        else
        {
            isSelected = false;

            if (myCrewPanel != null)
            {
                myCrewPanel.transform.GetChild(2).GetComponent<Image>().color = detectionPanel.GetComponent<MouseUI>().menuPrimary;
            }
        }
    }

    public bool isCrewSelected()
    {
        return isSelected;
    }

    /// <summary>
    /// Only one notification exists at a time, so calls made while one is showing are ignored.
    /// recentlyCreatedNotification stays true for resetTime plus 0.5 seconds. Example: resetTime 3
    /// clears the flag 3.5 seconds later.
    /// </summary>
    public void createNotificationIcon(string notificationText, int iconIndex, float resetTime)
    {
        if (notificationIcon == null)
        {
            recentlyCreatedNotification = true;
            StartCoroutine(resetNotificationBool(resetTime + 0.5f));

            PoolingSystem poolSys = PoolingSystem.Instance;

            // The parent is looked up by name once and then cached in the field.
            if (crewNotificationParent == null)
            {
                crewNotificationParent = GameObject.Find("Notification Parent");
            }

            // Inside the ship the height uses heightMod, in space heightSpaceMod. The rotation
            // follows the screen-space canvas.
            if (inSpace == false)
            {
                notificationIcon = poolSys.InstantiateAPS("CrewNotification", new Vector3(transform.position.x, 15f + heightMod, transform.position.z + 0.5f), canvasScreenspace.transform.rotation, crewNotificationParent);
            }
            else
            {
                notificationIcon = poolSys.InstantiateAPS("CrewNotification", new Vector3(transform.position.x, 15f + heightSpaceMod, transform.position.z + 0.5f), canvasScreenspace.transform.rotation, crewNotificationParent);
            }

            // The icon is positioned before setType receives its text, owner and icon index. The
            // beep plays only when an icon was actually created.
            positionCrewNotification();

            notificationIcon.GetComponent<CrewNotification>().setType(notificationText, gameObject, iconIndex);

            Manager.GetComponent<ManagerAudio>().playNotificationBeep();
        }
    }

    IEnumerator resetNotificationBool(float delay)
    {
        // WaitForSeconds counts scaled game time.
        yield return new WaitForSeconds(delay);
        recentlyCreatedNotification = false;
    }

    /// <summary>
    /// Does nothing when aiExperienceMax is 0, which resetExperience sets when no skill can rise,
    /// or on the enemy ship.
    /// </summary>
    void updateExperience(int amount)
    {
        if (aiExperienceMax == 0 || myShip.name == "EnemyShip")
        {
            return;
        }

        // Example: experience 90 with max 100. A gain of 10 reaches exactly 100 and stays, with no
        // level. A gain of 11 calls levelUp and resets experience to 0, discarding the overflow.
        if(aiExperience + amount <= aiExperienceMax)
        {
            aiExperience = aiExperience + amount;
        }
        else
        {
            levelUp();
            resetExperience();
        }

        // Uses the same single-selection guard as updateMoral. The skill sliders are reset as
        // well, since levelUp may have changed skill values.
        if (detectionPanel.GetComponent<MouseUI>().selectedCrew.Count == 1 && selectedIcon != null && detectionPanel.GetComponent<MouseUI>().isSelectionMenuActive)
        {
            GameObject expBar = GameObject.Find("MenuExpBar");
            expBar.transform.GetChild(1).GetComponent<Image>().fillAmount = (float)aiExperience / (float)aiExperienceMax;

            if(expBar.GetComponent<MouseUI>().isMouseOverUI == true)
            {
                expBar.GetComponent<MouseUI>().toolTipTextDescription.text = Manager.GetComponent<ManagerOptions>().languageList[37] + "\n" + aiExperience + " / " + aiExperienceMax;
            }

            detectionPanel.GetComponent<MouseUI>().resetSkillSliders();
        }


        updateCrewPanel();

    }

    /// <summary>
    /// Raises exactly one skill. The type's main skill comes first: Intelligence for Systems,
    /// Captain and Science, Engineering for Engineer, Combat for Military. Endurance follows, then
    /// Agility, each only if its level position is below 4. The new value is the skill table entry
    /// at that position, which is the next level.
    /// </summary>
    void levelUp()
    {
        //levels up one of the avaliable skills, doesn't level up beyond max
        if ((aiType == "Systems" || aiType == "Captain" || aiType == "Science") && getSkillLevelCountPosition("Intelligence") < 4)
        {
            aiSkillIntelligence = intelligenceSkills[getSkillLevelCountPosition("Intelligence")];
        }
        else if(aiType == "Engineer" && getSkillLevelCountPosition("Engineering") < 4)
        {
            aiSkillEngineering = engineeringSkills[getSkillLevelCountPosition("Engineering")];
        }
        else if(aiType == "Military" && getSkillLevelCountPosition("Combat") < 4)
        {
            aiSkillCombat = combatSkills[getSkillLevelCountPosition("Combat")];
        }
        else if(getSkillLevelCountPosition("Endurance") < 4)
        {
            aiSkillEndurance = enduranceSkills[getSkillLevelCountPosition("Endurance")];
        }
        else if(getSkillLevelCountPosition("Agility") < 4)
        {
            aiSkillAgility = agilitySkills[getSkillLevelCountPosition("Agility")];
        }

        // Derived maxima are rebuilt from their bases. Endurance feeds energy, food, water and
        // health, and Intelligence feeds morale. Example: healthBase 100 with endurance 5 gives
        // 105. Current values are not touched here.
        aiEnergyMax = energyBase + aiSkillEndurance;
        aiFoodMax = foodBase + aiSkillEndurance;
        aiWaterMax = waterBase + aiSkillEndurance;
        aiHealthMax = healthBase + aiSkillEndurance;
        aiMoralMax = moralBase + aiSkillIntelligence;

        setMaxSpeed();

        updateCharacterTexture();

        // After speed and texture refresh, a "+LVL" popup appears at the character in bodyColorAI.
        Manager.GetComponent<ManagerParticles>().printNotification(0, "+LVL", this.transform.position, bodyColorAI);
    }

    /// <summary>
    /// Experience is zeroed, and the next threshold is levelRequirement while possibleToLevel
    /// holds. Otherwise it is 0, which makes updateExperience ignore later gains.
    /// </summary>
    void resetExperience()
    {
        aiExperience = 0;

        if (possibleToLevel() == true)
        {
            aiExperienceMax = levelRequirement;
        }
        else
        {
            aiExperienceMax = 0;
        }

        updateCrewPanel();
    }  

    bool possibleToLevel()
    {
        // This covers Systems, Captain and Science, the same types that levelUp grants
        // Intelligence to.
        if (aiType == "Systems" || aiType == "Captain" || aiType == "Science")
        {
            if (getSkillLevelCountPosition("Intelligence") < 4)
            {
                return true;
            }
        }

        // Engineer and Military follow the same branches as levelUp, so true here means levelUp
        // would raise some skill.
        if (aiType == "Engineer")
        {
            if (getSkillLevelCountPosition("Engineering") < 4)
            {
                return true;
            }
        }

        if (aiType == "Military")
        {
            if (getSkillLevelCountPosition("Combat") < 4)
            {
                return true;
            }
        }

        // Endurance and Agility are checked for every type, so a character stops levelling only
        // when these are also at position 4.
        if (getSkillLevelCountPosition("Endurance") < 4)
        {
            return true;
        }

        if (getSkillLevelCountPosition("Agility") < 4)
        {
            return true;
        }

        return false;
    }

    void resetSelectedIconParent()
    {
        // Each icon destroyed here is followed by a zero-amount updateHealth call.
        if (healthIcon != null) { healthIcon.DestroyAPS(); healthIcon = null; updateHealth(0, false, false); }
        if (oxygenIcon != null) { oxygenIcon.DestroyAPS(); oxygenIcon = null; updateHealth(0, false, false); }


        // Clearing and rebuilding the selection icon creates it again under the canvas that
        // matches the current inSpace.
        if (selectedIcon != null)
        {
            clearSelectedIcon();
            createSelectedIcon();
        }
    }

    public void clearSelectedIcon()
    {
        if (selectedIcon != null)
        {
            selectedIcon.DestroyAPS();
            selectedIcon = null;
        }

        // The zero-amount health and oxygen updates are skipped for the dead. die sets isDead
        // before calling this method.
        if(isDead == false)
        {
            updateHealth(0, false, false);
            updateOxygen(0);
        }
       
        if(myCrewPanel != null)
        {
            // Undoes the white marker set in createSelectedIcon and returns the panel highlight to
            // the primary colour.
            myCrewPanel.transform.GetChild(1).transform.GetChild(7).GetComponent<Image>().color = Color.clear;
            myCrewPanel.transform.GetChild(2).GetComponent<Image>().color = detectionPanel.GetComponent<MouseUI>().menuPrimary;
        }
    }

    /// <summary>
    /// Ignored during Airlock and when the type is unchanged. Characters not in Eating, Drinking,
    /// Healing or Idle are sent back to idle before the switch.
    /// </summary>
    public void changeType(string newType)
    {
        if(aiTask == "Airlock")
        {
            return;
        }

        if(newType == aiType)
        {
            return; //do nothing
        }

        clearAssignedWorkstation(); //fixes captain's chair bug

        if (aiTask != "Eating" && aiTask != "Drinking" && aiTask != "Healing" && aiTask != "Idle")
        {
            resetToIdle("changing type");
        }

        aiType = newType;

        // This must run after aiType is assigned, because possibleToLevel reads the new type when
        // it sets the threshold.
        resetExperience();

        // The bed tile is released and the bed cleared, so the character searches for a bed again
        // under its new type.
        if (myBedLocation.x != myNullLocation.x)
        {
            myShip.GetComponent<Tiles>().tiles[(int)myBedLocation.x, (int)myBedLocation.y].isBedTaken = false;
            clearBed(); //fixes an issue where changing type would result in bed constantly checked rather than allowing crew to find new one
        }

        updateCharacterTexture();
        checkForJob("change type");

        Manager.GetComponent<MouseUI>().updateJobsPanel();
    }

    public void headToFood()
    {
        // Needs a living character outside the food, water, healing and airlock tasks, and at
        // least one valid food source. Any working or cleaning job is dropped first.
        if(isDead == false && aiTask != "HeadingToFood"  && aiTask != "Eating" && aiTask != "HeadingToEat" && aiTask != "Healing" && aiTask != "HeadingToWater" && aiTask != "Drinking" && aiTask != "Airlock" && atLeastOneValidFood() == true)
        {
            if(isWorking == true || isCleaning == true)
            {
                clearJob("head to water");
            }

            Vector3 target = pickBestFood();

            // A target whose x equals myNullLocation.x means no food was picked. Returning here
            // leaves aiTask unchanged and skips updateCrewPanel.
            if (target.x == myNullLocation.x)
            {
                return;
            }

            isPersonal = true;

            aiTask = "HeadingToFood";
            updateCharacterTexture();

            myCurrentTarget = target;

            moveToTarget();
        }

        updateCrewPanel();
    }

    public void headToWater()
    {
        // Same sequence as headToFood, using the water checks and pickBestWater.
        if(isDead == false && aiTask != "HeadingToFood" && aiTask != "Eating" && aiTask != "HeadingToEat" && aiTask != "Healing" && aiTask != "HeadingToWater" && aiTask != "Drinking" && aiTask != "Airlock" && atLeastOneValidWater() == true)
        {
            if (isWorking == true || isCleaning == true)
            {
                clearJob("head to water");
            }

            Vector3 target = pickBestWater();

            if (target.x == myNullLocation.x)
            {
                return;
            }

            isPersonal = true;

            aiTask = "HeadingToWater";
            updateCharacterTexture();

            myCurrentTarget = target;

            moveToTarget();
        }

        updateCrewPanel();
    }

    public void headToHealthPad()
    {
        // Same guard pattern, using health pads. Unlike food and water, the chosen pad tile is
        // reserved, and updateCrewPanel is not called.
        if (isDead == false && aiTask != "HeadingToHealthPad" && aiTask != "Healing" && aiTask != "HeadingToEat" && aiTask != "Eating" && aiTask != "HeadingToWater" && aiTask != "Drinking" && aiTask != "Airlock" && atLeastOneValidHealthPad() == true)
        {
            if (isWorking == true || isCleaning == true)
            {
                clearJob("head to water");
            }

            Vector3 target = pickBestHealthPad();

            if (target.x == myNullLocation.x)
            {
                return;
            }

            isPersonal = true;

            aiTask = "HeadingToHealthPad";
            updateCharacterTexture();

            myCurrentTarget = target;

            myUtilityReference = myCurrentTarget;
            // World position becomes tile indices by subtracting the ship position, with z offset
            // by one. Example: target (12, y, 8) on a ship at x 5, z 3 gives tile x 7 and z 8 - 2
            // = 6.
            myJobReference = new Vector3((int)(myUtilityReference.x - myShip.transform.position.x), myUtilityReference.y, (int)(myUtilityReference.z - (myShip.transform.position.z - 1f)));
            myShip.GetComponent<Tiles>().tiles[(int)myJobReference.x, (int)myJobReference.z].isChairTaken = true;


            myCurrentTarget = target;

            moveToTarget();
        }

        
    }

    public void headToBed()
    {
        // aiTask is set before the job is cleared, and the texture refreshes only when a job was
        // dropped.
        if (isDead == false && aiTask != "HeadingToBed" && aiTask != "Sleeping" && aiTask != "HeadingToHealthPad" && aiTask != "Healing" && aiTask != "HeadingToEat" && aiTask != "Eating" && aiTask != "HeadingToWater" && aiTask != "Drinking" && aiTask != "Airlock")
        {
            isPersonal = true;

            aiTask = "HeadingToBed";
            if (isWorking == true || isCleaning == true)
            {
                clearJob("head to bed");
                updateCharacterTexture();
            }

            // A stored bed that still passes checkBed is used directly. Otherwise it is cleared,
            // so the block below looks for a new bed.
            if (myBedLocation.x != myNullLocation.x)
            {
                if (checkBed((int)myBedLocation.x, (int)myBedLocation.y) == true)
                {
                    myCurrentTarget = pickBestBedAdjacent((int)myBedLocation.x, (int)myBedLocation.y);
                    moveToTarget();
                }
                else
                {
                    clearBed();
                }
            }

            // Reached when there was no bed or one was just cleared. If findBed also fails, the
            // character walks to findRandomLocation(800) instead.
            if (myBedLocation.x == myNullLocation.x)
            {
                findBed();

                if (myBedLocation.x == myNullLocation.x)
                {
                    myCurrentTarget = findRandomLocation(800);
                }
                else
                {
                    myCurrentTarget = pickBestBedAdjacent((int)myBedLocation.x, (int)myBedLocation.y);
                }

                if(isDead == false)
                {
                    aiTask = "HeadingToBed";
                }
                
                moveToTarget();
            }
        }

        updateCrewPanel();
    }

    /// <summary>
    /// Skipped for the captain, the dead, and crew cleaning while holding an item.
    /// </summary>
    public void checkForCaptainsChair()
    {
        if((isCleaning == true && itemGameobject != null) || aiType == "Captain" || isDead == true)
        {
            return;
        }

        // When any captain's chair on the ship is stationed, max speed is the current agility
        // table entry plus 0.2, otherwise the plain entry. Example: entry 1.5 gives 1.7 with a
        // manned chair.
        foreach (Vector2 chairs in myShip.GetComponent<Structures>().structure[0].captainsChairList)
        {
            if (myShip.GetComponent<Tiles>().tiles[(int)chairs.x, (int)chairs.y].isCurrentlyStationed == true)
            {
                // Index position minus 1 is the current level's entry, so the Agility position is
                // expected to be at least 1. The speed is written only when it differs.
                if(GetComponent<RVOController>().maxSpeed != agilitySkills[getSkillLevelCountPosition("Agility")-1] + 0.2f)
                {
                    GetComponent<RVOController>().maxSpeed = agilitySkills[getSkillLevelCountPosition("Agility") - 1] + 0.2f;
                }

                return;
            }
        }

        if (GetComponent<RVOController>().maxSpeed != agilitySkills[getSkillLevelCountPosition("Agility") - 1])
        {
            GetComponent<RVOController>().maxSpeed = agilitySkills[getSkillLevelCountPosition("Agility") - 1];
        }
    }

    public void die(bool addTrash)
    {
        if(myCrewPanel != null)
        {
            clearCrewPanel("death");
        }
        
        // isDead is set early, so the later resetToIdle and clearSelectedIcon calls see a dead
        // character.
        isDead = true;

        if(aiTask == "HeadingToEat" || aiTask == "Eating")
        {
            // A dining chair is released by using myCurrentTarget x and z as tile indices.
            myShip.GetComponent<Tiles>().tiles[(int)myCurrentTarget.x, (int)myCurrentTarget.z].isChairTaken = false;
        }

        gameObject.GetComponent<RVOController>().enabled = false;

        resetToIdle("death");

        if (selectedIcon != null)
        {
            detectionPanel.GetComponent<MouseUI>().removeSingleCrew(gameObject);
        }

        if(manualIcon != null)
        {
            manualIcon.DestroyAPS();
            manualIcon = null;
        }
      
        transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;

        updateCharacterTexture();

        // A body left inside the ship with addTrash creates a trash job and raises deadValue on
        // the tile beneath it, except on airlock tiles.
        if (inSpace == false && addTrash == true)
        {
            Manager.GetComponent<ManagerJobs>().addTrash(gameObject, myShip);

            // Example: body at x 12.7 on a ship at x 5 gives floor(7.7) = 7. The z axis uses the
            // same one-unit offset as headToHealthPad.
            int xp = Mathf.FloorToInt(transform.position.x - myShip.transform.position.x);
            int zp = Mathf.FloorToInt(transform.position.z - (myShip.transform.position.z - 1));

            if(myShip.GetComponent<Tiles>().tiles[xp, zp].structureType != "Airlock")
            {
                myShip.GetComponent<Tiles>().tiles[xp, zp].deadValue = myShip.GetComponent<Tiles>().tiles[xp, zp].deadValue + 1;
            }

        }

        if(myBedLocation.x != myNullLocation.x)
        {
            myShip.GetComponent<Tiles>().tiles[(int)myBedLocation.x, (int)myBedLocation.y].isBedTaken = false;
            clearBed();
        }

        clearSelectedIcon();

        if (healthIcon != null) { healthIcon.DestroyAPS(); healthIcon = null; }
        if (oxygenIcon != null) { oxygenIcon.DestroyAPS(); oxygenIcon = null; }

        // The vent direction points from the body toward a spot within 0.5 units of the ship
        // centre on x and z, keeping the body's height.
        setNewVentDirection(new Vector3(myShip.GetComponent<Structures>().structure[0].shipCenter.x + Random.Range(-0.5f, 0.5f), transform.position.y, myShip.GetComponent<Structures>().structure[0].shipCenter.z + Random.Range(-0.5f, 0.5f)) - transform.position);

        if(isManual == true)
        {
            isManual = false;
        }

        if(isHeadingBackToShipForJob == true)
        {
            isHeadingBackToShipForJob = false;
        }

        Manager.GetComponent<MouseUI>().updateJobsPanel();

        if (notificationIcon != null)
        {
            notificationIcon.GetComponent<CrewNotification>().destroyNotification();
        }

        // Runs last, after every cleanup step above.
        myShip.GetComponent<Crew>().checkForAliveCrew();
    }

    /// <summary>
    /// Reverses the bookkeeping from die: removes the trash job, lowers deadValue without going
    /// below 0, and removes the AI from the ship's crew.
    /// </summary>
    public void despawn()
    {
        if (selectedIcon != null)
        {
            detectionPanel.GetComponent<MouseUI>().removeSingleCrew(gameObject);
        }

        Manager.GetComponent<ManagerJobs>().removeTrash(gameObject, myShip);

        if (inSpace == false)
        {
            // The int cast truncates toward zero, which matches FloorToInt in die for non-negative
            // offsets.
            if (myShip.GetComponent<Tiles>().tiles[(int)(transform.position.x - myShip.transform.position.x), (int)(transform.position.z - (myShip.transform.position.z - 1f))].deadValue > 0)
            {
                myShip.GetComponent<Tiles>().tiles[(int)(transform.position.x - myShip.transform.position.x), (int)(transform.position.z - (myShip.transform.position.z - 1f))].deadValue--;
            }
        }

        myShip.GetComponent<Crew>().removeAI(this.gameObject);
        // Type, isDead and inSpace are reset, and isDespawn is set, before the texture refresh and
        // DestroyAPS.
        aiType = "Untrained";

        //remove the crew member

        isDead = false;
        inSpace = false;

        isDespawn = true;
        updateCharacterTexture();

        this.gameObject.DestroyAPS();
    }

    /// <summary>
    /// Tears down the selection, health and oxygen icons in one call, leaving the character's other
    /// state untouched.
    /// </summary>
    public void clearIcons()
    {
        clearSelectedIcon();

        if (healthIcon != null) { healthIcon.DestroyAPS(); healthIcon = null; }
        if (oxygenIcon != null) { oxygenIcon.DestroyAPS(); oxygenIcon = null; }
    }
}
