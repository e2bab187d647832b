/*
 * Turns a ship's crew into an array of save records. It first removes every crew member whose AI
 * is both dead and in space from the ship's live Crew.crewList. It then replaces Crew.crewSaveData
 * with a new CrewInfo array sized to the shortened list. Each slot is filled, index for index,
 * from the matching member's AI component. Members on one of the two trash tasks also get their
 * trash job's AI state copied into the trash-prefixed fields. Because the pruning edits crewList
 * itself, saving changes the running crew list and not just the saved copy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class ManagerOptions : MonoBehaviour
{
    /// <summary>
    /// Needs a Crew component on ship and an AI component on every crewList entry, since each step
    /// looks them up without null checks. On return, crewSaveData[i] describes crewList[i] for
    /// every i, so both collections have the same length and order. Running it again first prunes
    /// any newly dead crew in space and then rebuilds the array from scratch.
    /// </summary>
    private void setupCrewDataForSaving(GameObject ship)
    {
        // Walking from the last index down to 0 keeps RemoveAt safe. Removing entry i only shifts
        // entries above i, and those have already been checked. For example, with 5 members where
        // indices 1 and 3 are dead in space, the loop removes 3 and then 1, leaving 3 members in
        // their original relative order.
        for (int i = ship.GetComponent<Crew>().crewList.Count - 1; i >= 0; i--)
        {
            // Both flags must be set for removal. A dead member still aboard (inSpace false) stays
            // in the list and is saved with isDead true. A living member in space is also kept.
            if (ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().isDead && ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().inSpace)
            {
                ship.GetComponent<Crew>().crewList.RemoveAt(i);
            }
        }
        // The array is sized after pruning, so it has no empty slots for removed crew. An empty
        // crewList gives a zero-length array, and the filling loop below does not run.
        ship.GetComponent<Crew>().crewSaveData = new CrewInfo[ship.GetComponent<Crew>().crewList.Count];
        // The bound Count - 1 with <= visits every index from 0 to Count - 1, the same range as i
        // < Count.
        for (int i = 0; i <= ship.GetComponent<Crew>().crewList.Count - 1; i++)
        {
            // Logs each saved member's index and name to the Unity console, which helps match a
            // save record to a crew member.
            MonoBehaviour.print("saving index " + i + " " + ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiName);
            // Every slot gets a new CrewInfo, so fields this loop does not set keep that type's
            // defaults instead of values from an earlier save.
            ship.GetComponent<Crew>().crewSaveData[i] = new CrewInfo();
            // Stores the world-space position of the crew object's transform, not a local offset
            // within the ship.
            ship.GetComponent<Crew>().crewSaveData[i].aiPosition = ship.GetComponent<Crew>().crewList[i].transform.position;
            // Only the ship's GameObject name is kept, not a reference to it, so this needs myShip
            // to be non-null.
            ship.GetComponent<Crew>().crewSaveData[i].myShipName = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myShip.name;
            ship.GetComponent<Crew>().crewSaveData[i].aiName = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiName;
            ship.GetComponent<Crew>().crewSaveData[i].aiType = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiType;
            // aiTask is a string. Its value decides further down whether the trash job's state is
            // saved as well.
            ship.GetComponent<Crew>().crewSaveData[i].aiTask = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiTask;
            ship.GetComponent<Crew>().crewSaveData[i].aiHealth = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiHealth;
            ship.GetComponent<Crew>().crewSaveData[i].aiHealthMax = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiHealthMax;
            ship.GetComponent<Crew>().crewSaveData[i].aiOxygen = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiOxygen;
            ship.GetComponent<Crew>().crewSaveData[i].aiOxygenMax = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiOxygenMax;
            ship.GetComponent<Crew>().crewSaveData[i].aiMoral = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiMoral;
            ship.GetComponent<Crew>().crewSaveData[i].aiMoralMax = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiMoralMax;
            ship.GetComponent<Crew>().crewSaveData[i].aiEnergy = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiEnergy;
            ship.GetComponent<Crew>().crewSaveData[i].aiEnergyMax = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiEnergyMax;
            ship.GetComponent<Crew>().crewSaveData[i].aiFood = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiFood;
            ship.GetComponent<Crew>().crewSaveData[i].aiFoodMax = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiFoodMax;
            ship.GetComponent<Crew>().crewSaveData[i].aiWater = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiWater;
            ship.GetComponent<Crew>().crewSaveData[i].aiWaterMax = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiWaterMax;
            ship.GetComponent<Crew>().crewSaveData[i].aiExperience = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiExperience;
            ship.GetComponent<Crew>().crewSaveData[i].aiExperienceMax = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiExperienceMax;
            ship.GetComponent<Crew>().crewSaveData[i].aiGender = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiGender;
            ship.GetComponent<Crew>().crewSaveData[i].aiSkillEngineering = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiSkillEngineering;
            ship.GetComponent<Crew>().crewSaveData[i].aiSkillAgility = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiSkillAgility;
            ship.GetComponent<Crew>().crewSaveData[i].aiSkillEndurance = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiSkillEndurance;
            ship.GetComponent<Crew>().crewSaveData[i].aiSkillIntelligence = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiSkillIntelligence;
            ship.GetComponent<Crew>().crewSaveData[i].aiSkillCombat = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiSkillCombat;
            ship.GetComponent<Crew>().crewSaveData[i].baseSkillEngineering = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().baseSkillEngineering;
            ship.GetComponent<Crew>().crewSaveData[i].baseSkillAgility = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().baseSkillAgility;
            ship.GetComponent<Crew>().crewSaveData[i].baseSkillEndurance = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().baseSkillEndurance;
            ship.GetComponent<Crew>().crewSaveData[i].baseSkillIntelligence = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().baseSkillIntelligence;
            ship.GetComponent<Crew>().crewSaveData[i].baseSkillCombat = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().baseSkillCombat;
            ship.GetComponent<Crew>().crewSaveData[i].isWorking = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().isWorking;
            ship.GetComponent<Crew>().crewSaveData[i].isCleaning = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().isCleaning;
            ship.GetComponent<Crew>().crewSaveData[i].isPersonal = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().isPersonal;
            // isDead and inSpace are saved as they are. After the pruning above, no saved record
            // has both set.
            ship.GetComponent<Crew>().crewSaveData[i].isDead = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().isDead;
            ship.GetComponent<Crew>().crewSaveData[i].inSpace = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().inSpace;
            ship.GetComponent<Crew>().crewSaveData[i].isBeingWorked = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().isBeingWorked;
            ship.GetComponent<Crew>().crewSaveData[i].isBeingCarried = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().isBeingCarried;
            ship.GetComponent<Crew>().crewSaveData[i].haveAssignedWorkstation = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().haveAssignedWorkstation;
            ship.GetComponent<Crew>().crewSaveData[i].moveDirection = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().moveDirection;
            ship.GetComponent<Crew>().crewSaveData[i].countAirlock = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().countAirlock;
            ship.GetComponent<Crew>().crewSaveData[i].countFood = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().countFood;
            ship.GetComponent<Crew>().crewSaveData[i].countWater = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().countWater;
            ship.GetComponent<Crew>().crewSaveData[i].countSleep = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().countSleep;
            ship.GetComponent<Crew>().crewSaveData[i].countHeal = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().countHeal;
            ship.GetComponent<Crew>().crewSaveData[i].particle1 = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().particle1;
            ship.GetComponent<Crew>().crewSaveData[i].particle2 = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().particle2;
            // The target, job, utility, location, manual-target and workstation fields are
            // assigned straight from the AI. They are not looked up or converted here, so the
            // record holds whatever those AI fields hold at save time.
            ship.GetComponent<Crew>().crewSaveData[i].myCurrentTarget = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myCurrentTarget;
            ship.GetComponent<Crew>().crewSaveData[i].myJobReference = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myJobReference;
            ship.GetComponent<Crew>().crewSaveData[i].myUtilityReference = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myUtilityReference;
            ship.GetComponent<Crew>().crewSaveData[i].myNullLocation = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myNullLocation;
            ship.GetComponent<Crew>().crewSaveData[i].myBedLocation = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myBedLocation;
            ship.GetComponent<Crew>().crewSaveData[i].myVocationType = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myVocationType;
            ship.GetComponent<Crew>().crewSaveData[i].myManualTarget = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myManualTarget;
            ship.GetComponent<Crew>().crewSaveData[i].myAssignedWorkstation = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myAssignedWorkstation;
            // positionCache is set to Vector3.zero rather than read from the AI, so its live value
            // is never saved.
            ship.GetComponent<Crew>().crewSaveData[i].positionCache = Vector3.zero;
            ship.GetComponent<Crew>().crewSaveData[i].newTile = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().newTile;
            ship.GetComponent<Crew>().crewSaveData[i].oldTile = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().oldTile;
            // Moral, height and appearance values are copied next so a crew member's look and mood
            // can be stored along with their stats.
            ship.GetComponent<Crew>().crewSaveData[i].aiMoralCache = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().aiMoralCache;
            ship.GetComponent<Crew>().crewSaveData[i].heightMod = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().heightMod;
            ship.GetComponent<Crew>().crewSaveData[i].heightSpaceMod = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().heightSpaceMod;
            ship.GetComponent<Crew>().crewSaveData[i].heightRandomOffset = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().heightRandomOffset;
            ship.GetComponent<Crew>().crewSaveData[i].bodyType = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().bodyType;
            ship.GetComponent<Crew>().crewSaveData[i].headType = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().headType;
            ship.GetComponent<Crew>().crewSaveData[i].hairType = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().hairType;
            ship.GetComponent<Crew>().crewSaveData[i].itemColorAI = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().itemColorAI;
            ship.GetComponent<Crew>().crewSaveData[i].upgradeColorAI = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().upgradeColorAI;
            ship.GetComponent<Crew>().crewSaveData[i].decorationColorAI = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().decorationColorAI;
            ship.GetComponent<Crew>().crewSaveData[i].hairColorAI = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().hairColorAI;
            ship.GetComponent<Crew>().crewSaveData[i].faceColorAI = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().faceColorAI;
            ship.GetComponent<Crew>().crewSaveData[i].headColorAI = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().headColorAI;
            ship.GetComponent<Crew>().crewSaveData[i].bodyColorAI = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().bodyColorAI;
            // uniqueID is copied as is, which keeps each record tied to the same identifier the AI
            // had when saved.
            ship.GetComponent<Crew>().crewSaveData[i].uniqueID = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().uniqueID;
            ship.GetComponent<Crew>().crewSaveData[i].isManual = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().isManual;
            ship.GetComponent<Crew>().crewSaveData[i].isHeadingBackToShipForJob = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().isHeadingBackToShipForJob;
            ship.GetComponent<Crew>().crewSaveData[i].isLeavingShipToReenterDifferentPlace = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().isLeavingShipToReenterDifferentPlace;
            // This is the member's own ventDirection. It is replaced further down when the member
            // is on a trash task.
            ship.GetComponent<Crew>().crewSaveData[i].ventDirection = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().ventDirection;
            // The check reads the already-copied aiTask from the save record, not from the AI.
            // Only the exact strings "DumpingTrash" and "HeadingToTrash" choose this branch; any
            // other task, including a different spelling or case, goes to the else branch.
            if (ship.GetComponent<Crew>().crewSaveData[i].aiTask == "DumpingTrash" || ship.GetComponent<Crew>().crewSaveData[i].aiTask == "HeadingToTrash")
            {
                // Everything in this branch reads from myTrashJob, so it needs myTrashJob to be
                // set and to carry an AI component whenever the task is one of the two trash
                // tasks. It logs the trash job AI's name first.
                MonoBehaviour.print("I need to save " + ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().aiName);
                // The trash job's movement, height and appearance values go into trash-prefixed
                // fields, so they do not overwrite the crew member's own values of the same kind
                // stored above.
                ship.GetComponent<Crew>().crewSaveData[i].trashMoveDirection = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().moveDirection;
                ship.GetComponent<Crew>().crewSaveData[i].trashAiMoralCache = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().aiMoralCache;
                ship.GetComponent<Crew>().crewSaveData[i].trashHeightMod = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().heightMod;
                ship.GetComponent<Crew>().crewSaveData[i].trashHeightSpaceMod = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().heightSpaceMod;
                ship.GetComponent<Crew>().crewSaveData[i].trashHeightRandomOffset = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().heightRandomOffset;
                ship.GetComponent<Crew>().crewSaveData[i].trashBodyType = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().bodyType;
                ship.GetComponent<Crew>().crewSaveData[i].trashHeadType = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().headType;
                ship.GetComponent<Crew>().crewSaveData[i].trashHairType = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().hairType;
                ship.GetComponent<Crew>().crewSaveData[i].trashHairColorAI = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().hairColorAI;
                ship.GetComponent<Crew>().crewSaveData[i].trashFaceColorAI = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().faceColorAI;
                ship.GetComponent<Crew>().crewSaveData[i].trashHeadColorAI = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().headColorAI;
                ship.GetComponent<Crew>().crewSaveData[i].trashBodyColorAI = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().bodyColorAI;
                // The trash job's aiType is stored in its own field, separate from the crew
                // member's aiType.
                ship.GetComponent<Crew>().crewSaveData[i].trashAiType = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().aiType;
                // This writes to the unprefixed ventDirection field, so the value copied from the
                // crew member earlier in this loop is overwritten with the trash job's
                // ventDirection.
                ship.GetComponent<Crew>().crewSaveData[i].ventDirection = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().ventDirection;
                // The trash job's world position is stored separately from aiPosition, because the
                // job's AI has its own transform.
                ship.GetComponent<Crew>().crewSaveData[i].trashPosition = ship.GetComponent<Crew>().crewList[i].GetComponent<AI>().myTrashJob.GetComponent<AI>().transform.position;
            }
            else
            {
                // Outside the trash tasks, only trashAiType and trashMoveDirection are set here,
                // to string.Empty. The other trash fields keep whatever values the new CrewInfo
                // starts with.
                ship.GetComponent<Crew>().crewSaveData[i].trashAiType = string.Empty;
                ship.GetComponent<Crew>().crewSaveData[i].trashMoveDirection = string.Empty;
            }
        }
    }
}
