/*
 * Holds the mutable state of a single grid tile: type strings, selection and job flags, power,
 * walkability, leak, fire, dirt and wear values, occupancy and crew reference strings, neighbour
 * flags, texture coordinates and colours, shooting and coroutine flags, hit points, and GameObject
 * references for icons, lines, panels and sound. Unlike CrewInfo, it is not marked serializable,
 * and it holds live scene object references.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileInfo
{
	/// <summary>
	/// String fields start as null rather than empty until they are assigned.
	/// </summary>
	public string tileType;
	public string toBecome;

	public string structureType;
	/// <summary>
	/// This list has no initializer, so it is null until code assigns it; callers must check before
	/// adding to it.
	/// </summary>
	public List<Vector3> structureParts;

	public int structureMode;

    public bool inDragSelection;
	public bool inDragSelectionRemove;
    public bool inDragSelectionRemove2;

    public bool removeJob;

    public bool isExternalStructure;

    public bool isPowered;
    public bool wasPowered;

    public bool isWalkable;
    public bool isWalkableLeak;
    public bool isWalkableCore;

	public bool isLeakSource;
	public int leakValue;
	public int fireValue;
	public int deadValue;

	public int dirtValue;
	public int wearValue;

	public bool isBeingWorked;
	public bool isBedTaken;
	public bool isChairTaken;
	public bool isFireBeingFought;

    public bool isCurrentlyStationed;
    public int isCurrentlyStationedSkill;

    public bool isAssignedToWorker;
	public string myWorkUniqueCrewReference;
	public string myBedUniqueCrewReference;
    public string myAssignedWorkerReference;

	public bool isWorkable;
	public float workValue;

    /// <summary>
    /// Icon and effect fields start null. Because TileInfo is a class, assigning one to another
    /// variable shares these GameObject references and does not duplicate the objects.
    /// </summary>
    public GameObject workIcon;
    public GameObject selectedIcon;
    public GameObject fireIcon;
    public GameObject poweredIcon;
    public GameObject pointsIcon;
    public GameObject targettingIcon;
    public GameObject letterGameObject;
    public GameObject heatVentParticle;

    /// <summary>
    /// Each neighbour flag is a separate boolean that starts false; none is derived from another
    /// inside this class.
    /// </summary>
    public bool haveSpaceDirectNeighbour;
    public bool haveFloorDirectNeighbour;
    public bool haveTechnicalFloorDirectNeighbour;
	public bool haveFloorActualDirectNeighbour;
	public bool haveFloorAnyNeighbour;
    public bool haveFloorActualAnyNeighbour;
    public bool haveHullDirectNeighbour;
    public bool haveSpaceAnyNeighbour;
    public bool haveHullAnyNeighbour;
    public bool haveHullCornerNeighbour;

    public int uvLocation;
    public Vector2 texture;
    public Vector2 textureEnvironment;
    public Vector2 textureStructure;
    public Vector2 textureStructureMode;
    public Vector2 textureExterior;
    public Color tileColor;
    public Color environmentColor;
    public Color structureColor;
    public Color modeColor;
    public Color exteriorColor;

	public bool isShooting;
	public Vector3 shootTarget;
    public GameObject targetLine;
    public GameObject preTargetLine;
	public float nextShotDueAt;
	public float nextShotTimeModifier;
	/// <summary>
	/// Each of these three coroutine flags is a plain boolean, so nothing in this class prevents
	/// two coroutines from running at once.
	/// </summary>
	public bool shootingCoroutineRunning;
	public bool shieldBoostCoroutineRunning;
    public bool armorRepairerCoroutineRunning;

    /// <summary>
    /// tileHP and tileHPMax are independent ints; nothing here clamps tileHP to the maximum or to
    /// zero.
    /// </summary>
    public int tileHP;
    public int tileHPMax;
    /// <summary>
    /// Cleared when the tile's HP is restored, so its damage can reach the maximum again.
    /// </summary>
    public bool takenMaxDamage;
    /// <summary>
    /// Entry of Structures.structureUIDList for the structure (or hull or floor) on this tile.
    /// </summary>
    public int uIDIndex;

    public string letterValue;

    /// <summary>
    /// The three random values are plain ints with no range enforced in this class.
    /// </summary>
    public int randomValue1;
    public int randomValue2;
    public int randomValue3;

    public bool isAutoTarget;
    public GameObject soundEffect;
    public GameObject structureInfoPanel;
    public GameObject taskInfoPanel;

    public bool isStructureSelected;

}
