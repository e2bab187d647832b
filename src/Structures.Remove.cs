/*
 * Keeps the per-ship tile registries held in structure[0] in step when a tile is removed, hands
 * out those registries by type name, and refreshes the look of food and water cooler tiles.
 * removeFromStructureList first drops the tile from allTilesList. It then uses the type string to
 * pick one category list and delete the tile's coordinates from it. For some categories it then
 * calls a recalculation (shield size, mass, armor, shield or structure max HP) or lowers cargo
 * reserves through the ManagerResources component on Manager. allStructuresOfType maps the same
 * type strings onto the same list objects, so callers read and write the live registries. The two
 * update methods walk the food and water cooler lists, retexture tiles through the Tiles
 * component, and rebuild the tile meshes once at the end.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Structures : MonoBehaviour
{
    /// <summary>
    /// Takes grid coordinates and a type string. The coordinates are matched by equality against
    /// the float x and y of each stored Vector2, and the type is matched by exact, case-sensitive
    /// string comparison. The tile is always taken out of allTilesList. The category lists change
    /// only when the type matches one of the branches below. For an unrecognised type the final
    /// else prints a message and does nothing more, so the tile disappears from allTilesList but
    /// stays in any category list that still holds it.
    /// </summary>
    public void removeFromStructureList(int x, int y, string type, string source)    /// REMOVE THIS TILE FROM STRUCTURE LISTS
    {
        // Scans allTilesList from the end and stops at the first hit. If the same coordinates were
        // stored twice, only the later copy goes. For example, with entries (3,4), (5,6), (3,4),
        // removing (3,4) deletes index 2 and leaves index 0 in place.
        for (int i = structure[0].allTilesList.Count - 1; i >= 0; i--)
        {
            if (structure[0].allTilesList[i].x == x && structure[0].allTilesList[i].y == y)
            {
                // The break after RemoveAt is what limits this step to a single removal. Because
                // the scan runs backwards, no entry still to be visited has its index shifted by
                // the removal.
                structure[0].allTilesList.RemoveAt(i);
                break;
            }
        }

        // Only one branch of this chain runs. Unlike the allTilesList scan, the category loops
        // have no break, so every copy of the coordinates in the chosen list is removed. Each of
        // them counts down so RemoveAt never skips an entry. For example, with bedList (1,1),
        // (1,1), going from i=1 to i=0 removes both.
        if (type == "Bed")
        {
            // Beds need no follow-up: nothing is recalculated after the list shrinks.
            for (int i = structure[0].bedList.Count - 1; i >= 0; i--)
            {
                if (structure[0].bedList[i].x == x && structure[0].bedList[i].y == y)
                {
                    structure[0].bedList.RemoveAt(i);
                }
            }
        }
        else if (type == "Hull" || type == "HullCorner")
        {
            // Hull and HullCorner tiles share hullList, so either name removes from the same list.
            for (int i = structure[0].hullList.Count - 1; i >= 0; i--)
            {
                if (structure[0].hullList[i].x == x && structure[0].hullList[i].y == y)
                {
                    structure[0].hullList.RemoveAt(i);
                }
            }

            // Shield size and mass are recalculated only after hullList has lost the tile. The
            // string is a label passed to updateShieldSize and has no effect on which tile was
            // removed.
            updateShieldSize("removed hull");
            updateMass();
        }
        else if (type == "Floor")
        {
            // Floor tiles feed mass but not shield size, so this branch calls only updateMass.
            for (int i = structure[0].floorList.Count - 1; i >= 0; i--)
            {
                if (structure[0].floorList[i].x == x && structure[0].floorList[i].y == y)
                {
                    structure[0].floorList.RemoveAt(i);
                }
            }

            // Hull and Floor are the only branches in this method that call updateMass.
            updateMass();
        }
        else if (type == "Food")
        {
            for (int i = structure[0].foodList.Count - 1; i >= 0; i--)
            {
                if (structure[0].foodList[i].x == x && structure[0].foodList[i].y == y)
                {
                    structure[0].foodList.RemoveAt(i);
                }
            }
        }
        else if (type == "Chair")
        {
            for (int i = structure[0].chairList.Count - 1; i >= 0; i--)
            {
                if (structure[0].chairList[i].x == x && structure[0].chairList[i].y == y)
                {
                    structure[0].chairList.RemoveAt(i);
                }
            }
        }
        else if (type == "STable" || type == "MTable" || type == "LTable")
        {
            // The three table sizes share tableList, just as the two hull names share hullList.
            for (int i = structure[0].tableList.Count - 1; i >= 0; i--)
            {
                if (structure[0].tableList[i].x == x && structure[0].tableList[i].y == y)
                {
                    structure[0].tableList.RemoveAt(i);
                }
            }
        }
        else if (type == "CaptainsChair")
        {
            for (int i = structure[0].captainsChairList.Count - 1; i >= 0; i--)
            {
                if (structure[0].captainsChairList[i].x == x && structure[0].captainsChairList[i].y == y)
                {
                    structure[0].captainsChairList.RemoveAt(i);
                }
            }
        }
        else if (type == "WarpDrive")
        {
            for (int i = structure[0].warpDriveList.Count - 1; i >= 0; i--)
            {
                if (structure[0].warpDriveList[i].x == x && structure[0].warpDriveList[i].y == y)
                {
                    structure[0].warpDriveList.RemoveAt(i);
                }
            }
        }
        else if (type == "SMiningLaser")
        {
            // The mining laser is kept only in miningLaserList and is not touched in
            // allWeaponsList, unlike the S-prefixed weapon types further down.
            for (int i = structure[0].miningLaserList.Count - 1; i >= 0; i--)
            {
                if (structure[0].miningLaserList[i].x == x && structure[0].miningLaserList[i].y == y)
                {
                    structure[0].miningLaserList.RemoveAt(i);
                }
            }
        }
        else if (type == "Door")
        {
            for (int i = structure[0].doorList.Count - 1; i >= 0; i--)
            {
                if (structure[0].doorList[i].x == x && structure[0].doorList[i].y == y)
                {
                    structure[0].doorList.RemoveAt(i);
                }
            }
        }
        else if (type == "Airlock")
        {
            for (int i = structure[0].airlockList.Count - 1; i >= 0; i--)
            {
                if (structure[0].airlockList[i].x == x && structure[0].airlockList[i].y == y)
                {
                    structure[0].airlockList.RemoveAt(i);
                }
            }
        }

        else if (type == "SSolar")
        {
            // Solar, plant, engine and reactor sizes each keep their own list. The S, M and L
            // prefixes pick different lists rather than one shared list.
            for (int i = structure[0].SsolarList.Count - 1; i >= 0; i--)
            {
                if (structure[0].SsolarList[i].x == x && structure[0].SsolarList[i].y == y)
                {
                    structure[0].SsolarList.RemoveAt(i);
                }
            }
        }
        else if (type == "MSolar")
        {
            for (int i = structure[0].MsolarList.Count - 1; i >= 0; i--)
            {
                if (structure[0].MsolarList[i].x == x && structure[0].MsolarList[i].y == y)
                {
                    structure[0].MsolarList.RemoveAt(i);
                }
            }
        }
        else if (type == "LPlant")
        {
            for (int i = structure[0].LplantList.Count - 1; i >= 0; i--)
            {
                if (structure[0].LplantList[i].x == x && structure[0].LplantList[i].y == y)
                {
                    structure[0].LplantList.RemoveAt(i);
                }
            }
        }
        else if (type == "MPlant")
        {
            for (int i = structure[0].MplantList.Count - 1; i >= 0; i--)
            {
                if (structure[0].MplantList[i].x == x && structure[0].MplantList[i].y == y)
                {
                    structure[0].MplantList.RemoveAt(i);
                }
            }
        }
        else if (type == "SPlant")
        {
            for (int i = structure[0].SplantList.Count - 1; i >= 0; i--)
            {
                if (structure[0].SplantList[i].x == x && structure[0].SplantList[i].y == y)
                {
                    structure[0].SplantList.RemoveAt(i);
                }
            }
        }
        else if (type == "LEngine")
        {
            for (int i = structure[0].LengineList.Count - 1; i >= 0; i--)
            {
                if (structure[0].LengineList[i].x == x && structure[0].LengineList[i].y == y)
                {
                    structure[0].LengineList.RemoveAt(i);
                }
            }
        }
        else if (type == "MEngine")
        {
            for (int i = structure[0].MengineList.Count - 1; i >= 0; i--)
            {
                if (structure[0].MengineList[i].x == x && structure[0].MengineList[i].y == y)
                {
                    structure[0].MengineList.RemoveAt(i);
                }
            }
        }
        else if (type == "SEngine")
        {
            for (int i = structure[0].SengineList.Count - 1; i >= 0; i--)
            {
                if (structure[0].SengineList[i].x == x && structure[0].SengineList[i].y == y)
                {
                    structure[0].SengineList.RemoveAt(i);
                }
            }
        }
        else if (type == "MiniEngine")
        {
            for (int i = structure[0].MiniengineList.Count - 1; i >= 0; i--)
            {
                if (structure[0].MiniengineList[i].x == x && structure[0].MiniengineList[i].y == y)
                {
                    structure[0].MiniengineList.RemoveAt(i);
                }
            }
        }
        else if (type == "LReactor")
        {
            for (int i = structure[0].LreactorList.Count - 1; i >= 0; i--)
            {
                if (structure[0].LreactorList[i].x == x && structure[0].LreactorList[i].y == y)
                {
                    structure[0].LreactorList.RemoveAt(i);
                }
            }
        }
        else if (type == "MReactor")
        {
            for (int i = structure[0].MreactorList.Count - 1; i >= 0; i--)
            {
                if (structure[0].MreactorList[i].x == x && structure[0].MreactorList[i].y == y)
                {
                    structure[0].MreactorList.RemoveAt(i);
                }
            }
        }
        else if (type == "SReactor")
        {
            for (int i = structure[0].SreactorList.Count - 1; i >= 0; i--)
            {
                if (structure[0].SreactorList[i].x == x && structure[0].SreactorList[i].y == y)
                {
                    structure[0].SreactorList.RemoveAt(i);
                }
            }
        }
        else if (type == "LArmorPlate")
        {
            // Each armor plate size has its own list, but all three branches finish with the same
            // updateArmorMaxHP call once their list has shrunk.
            for (int i = structure[0].LarmorList.Count - 1; i >= 0; i--)
            {
                if (structure[0].LarmorList[i].x == x && structure[0].LarmorList[i].y == y)
                {
                    structure[0].LarmorList.RemoveAt(i);
                }
            }

            // Runs after LarmorList no longer holds the tile, so the armor maximum is recalculated
            // from the reduced list.
            updateArmorMaxHP();
        }
        else if (type == "MArmorPlate")
        {
            for (int i = structure[0].MarmorList.Count - 1; i >= 0; i--)
            {
                if (structure[0].MarmorList[i].x == x && structure[0].MarmorList[i].y == y)
                {
                    structure[0].MarmorList.RemoveAt(i);
                }
            }

            updateArmorMaxHP();
        }
        else if (type == "SArmorPlate")
        {
            for (int i = structure[0].SarmorList.Count - 1; i >= 0; i--)
            {
                if (structure[0].SarmorList[i].x == x && structure[0].SarmorList[i].y == y)
                {
                    structure[0].SarmorList.RemoveAt(i);
                }
            }

            updateArmorMaxHP();
        }
        else if (type == "NavigationConsole")
        {
            // Each console type has its own list, and removing a console triggers no recalculation
            // here.
            for (int i = structure[0].navigationConsoleList.Count - 1; i >= 0; i--)
            {
                if (structure[0].navigationConsoleList[i].x == x && structure[0].navigationConsoleList[i].y == y)
                {
                    structure[0].navigationConsoleList.RemoveAt(i);
                }
            }
        }
        else if (type == "RadarConsole")
        {
            for (int i = structure[0].radarConsoleList.Count - 1; i >= 0; i--)
            {
                if (structure[0].radarConsoleList[i].x == x && structure[0].radarConsoleList[i].y == y)
                {
                    structure[0].radarConsoleList.RemoveAt(i);
                }
            }
        }
        else if (type == "TargetingConsole")
        {
            for (int i = structure[0].targetingConsoleList.Count - 1; i >= 0; i--)
            {
                if (structure[0].targetingConsoleList[i].x == x && structure[0].targetingConsoleList[i].y == y)
                {
                    structure[0].targetingConsoleList.RemoveAt(i);
                }
            }
        }
        else if (type == "ShieldConsole")
        {
            for (int i = structure[0].shieldConsoleList.Count - 1; i >= 0; i--)
            {
                if (structure[0].shieldConsoleList[i].x == x && structure[0].shieldConsoleList[i].y == y)
                {
                    structure[0].shieldConsoleList.RemoveAt(i);
                }
            }
        }
        else if (type == "ArmorConsole")
        {
            for (int i = structure[0].armorConsoleList.Count - 1; i >= 0; i--)
            {
                if (structure[0].armorConsoleList[i].x == x && structure[0].armorConsoleList[i].y == y)
                {
                    structure[0].armorConsoleList.RemoveAt(i);
                }
            }
        }
        else if (type == "CommunicationsConsole")
        {
            for (int i = structure[0].communicationsConsoleList.Count - 1; i >= 0; i--)
            {
                if (structure[0].communicationsConsoleList[i].x == x && structure[0].communicationsConsoleList[i].y == y)
                {
                    structure[0].communicationsConsoleList.RemoveAt(i);
                }
            }
        }
        else if (type == "HeatConsole")
        {
            for (int i = structure[0].heatConsoleList.Count - 1; i >= 0; i--)
            {
                if (structure[0].heatConsoleList[i].x == x && structure[0].heatConsoleList[i].y == y)
                {
                    structure[0].heatConsoleList.RemoveAt(i);
                }
            }
        }
        else if (type == "ResearchConsole")
        {
            for (int i = structure[0].researchConsoleList.Count - 1; i >= 0; i--)
            {
                if (structure[0].researchConsoleList[i].x == x && structure[0].researchConsoleList[i].y == y)
                {
                    structure[0].researchConsoleList.RemoveAt(i);
                }
            }
        }
        else if (type == "MiningConsole")
        {
            for (int i = structure[0].miningConsoleList.Count - 1; i >= 0; i--)
            {
                if (structure[0].miningConsoleList[i].x == x && structure[0].miningConsoleList[i].y == y)
                {
                    structure[0].miningConsoleList.RemoveAt(i);
                }
            }
        }
        else if (type == "CommsArray")
        {
            for (int i = structure[0].commsArrayList.Count - 1; i >= 0; i--)
            {
                if (structure[0].commsArrayList[i].x == x && structure[0].commsArrayList[i].y == y)
                {
                    structure[0].commsArrayList.RemoveAt(i);
                }
            }
        }

        else if (type == "SHeatVent")
        {
            // The two heat vent sizes use separate lists, and no stat is recalculated when one is
            // removed.
            for (int i = structure[0].SheatVentList.Count - 1; i >= 0; i--)
            {
                if (structure[0].SheatVentList[i].x == x && structure[0].SheatVentList[i].y == y)
                {
                    structure[0].SheatVentList.RemoveAt(i);
                }
            }
        }

        else if (type == "MHeatVent")
        {
            for (int i = structure[0].MheatVentList.Count - 1; i >= 0; i--)
            {
                if (structure[0].MheatVentList[i].x == x && structure[0].MheatVentList[i].y == y)
                {
                    structure[0].MheatVentList.RemoveAt(i);
                }
            }
        }

        else if (type == "SLaser")
        {
            // SLaser is the first of seven weapon types (SLaser, STorpedo, SRocket, SPlasma,
            // SRailgun, SEMP, SChaingun). Each of them is listed twice: in its own list and in the
            // shared allWeaponsList. Both lists must be cleaned, or the tile would stay behind in
            // whichever one is skipped.
            for (int i = structure[0].laserList.Count - 1; i >= 0; i--)
            {
                if (structure[0].laserList[i].x == x && structure[0].laserList[i].y == y)
                {
                    structure[0].laserList.RemoveAt(i);
                }
            }

            // Removes every copy of the coordinates from allWeaponsList. This loop has no break,
            // so duplicates there go as well, unlike the single removal from allTilesList at the
            // top.
            for (int i = structure[0].allWeaponsList.Count - 1; i >= 0; i--)
            {
                if (structure[0].allWeaponsList[i].x == x && structure[0].allWeaponsList[i].y == y)
                {
                    structure[0].allWeaponsList.RemoveAt(i);
                }
            }
        }
        else if (type == "STorpedo")
        {
            for (int i = structure[0].torpedoList.Count - 1; i >= 0; i--)
            {
                if (structure[0].torpedoList[i].x == x && structure[0].torpedoList[i].y == y)
                {
                    structure[0].torpedoList.RemoveAt(i);
                }
            }

            // Same two-list removal as for lasers: first torpedoList, then the shared
            // allWeaponsList.
            for (int i = structure[0].allWeaponsList.Count - 1; i >= 0; i--)
            {
                if (structure[0].allWeaponsList[i].x == x && structure[0].allWeaponsList[i].y == y)
                {
                    structure[0].allWeaponsList.RemoveAt(i);
                }
            }
        }
        else if (type == "SRocket")
        {
            for (int i = structure[0].rocketList.Count - 1; i >= 0; i--)
            {
                if (structure[0].rocketList[i].x == x && structure[0].rocketList[i].y == y)
                {
                    structure[0].rocketList.RemoveAt(i);
                }
            }

            // Rocket branch: rocketList first, then allWeaponsList, in the same order as the other
            // weapon branches.
            for (int i = structure[0].allWeaponsList.Count - 1; i >= 0; i--)
            {
                if (structure[0].allWeaponsList[i].x == x && structure[0].allWeaponsList[i].y == y)
                {
                    structure[0].allWeaponsList.RemoveAt(i);
                }
            }
        }
        else if (type == "SPlasma")
        {
            for (int i = structure[0].plasmaList.Count - 1; i >= 0; i--)
            {
                if (structure[0].plasmaList[i].x == x && structure[0].plasmaList[i].y == y)
                {
                    structure[0].plasmaList.RemoveAt(i);
                }
            }

            // Plasma branch, following the same two-step pattern.
            for (int i = structure[0].allWeaponsList.Count - 1; i >= 0; i--)
            {
                if (structure[0].allWeaponsList[i].x == x && structure[0].allWeaponsList[i].y == y)
                {
                    structure[0].allWeaponsList.RemoveAt(i);
                }
            }
        }
        else if (type == "SRailgun")
        {
            for (int i = structure[0].railgunList.Count - 1; i >= 0; i--)
            {
                if (structure[0].railgunList[i].x == x && structure[0].railgunList[i].y == y)
                {
                    structure[0].railgunList.RemoveAt(i);
                }
            }

            // Railgun branch, following the same two-step pattern.
            for (int i = structure[0].allWeaponsList.Count - 1; i >= 0; i--)
            {
                if (structure[0].allWeaponsList[i].x == x && structure[0].allWeaponsList[i].y == y)
                {
                    structure[0].allWeaponsList.RemoveAt(i);
                }
            }
        }
        else if (type == "SEMP")
        {
            for (int i = structure[0].empList.Count - 1; i >= 0; i--)
            {
                if (structure[0].empList[i].x == x && structure[0].empList[i].y == y)
                {
                    structure[0].empList.RemoveAt(i);
                }
            }

            // EMP branch, following the same two-step pattern.
            for (int i = structure[0].allWeaponsList.Count - 1; i >= 0; i--)
            {
                if (structure[0].allWeaponsList[i].x == x && structure[0].allWeaponsList[i].y == y)
                {
                    structure[0].allWeaponsList.RemoveAt(i);
                }
            }
        }
        else if (type == "SChaingun")
        {
            for (int i = structure[0].chaingunList.Count - 1; i >= 0; i--)
            {
                if (structure[0].chaingunList[i].x == x && structure[0].chaingunList[i].y == y)
                {
                    structure[0].chaingunList.RemoveAt(i);
                }
            }

            // Chaingun is the last weapon branch with the two-step removal. The mining extender
            // and penetration types below are kept in single lists only.
            for (int i = structure[0].allWeaponsList.Count - 1; i >= 0; i--)
            {
                if (structure[0].allWeaponsList[i].x == x && structure[0].allWeaponsList[i].y == y)
                {
                    structure[0].allWeaponsList.RemoveAt(i);
                }
            }
        }
        else if (type == "MiningExtender")
        {
            for (int i = structure[0].miningExtenderList.Count - 1; i >= 0; i--)
            {
                if (structure[0].miningExtenderList[i].x == x && structure[0].miningExtenderList[i].y == y)
                {
                    structure[0].miningExtenderList.RemoveAt(i);
                }
            }
        }
        else if (type == "EnergyPenetration")
        {
            // The three penetration types each keep their own list and trigger no recalculation
            // when a tile is removed.
            for (int i = structure[0].energyPenetrationList.Count - 1; i >= 0; i--)
            {
                if (structure[0].energyPenetrationList[i].x == x && structure[0].energyPenetrationList[i].y == y)
                {
                    structure[0].energyPenetrationList.RemoveAt(i);
                }
            }
        }
        else if (type == "ProjectilePenetration")
        {
            for (int i = structure[0].projectilePenetrationList.Count - 1; i >= 0; i--)
            {
                if (structure[0].projectilePenetrationList[i].x == x && structure[0].projectilePenetrationList[i].y == y)
                {
                    structure[0].projectilePenetrationList.RemoveAt(i);
                }
            }
        }
        else if (type == "ExplosivePenetration")
        {
            for (int i = structure[0].explosivePenetrationList.Count - 1; i >= 0; i--)
            {
                if (structure[0].explosivePenetrationList[i].x == x && structure[0].explosivePenetrationList[i].y == y)
                {
                    structure[0].explosivePenetrationList.RemoveAt(i);
                }
            }
        }
        else if (type == "ShieldAmplifier")
        {
            // The shield and armor amplifier lists are only shrunk here. The shield recalculation
            // calls appear only in the Hull and SShield branches.
            for (int i = structure[0].shieldAmplifierList.Count - 1; i >= 0; i--)
            {
                if (structure[0].shieldAmplifierList[i].x == x && structure[0].shieldAmplifierList[i].y == y)
                {
                    structure[0].shieldAmplifierList.RemoveAt(i);
                }
            }
        }
        else if (type == "ArmorAmplifier")
        {
            for (int i = structure[0].armorAmplifierList.Count - 1; i >= 0; i--)
            {
                if (structure[0].armorAmplifierList[i].x == x && structure[0].armorAmplifierList[i].y == y)
                {
                    structure[0].armorAmplifierList.RemoveAt(i);
                }
            }
        }
        else if (type == "ShipCore")
        {
            // Removing a ship core only updates shipCoreList. Nothing else in this method reacts
            // to it.
            for (int i = structure[0].shipCoreList.Count - 1; i >= 0; i--)
            {
                if (structure[0].shipCoreList[i].x == x && structure[0].shipCoreList[i].y == y)
                {
                    structure[0].shipCoreList.RemoveAt(i);
                }
            }
        }
        else if (type == "SLifeSupport")
        {
            for (int i = structure[0].lifeSupportList.Count - 1; i >= 0; i--)
            {
                if (structure[0].lifeSupportList[i].x == x && structure[0].lifeSupportList[i].y == y)
                {
                    structure[0].lifeSupportList.RemoveAt(i);
                }
            }
        }
        else if (type == "SShield")
        {
            // SShield is the only branch that updates shields in two steps after the list shrinks:
            // first the maximum, then the current shield.
            for (int i = structure[0].shieldList.Count - 1; i >= 0; i--)
            {
                if (structure[0].shieldList[i].x == x && structure[0].shieldList[i].y == y)
                {
                    structure[0].shieldList.RemoveAt(i);
                }
            }
            // The maximum is recalculated before updateShield runs, so that call sees the new
            // maximum. The false flag and label go straight to updateShield.
            updateShieldMaxHP();
            updateShield("remove shield from list", false);
        }
        else if (type == "SShieldBoost")
        {
            // Shield boosters and armor repairers are only taken out of their lists, with no
            // recalculation.
            for (int i = structure[0].shieldBoostList.Count - 1; i >= 0; i--)
            {
                if (structure[0].shieldBoostList[i].x == x && structure[0].shieldBoostList[i].y == y)
                {
                    structure[0].shieldBoostList.RemoveAt(i);
                }
            }
        }
        else if (type == "SArmorRepairer")
        {
            for (int i = structure[0].armorRepairerList.Count - 1; i >= 0; i--)
            {
                if (structure[0].armorRepairerList[i].x == x && structure[0].armorRepairerList[i].y == y)
                {
                    structure[0].armorRepairerList.RemoveAt(i);
                }
            }
        }
        else if (type == "CargoRack" || type == "SCrate" || type == "MCrate" || type == "LCrate")
        {
            // The four cargo types share crateList but reduce reserves by different amounts. The
            // reserve change runs before the list removal and is made once per call, whether or
            // not the coordinates were found in crateList. For example, if cargoLarge were 40,
            // removing an LCrate would pass -40 to updateResourceReserves.
            if(type == "CargoRack")
            {
                // The component is looked up on Manager at each call. The negated field turns the
                // capacity the rack provides into a reduction, and gameObject identifies this ship
                // to updateResourceReserves.
                Manager.GetComponent<ManagerResources>().updateResourceReserves("Cargo", -cargoRack, gameObject, "remove Rack cargo on crate add");
            }
            else if (type == "SCrate")
            {
                Manager.GetComponent<ManagerResources>().updateResourceReserves("Cargo", -cargoSmall, gameObject, "remove s cargo on crate add");
            }
            else if (type == "MCrate")
            {
                Manager.GetComponent<ManagerResources>().updateResourceReserves("Cargo", -cargoMedium, gameObject, "remove m cargo on crate add");
            }
            else if (type == "LCrate")
            {
                Manager.GetComponent<ManagerResources>().updateResourceReserves("Cargo", -cargoLarge, gameObject, "remove l cargo on crate add");
            }
            // Every copy of the coordinates is removed from crateList, whichever of the four crate
            // names was passed.
            for (int i = structure[0].crateList.Count - 1; i >= 0; i--)
            {
                if (structure[0].crateList[i].x == x && structure[0].crateList[i].y == y)
                {
                    structure[0].crateList.RemoveAt(i);
                }
            }
        }
        else if (type == "HealthPad")
        {
            // Health pads, CPUs, CPU panels and radars each have one list and trigger no
            // recalculation when removed.
            for (int i = structure[0].healthPadList.Count - 1; i >= 0; i--)
            {
                if (structure[0].healthPadList[i].x == x && structure[0].healthPadList[i].y == y)
                {
                    structure[0].healthPadList.RemoveAt(i);
                }
            }
        }
        else if (type == "CPU")
        {
            for (int i = structure[0].cpuList.Count - 1; i >= 0; i--)
            {
                if (structure[0].cpuList[i].x == x && structure[0].cpuList[i].y == y)
                {
                    structure[0].cpuList.RemoveAt(i);
                }
            }
        }
        else if (type == "CPUPanel")
        {
            for (int i = structure[0].cpuPanelList.Count - 1; i >= 0; i--)
            {
                if (structure[0].cpuPanelList[i].x == x && structure[0].cpuPanelList[i].y == y)
                {
                    structure[0].cpuPanelList.RemoveAt(i);
                }
            }
        }
        else if (type == "Radar")
        {
            for (int i = structure[0].radarList.Count - 1; i >= 0; i--)
            {
                if (structure[0].radarList[i].x == x && structure[0].radarList[i].y == y)
                {
                    structure[0].radarList.RemoveAt(i);
                }
            }
        }
        else if (type == "WaterCooler")
        {
            // Water coolers are only taken out of waterCoolerList here. Their textures are
            // refreshed separately by updateWaterStructures.
            for (int i = structure[0].waterCoolerList.Count - 1; i >= 0; i--)
            {
                if (structure[0].waterCoolerList[i].x == x && structure[0].waterCoolerList[i].y == y)
                {
                    structure[0].waterCoolerList.RemoveAt(i);
                }
            }
        }
        else if (type == "FloorMarking")
        {
            // Floor and hull markings keep their own lists apart from floorList and hullList, so
            // removing a marking leaves mass and shield size as they were.
            for (int i = structure[0].floorMarkingList.Count - 1; i >= 0; i--)
            {
                if (structure[0].floorMarkingList[i].x == x && structure[0].floorMarkingList[i].y == y)
                {
                    structure[0].floorMarkingList.RemoveAt(i);
                }
            }
        }
        else if (type == "HullMarking")
        {
            for (int i = structure[0].hullMarkingList.Count - 1; i >= 0; i--)
            {
                if (structure[0].hullMarkingList[i].x == x && structure[0].hullMarkingList[i].y == y)
                {
                    structure[0].hullMarkingList.RemoveAt(i);
                }
            }
        }
        else if (type == "HullBrace")
        {
            // HullBrace is the last recognised type. Any other string falls through to the print
            // in the final else, after allTilesList has already lost the tile.
            for (int i = structure[0].hullBraceList.Count - 1; i >= 0; i--)
            {
                if (structure[0].hullBraceList[i].x == x && structure[0].hullBraceList[i].y == y)
                {
                    structure[0].hullBraceList.RemoveAt(i);
                }
            }
            // Structure max HP is recalculated only when a hull brace is removed, and only after
            // hullBraceList has shrunk.
            updateStructureMaxHP();
        }

        else print("not in a list: " + type);
    }

    /// <summary>
    /// Returns the list held in structure[0] itself, not a copy. Adding to or removing from the
    /// result changes the ship's registry directly. Several names share one list, as in
    /// removeFromStructureList: Hull and HullCorner give hullList, and CargoRack, SCrate, MCrate
    /// and LCrate give crateList.
    /// </summary>
    public List<Vector2> allStructuresOfType(string type)
    {
        // The checks run in order and the first exact, case-sensitive match wins. Each name
        // appears once, so the order does not change which list is returned.
        if (type == "Bed") return structure[0].bedList;
        else if (type == "Food") return structure[0].foodList;
        else if (type == "Chair") return structure[0].chairList;
        else if (type == "CaptainsChair") return structure[0].captainsChairList;
        else if (type == "WarpDrive") return structure[0].warpDriveList;
        else if (type == "SMiningLaser") return structure[0].miningLaserList;
        else if (type == "Door") return structure[0].doorList;
        else if (type == "Airlock") return structure[0].airlockList;
        else if (type == "SSolar") return structure[0].SsolarList;
        else if (type == "MSolar") return structure[0].MsolarList;
        else if (type == "Hull" || type == "HullCorner") return structure[0].hullList;
        else if (type == "Floor") return structure[0].floorList;
        else if (type == "LPlant") return structure[0].LplantList;
        else if (type == "MPlant") return structure[0].MplantList;
        else if (type == "SPlant") return structure[0].SplantList;
        else if (type == "LEngine") return structure[0].LengineList;
        else if (type == "MEngine") return structure[0].MengineList;
        else if (type == "SEngine") return structure[0].SengineList;
        else if (type == "MiniEngine") return structure[0].MiniengineList;
        else if (type == "LReactor") return structure[0].LreactorList;
        else if (type == "MReactor") return structure[0].MreactorList;
        else if (type == "SReactor") return structure[0].SreactorList;
        else if (type == "NavigationConsole") return structure[0].navigationConsoleList;
        else if (type == "RadarConsole") return structure[0].radarConsoleList;
        else if (type == "TargetingConsole") return structure[0].targetingConsoleList;
        else if (type == "ShieldConsole") return structure[0].shieldConsoleList;
        else if (type == "ArmorConsole") return structure[0].armorConsoleList;
        else if (type == "CommunicationsConsole") return structure[0].communicationsConsoleList;
        else if (type == "HeatConsole") return structure[0].heatConsoleList;
        else if (type == "ResearchConsole") return structure[0].researchConsoleList;
        else if (type == "MiningConsole") return structure[0].miningConsoleList;
        else if (type == "CommsArray") return structure[0].commsArrayList;

        else if (type == "SHeatVent") return structure[0].SheatVentList;
        else if (type == "MHeatVent") return structure[0].MheatVentList;
        else if (type == "SLifeSupport") return structure[0].lifeSupportList;

        // combat
        else if (type == "SLaser") return structure[0].laserList;
        else if (type == "SShield") return structure[0].shieldList;
        else if (type == "SShieldBoost") return structure[0].shieldBoostList;
        else if (type == "SArmorRepairer") return structure[0].armorRepairerList;
        else if (type == "STorpedo") return structure[0].torpedoList;
        else if (type == "SRocket") return structure[0].rocketList;
        else if (type == "SPlasma") return structure[0].plasmaList;
        else if (type == "SRailgun") return structure[0].railgunList;
        else if (type == "SEMP") return structure[0].empList;
        else if (type == "SChaingun") return structure[0].chaingunList;

        // cargo
        else if (type == "CargoRack" || type == "SCrate" || type == "MCrate" || type == "LCrate") return structure[0].crateList;

        // armor
        else if (type == "LArmorPlate") return structure[0].LarmorList;
        else if (type == "MArmorPlate") return structure[0].MarmorList;
        else if (type == "SArmorPlate") return structure[0].SarmorList;

        else if (type == "HealthPad") return structure[0].healthPadList;
        else if (type == "CPU") return structure[0].cpuList;
        else if (type == "CPUPanel") return structure[0].cpuPanelList;
        else if (type == "Radar") return structure[0].radarList;

        else if (type == "WaterCooler") return structure[0].waterCoolerList;
        else if (type == "FloorMarking") return structure[0].floorMarkingList;
        else if (type == "HullMarking") return structure[0].hullMarkingList;

        else if (type == "MiningExtender") return structure[0].miningExtenderList;

        else if (type == "EnergyPenetration") return structure[0].energyPenetrationList;
        else if (type == "ProjectilePenetration") return structure[0].projectilePenetrationList;
        else if (type == "ExplosivePenetration") return structure[0].explosivePenetrationList;

        else if (type == "ShipCore") return structure[0].shipCoreList;

        else if (type == "ShieldAmplifier") return structure[0].shieldAmplifierList;
        else if (type == "ArmorAmplifier") return structure[0].armorAmplifierList;
        else if (type == "HullBrace") return structure[0].hullBraceList;

        else
        {
            // print here is MonoBehaviour.print, which writes the message to the Unity console.
            // Execution then carries on normally, with no exception.
            print("Error - type not recognised to return list");
            // An unknown type gets a brand-new empty list on every call. Nothing in structure[0]
            // refers to it, so anything a caller adds to it is not kept anywhere.
            return new List<Vector2>();
        }
    }

    /// <summary>
    /// Sets every food tile to one of two display modes depending on whether stored food covers the
    /// requirement. It then rebuilds the Structure mesh once.
    /// </summary>
    public void updateFoodStructures()
    {
        // Mode 1 is used when reserves are enough, and mode 2 replaces it just below when they are
        // short.
        int isHungry = 1;
        // The comparison is strict. With reservesFood 5 and foodRequirement 8 the mode becomes 2,
        // and with 8 and 8 it stays 1.
        if (structure[0].reservesFood < structure[0].foodRequirement) isHungry = 2;

        // Grid indices come from casting the stored float coordinates to int, which truncates
        // toward zero. Whole-number positions such as (4,7) therefore map straight back to
        // tiles[4,7].
        foreach (Vector2 listPos in structure[0].foodList)
        {
            // Only tiles whose mode actually changes are written and retextured. Calling this
            // again with unchanged reserves does no per-tile texture work.
            if (GetComponent<Tiles>().tiles[(int)listPos.x, (int)listPos.y].structureMode != isHungry)
            {
                GetComponent<Tiles>().tiles[(int)listPos.x, (int)listPos.y].structureMode = isHungry;
                // Retextures just this one tile. The false flag and label are passed straight
                // through to Tiles.updateTexture.
                GetComponent<Tiles>().updateTexture((int)listPos.x, (int)listPos.y, false, "updating food machine");
            }
        }

        // The Structure mesh is rebuilt once, after all per-tile changes. This happens even when
        // foodList is empty or no tile's mode changed.
        GetComponent<Tiles>().updateTileMesh("Structure");
    }

    /// <summary>
    /// Retextures every water cooler tile without changing any tile state. It then rebuilds both
    /// the Structure and Exterior meshes, unlike the food update, which rebuilds only Structure.
    /// </summary>
    public void updateWaterStructures()
    {
        // No comparison is done here, so every cooler is retextured on each call, whatever its
        // current state.
        foreach (Vector2 listPos in structure[0].waterCoolerList)
        {
            // The Tiles component is fetched again on each pass through the loop, and the float
            // coordinates are truncated to int indices as in the food update.
            GetComponent<Tiles>().updateTexture((int)listPos.x, (int)listPos.y, false, "updating food machine");
        }

        // Both rebuilds run after the loop and always run, even when waterCoolerList is empty.
        GetComponent<Tiles>().updateTileMesh("Structure");
        GetComponent<Tiles>().updateTileMesh("Exterior");
    }
}
