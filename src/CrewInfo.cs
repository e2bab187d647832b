/*
 * Stores one crew member's data: position, ship name, identity strings, paired current and maximum
 * stats, skills, state flags, counters, target and tile vectors, and appearance values, plus a
 * second set of trash-prefixed appearance fields. The [System.Serializable] attribute and public
 * fields let Unity's serializer and JsonUtility write and read it.
 */
using UnityEngine;

[System.Serializable]
public class CrewInfo
{
    public Vector3 aiPosition;
    public string myShipName;
    public string aiName;
    public string aiType;
    public string aiTask;
    /// <summary>
    /// Each stat is a current value followed by its Max counterpart; nothing in this class keeps
    /// the current value at or below the maximum.
    /// </summary>
    public int aiHealth;
    public int aiHealthMax;
    public int aiOxygen;
    public int aiOxygenMax;
    public int aiMoral;
    public int aiMoralMax;
    public int aiEnergy;
    public int aiEnergyMax;
    public int aiFood;
    public int aiFoodMax;
    public int aiWater;
    public int aiWaterMax;
    public int aiExperience;
    public int aiExperienceMax;
    public int aiGender;
    public int aiSkillEngineering;
    /// <summary>
    /// aiSkillAgility is a float, while baseSkillAgility and every other skill field are ints.
    /// </summary>
    public float aiSkillAgility;
    public int aiSkillEndurance;
    public int aiSkillIntelligence;
    public int aiSkillCombat;
    /// <summary>
    /// The base-prefixed skills are saved alongside the ai-prefixed skill values, so both numbers
    /// survive a save and load.
    /// </summary>
    public int baseSkillEngineering;
    public int baseSkillEndurance;
    public int baseSkillAgility;
    public int baseSkillIntelligence;
    public int baseSkillCombat;
    public bool isWorking;
    public bool isCleaning;
    public bool isPersonal;
    public bool isDead;
    public bool inSpace;
    public bool isBeingWorked;
    public bool isBeingCarried;
    public bool haveAssignedWorkstation;
    public string moveDirection;
    public int countAirlock;
    public int countFood;
    public int countWater;
    public int countSleep;
    public int countHeal;
    public string particle1;
    public string particle2;
    public Vector3 myCurrentTarget;
    public Vector3 myJobReference;
    public Vector3 myUtilityReference;
    public Vector3 myNullLocation;
    /// <summary>
    /// myBedLocation, myAssignedWorkstation, newTile and oldTile are Vector2, while the other
    /// stored targets and references are Vector3.
    /// </summary>
    public Vector2 myBedLocation;
    public string myVocationType;
    public Vector3 myManualTarget;
    public Vector2 myAssignedWorkstation;
    public Vector3 positionCache;
    public Vector2 newTile;
    public Vector2 oldTile;
    public int aiMoralCache;
    public float heightMod;
    public float heightSpaceMod;
    public float heightRandomOffset;
    public int bodyType;
    public int headType;
    public int hairType;
    public Color itemColorAI;
    public Color upgradeColorAI;
    public Color decorationColorAI;
    public Color hairColorAI;
    public Color faceColorAI;
    public Color headColorAI;
    public Color bodyColorAI;
    /// <summary>
    /// The trash-prefixed fields mirror the body, head, hair, colour, type, direction, morale cache
    /// and height fields above as a separate, independently stored set.
    /// </summary>
    public int trashBodyType;
    public int trashHeadType;
    public int trashHairType;
    public Color trashHairColorAI;
    public Color trashFaceColorAI;
    public Color trashHeadColorAI;
    public Color trashBodyColorAI;
    public string trashAiType;
    public string trashMoveDirection;
    public int trashAiMoralCache;
    public float trashHeightMod;
    public float trashHeightSpaceMod;
    public float trashHeightRandomOffset;
    /// <summary>
    /// uniqueID is a plain string; nothing in this class guarantees that it is unique or non-null.
    /// </summary>
    public string uniqueID;
    public bool isManual;
    public bool isHeadingBackToShipForJob;
    public bool isLeavingShipToReenterDifferentPlace;
    public Vector3 ventDirection;
    public Vector3 trashPosition;
}
