/*
 * Works out which hull piece shape a tile should show from its neighbours, loads the palette
 * colours from the Structures component, keeps a tile's targeting line in step with its shooting
 * state, and writes per-tile UV and colour entries for the leak and structure-mode layers.
 * getNeighbours fills the shared up/down/left/right and diagonal fields, plus their toBecome
 * counterparts, for one tile. getHullAngle reads those fields, so getNeighbours must run first
 * with the same x and y. updateLeakVisual and updateTargetLine read colours that updateTileColors
 * stores, such as leakColor, miningLineColor and targetLineColor. The UV methods reuse fields such
 * as uvLocation and textureEnvironment as scratch space on each call.
 */
using UnityEngine;
using System;

// This class handles getting the environment/structure colors.

public partial class Tiles : MonoBehaviour {

    /// <summary>
    /// Returns 0 to 4 for a hull tile whose quarter-turn is rotate (0 to 3): 1 is a straight run, 4
    /// is the straight case whose diagonal lacks support, 2 and 3 are the two one-sided corner
    /// cases, and 0 means no match, which includes any rotate outside 0 to 3. When toBecome is true
    /// only the planned tile types count, and exterior Floor is ignored. When toBecome is false the
    /// current types count, and exterior lets Floor act as Hull. It indexes x±1 and y±1, so the
    /// tile must not lie on the grid edge.
    /// </summary>
    private int getHullAngle(int x, int y, int rotate, bool exterior, bool toBecome) {

        // -1 marks a neighbour that is not a corner, so it never equals any rotation 0 to 3 tested
        // below.
        int up_rotation = -1;
        int down_rotation = -1;
        int left_rotation = -1;
        int right_rotation = -1;

        // We need to know the rotations of the "orthogonal" neighbors.
        if (up == "HullCorner" || upToBecome == "HullCorner") {
            // A corner's rotation is read from the z of its first structure part, cast to int. It
            // is read when either the current type or the planned type is HullCorner, so it is
            // available to both branches below.
            up_rotation = (int)tiles[x,y+1].structureParts[0].z;
        }

        if (down == "HullCorner" || downToBecome == "HullCorner") {
            down_rotation = (int)tiles[x,y-1].structureParts[0].z;
        }

        if (left == "HullCorner" || leftToBecome == "HullCorner") {
            left_rotation = (int)tiles[x-1,y].structureParts[0].z;
        }

        if (right == "HullCorner" || rightToBecome == "HullCorner") {
            right_rotation = (int)tiles[x+1,y].structureParts[0].z;
        }

        // Stays 0 unless one of the three mutually exclusive type tests below matches.
        int type = 0;

        // A side counts as present if it is Hull, or if it is a HullCorner turned so that one of
        // its arms faces this tile. For up that means rotation 0 or 1, for down 2 or 3, for left 0
        // or 3 and for right 1 or 2.
        bool have_up = false;
        bool have_down = false;
        bool have_left = false;
        bool have_right = false;


        // Because && binds tighter than ||, each test reads as Hull OR (HullCorner AND a matching
        // rotation).
        if (toBecome) {
            if (upToBecome == "Hull" || upToBecome == "HullCorner" && (up_rotation == 0 || up_rotation == 1)) {
                have_up = true;
            }

            if (downToBecome == "Hull" || downToBecome == "HullCorner" && (down_rotation == 2 || down_rotation == 3)) {
                have_down = true;
            }

            if (leftToBecome == "Hull" || leftToBecome == "HullCorner" && (left_rotation == 0 || left_rotation == 3)) {
                have_left = true;
            }

            if (rightToBecome == "Hull" || rightToBecome == "HullCorner" && (right_rotation == 1 || right_rotation == 2)) {
                have_right = true;
            }
        } else {
            // Exterior hull also joins to plain Floor, so an exterior tile next to Floor is
            // treated as having hull on that side.
            if (up == "Hull" || (exterior && up == "Floor") || up == "HullCorner" && (up_rotation == 0 || up_rotation == 1)) {
                have_up = true;
            }

            if (down == "Hull" || (exterior && down == "Floor") || down == "HullCorner" && (down_rotation == 2 || down_rotation == 3)) {
                have_down = true;
            }

            if (left == "Hull" || (exterior && left == "Floor") || left == "HullCorner" && (left_rotation == 0 || left_rotation == 3)) {
                have_left = true;
            }

            if (right == "Hull" || (exterior && right == "Floor") || right == "HullCorner" && (right_rotation == 1 || right_rotation == 2)) {
                have_right = true;
            }
        }

        // ------- Type 1: Straight line hull.
        if (((rotate == 0 && have_right && have_down) || (rotate == 1 && have_left && have_down) || (rotate == 2 && have_left && have_up) || rotate == 3 && have_right && have_up)) {
            // Both sides that rotate faces are present. For example, rotate 0 with Hull to the
            // right and below gives type 1 here, before the diagonal check below.
            type = 1;

            // The diagonal rotations are read only in the mode being evaluated: current types when
            // toBecome is false and planned types when it is true.
            int upleft_rotation = -1;
            int upright_rotation = -1;
            int downleft_rotation = -1;
            int downright_rotation = -1;

            // We need to know the rotations of the "diagonal" neighbors.
            if ((!toBecome && upleft == "HullCorner") || (toBecome && upleftToBecome == "HullCorner")) {
                upleft_rotation = (int)tiles[x-1,y+1].structureParts[0].z;
            }

            if ((!toBecome && upright == "HullCorner") || (toBecome && uprightToBecome == "HullCorner")) {
                upright_rotation = (int)tiles[x+1,y+1].structureParts[0].z;
            }

            if ((!toBecome && downleft == "HullCorner") || (toBecome && downleftToBecome == "HullCorner")) {
                downleft_rotation = (int)tiles[x-1,y-1].structureParts[0].z;
            }

            if ((!toBecome && downright == "HullCorner") || (toBecome && downrightToBecome == "HullCorner")) {
                downright_rotation = (int)tiles[x+1,y-1].structureParts[0].z;
            }

            // A diagonal counts only if it continues the hull. That means it is Hull next to a
            // compatible vertical neighbour, or a HullCorner with the one rotation that faces back
            // toward this tile.
            bool have_upleft = false;
            bool have_upright = false;
            bool have_downleft = false;
            bool have_downright = false;

            // The planned branch ignores the exterior-Floor rule, which matches the orthogonal
            // checks above.
            if (toBecome) {
                // This is for type 3 (straight line left or right angle)
                if ((upleftToBecome == "Hull" && (upToBecome == "Hull" || (upToBecome == "HullCorner" && up_rotation == 1))) || (upleftToBecome == "HullCorner" && upleft_rotation == 0)) {
                    have_upleft = true;
                }

                if ((uprightToBecome == "Hull" && (upToBecome == "Hull" || (upToBecome == "HullCorner" && up_rotation == 0))) || (uprightToBecome == "HullCorner" && upright_rotation == 1)) {
                    have_upright = true;
                }

                if ((downleftToBecome == "Hull" && (downToBecome == "Hull" || (downToBecome == "HullCorner" && down_rotation == 2))) || (downleftToBecome == "HullCorner" && downleft_rotation == 3)) {
                    have_downleft = true;
                }

                if ((downrightToBecome == "Hull" && (downToBecome == "Hull" || (downToBecome == "HullCorner" && down_rotation == 3))) || (downrightToBecome == "HullCorner" && downright_rotation == 2)) {
                    have_downright = true;
                }
            } else {
                // This is for type 3 (straight line left or right angle)
                if (((upleft == "Hull" || (exterior && upleft == "Floor")) && (up == "Hull" || (exterior && up == "Floor") || (up == "HullCorner" && up_rotation == 1))) || (upleft == "HullCorner" && upleft_rotation == 0)) {
                    // The diagonal Hull or exterior Floor must sit above an up neighbour that is
                    // Hull, exterior Floor or a corner with rotation 1. Otherwise the diagonal is
                    // not joined to this tile.
                    have_upleft = true;
                }

                if (((upright == "Hull" || (exterior && upright == "Floor")) && (up == "Hull" || (exterior && up == "Floor") || (up == "HullCorner" && up_rotation == 0))) || (upright == "HullCorner" && upright_rotation == 1)) {
                    have_upright = true;
                }

                if (((downleft == "Hull" || (exterior && downleft == "Floor")) && (down == "Hull" || exterior && down == "Floor" || (down == "HullCorner" && down_rotation == 2))) || (downleft == "HullCorner" && downleft_rotation == 3)) {
                    have_downleft = true;
                }

                if (((downright == "Hull" || (exterior && downright == "Floor")) && (down == "Hull" || exterior && down == "Floor" || (down == "HullCorner" && down_rotation == 3))) || (downright == "HullCorner" && downright_rotation == 2)) {
                    have_downright = true;
                }
            }

            // Downgrades the straight run to type 4 when the diagonal between the two present
            // sides is missing, or when that side's neighbour is a corner whose rotation points
            // back in. Example: rotate 0 with Hull right and below but Floor at down-right on
            // interior hull gives have_downright false, so the result is 4. If down-right were
            // Hull, the result would stay 1 because right_rotation is -1, not 2.
            if ((rotate == 0 && (!have_downright || (have_right && right_rotation == 2))) || (rotate == 1 && (!have_downleft || (have_left && left_rotation == 3))) || (rotate == 2 && (!have_upleft || (have_left && left_rotation == 0))) || (rotate == 3 && (!have_upright || (have_right && right_rotation == 1)))) {
                type = 4;
            }
        }

        // ------- Type 2: Right corner hull.
        if ((rotate == 0 && !have_right && have_down) || (rotate == 1 && !have_left && have_down) || (rotate == 2 && !have_left && have_up) || (rotate == 3 && !have_right && have_up)) {
            // Only the vertical side is present (down for rotate 0 and 1, up for rotate 2 and 3).
            // Its test negates the horizontal side, so it can never match together with type 1 or
            // type 3.
            type = 2;
        }

        // -------  Type 3: Left corner hull.
        if ((rotate == 0 && have_right && !have_down)  || (rotate == 1 && have_left && !have_down) || (rotate == 2 && have_left && !have_up) || (rotate == 3 && have_right && !have_up)) {
            // Only the horizontal side is present (right for rotate 0 and 3, left for rotate 1 and
            // 2), with the vertical side missing.
            type = 3;
        }

        // A tile with neither facing side present keeps type 0.
        return type;
    }

    // Gets the 8 adjacent tile types.
    private void getNeighbours(int x, int y) {
        // Gets the 8 surrounding tiletypes.
        left = tiles[x-1, y].tileType;
        // Fills the shared neighbour fields that getHullAngle reads. Up is y+1 and down is y-1.
        // Any tile on the array edge throws an out-of-range exception here.
        right = tiles[x+1, y].tileType;
        up = tiles[x, y+1].tileType;
        down = tiles[x, y-1].tileType;

        upleft = tiles[x-1, y+1].tileType;
        upright = tiles[x+1, y+1].tileType;
        downleft = tiles[x-1, y-1].tileType;
        downright = tiles[x+1, y-1].tileType;

        // The planned types are cached next to the current types so getHullAngle can evaluate
        // either state without reaching back into the grid.
        leftToBecome = tiles[x-1, y].toBecome;
        rightToBecome = tiles[x+1, y].toBecome;
        upToBecome = tiles[x, y+1].toBecome;
        downToBecome = tiles[x, y-1].toBecome;

        upleftToBecome = tiles[x-1, y+1].toBecome;
        uprightToBecome = tiles[x+1, y+1].toBecome;
        downleftToBecome = tiles[x-1, y-1].toBecome;
        downrightToBecome = tiles[x+1, y-1].toBecome;
    }

    // Gets the colors from the Palette set in the inspector.
    public void updateTileColors() {
        // Each palette entry is copied from the first entry of the Structures component's
        // structure list. That list must hold at least one element before this runs.
        underConstruction = GetComponent<Structures>().structure[0].structureConstructionColor;
        hullColor = GetComponent<Structures>().structure[0].structureHullColor;
        hullArmorColor = GetComponent<Structures>().structure[0].structureHullArmorColor;
        hullExteriorColor = GetComponent<Structures>().structure[0].structureHullExteriorColor;
        floorColor = GetComponent<Structures>().structure[0].structureFloorColor;
        // Some colours are passed through adjustColorTransparency with a per-layer second argument
        // here, such as 1 for leaks, 0.7 for most console modes and 0.5 for glass. Others are
        // stored as they are.
        leakColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structureLeakColor, 1);

        general = GetComponent<Structures>().structure[0].generalUniform;
        science = GetComponent<Structures>().structure[0].scienceUniform;
        systems = GetComponent<Structures>().structure[0].systemsUniform;
        engineer = GetComponent<Structures>().structure[0].engineerUniform;
        military = GetComponent<Structures>().structure[0].militaryUniform;
        captain = GetComponent<Structures>().structure[0].captainUniform;

        structureCrateColor = GetComponent<Structures>().structure[0].structureCrateColor;
        structureEngineColor = GetComponent<Structures>().structure[0].structureEngineColor;
        structureBedColor = GetComponent<Structures>().structure[0].structureBedColor;
        structureChairColor = GetComponent<Structures>().structure[0].structureChairColor;
        structureCaptainsChairColor = GetComponent<Structures>().structure[0].structureCaptainsChairColor;
        structureCaptainsChairModeColor = GetComponent<Structures>().structure[0].structureCaptainsChairModeColor;
        structureWarpDriveColor = GetComponent<Structures>().structure[0].structureWarpDriveColor;
        structureWarpDriveModeColor = GetComponent<Structures>().structure[0].structureWarpDriveModeColor;
        structureSMiningLaserColor = GetComponent<Structures>().structure[0].structureSMiningLaserColor;
        structureSMiningLaserModeColor = GetComponent<Structures>().structure[0].structureSMiningLaserModeColor;
        structureWeaponUpgradeColor = GetComponent<Structures>().structure[0].structureWeaponUpgradeColor;
        structureEnergyUpgradeColor = GetComponent<Structures>().structure[0].structureEnergyUpgradeColor;
        structureProjectileUpgradeColor = GetComponent<Structures>().structure[0].structureProjectileUpgradeColor;
        structureExplosiveUpgradeColor = GetComponent<Structures>().structure[0].structureExplosiveUpgradeColor;
        structureTableColor = GetComponent<Structures>().structure[0].structureTableColor;
        structureFoodColor = GetComponent<Structures>().structure[0].structureFoodColor;
        structurePlantBoxColor = GetComponent<Structures>().structure[0].structurePlantBoxColor;
        structurePlantColor = GetComponent<Structures>().structure[0].structurePlantColor;
        structurePlantDirtColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structurePlantDirtColor, 0.75f);
        structureReactorColor = GetComponent<Structures>().structure[0].structureReactorColor;
        structureReactorModeColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structureReactorModeColor, 0.8f);

        structureNavConsoleColor = GetComponent<Structures>().structure[0].structureNavConsoleColor;
        structureNavConsoleModeColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structureNavConsoleModeColor, 0.7f);
        structureRadarConsoleColor = GetComponent<Structures>().structure[0].structureRadarConsoleColor;
        structureRadarConsoleModeColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structureRadarConsoleModeColor, 0.7f);
        structureTargetingConsoleColor = GetComponent<Structures>().structure[0].structureTargetingConsoleColor;
        structureTargetingConsoleModeColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor, 0.7f);
        structureShieldConsoleColor = GetComponent<Structures>().structure[0].structureShieldConsoleColor;
        structureShieldConsoleModeColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structureShieldModeColor, 0.8f);
        structureArmorConsoleColor = GetComponent<Structures>().structure[0].structureArmorConsoleColor;
        structureCommunicationsConsoleColor = GetComponent<Structures>().structure[0].structureCommunicationsConsoleColor;
        structureCommunicationsConsoleModeColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structureCommunicationsConsoleModeColor, 0.7f);
        structureHeatConsoleColor = GetComponent<Structures>().structure[0].structureHeatConsoleColor;
        structureHeatConsoleModeColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structureHeatConsoleModeColor, 0.7f);
        structureResearchConsoleColor = GetComponent<Structures>().structure[0].structureResearchConsoleColor;
        structureResearchConsoleModeColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, 0.7f);
        structureMiningConsoleColor = GetComponent<Structures>().structure[0].structureMiningConsoleColor;
        structureMiningConsoleModeColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structureMiningConsoleModeColor, 0.7f);
        structureCommsArrayColor = GetComponent<Structures>().structure[0].structureCommsArrayColor;
        // The heat vent colour is derived from hullColor rather than read from the palette, so
        // hullColor must be assigned earlier in this method, as it is at the top.
        structureHeatVentColor = adjustColorBrightness(hullColor, 1.0f);
        structureLifeSupportColor = GetComponent<Structures>().structure[0].structureLifeSupportColor;
        structureLifeSupportModeColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structureLifeSupportModeColor, 0.85f);
        structureHealthPadColor = GetComponent<Structures>().structure[0].structureHealthPadColor;
        structureHealthPadModeColor = GetComponent<Structures>().structure[0].structureHealthPadModeColor;
        structureLaserColor = GetComponent<Structures>().structure[0].structureLaserColor;
        structureLaserModeColor = GetComponent<Structures>().structure[0].structureLaserModeColor;
        structureShieldColor = GetComponent<Structures>().structure[0].structureShieldColor;
        structureShieldModeColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structureShieldModeColor, 0.7f);
        structureShieldBoostColor = GetComponent<Structures>().structure[0].structureShieldBoostColor;
        structureArmorRepairerColor = GetComponent<Structures>().structure[0].structureArmorRepairerColor;
        structureAirlockColor = GetComponent<Structures>().structure[0].structureAirlockColor;
        structureAirlockModeColor = adjustColorTransparency(GetComponent<Structures>().structure[0].structureAirlockModeColor, 0.75f);
        structureTorpedoColor = GetComponent<Structures>().structure[0].structureTorpedoColor;
        structureTorpedoModeColor = GetComponent<Structures>().structure[0].structureTorpedoModeColor;
        structureRocketColor = GetComponent<Structures>().structure[0].structureRocketColor;
        structureRocketModeColor = GetComponent<Structures>().structure[0].structureRocketModeColor;
        structurePlasmaColor = GetComponent<Structures>().structure[0].structurePlasmaColor;
        structurePlasmaModeColor = GetComponent<Structures>().structure[0].structurePlasmaModeColor;
        structureRailgunColor = GetComponent<Structures>().structure[0].structureRailgunColor;
        structureRailgunModeColor = GetComponent<Structures>().structure[0].structureRailgunModeColor;
        structureEMPColor = GetComponent<Structures>().structure[0].structureEMPColor;
        structureEMPModeColor = GetComponent<Structures>().structure[0].structureEMPModeColor;
        structureChaingunColor = GetComponent<Structures>().structure[0].structureChaingunColor;
        structureChaingunModeColor = GetComponent<Structures>().structure[0].structureChaingunModeColor;
        structureCPUColor = GetComponent<Structures>().structure[0].structureCPUColor;
        structureCPUModeColor = GetComponent<Structures>().structure[0].structureCPUModeColor;
        structureRadarColor = GetComponent<Structures>().structure[0].structureRadarColor;
        structureEMPModeColor = GetComponent<Structures>().structure[0].structureEMPModeColor;
        structureWaterCoolerColor = GetComponent<Structures>().structure[0].structureWaterCoolerColor;
        structureWaterCoolerModeColor = GetComponent<Structures>().structure[0].structureWaterCoolerModeColor;

        structureFloorMarkingColor = GetComponent<Structures>().structure[0].structureFloorMarkingColor;
        structureHullMarkingColor = GetComponent<Structures>().structure[0].structureHullMarkingColor;
        structureHullBraceColor = GetComponent<Structures>().structure[0].structureHullBraceColor;

        structureShipCoreColor = GetComponent<Structures>().structure[0].structureShipCoreColor;
        structureShipCoreModeColor = GetComponent<Structures>().structure[0].structureShipCoreModeColor;
        structureDoorColor = GetComponent<Structures>().structure[0].structureDoorColor;
        // The open and closed door colours both pass 0.66 to adjustColorTransparency.
        structureDoorColorOpen = adjustColorTransparency(GetComponent<Structures>().structure[0].structureDoorColorOpen, 0.66f);
        structureDoorColorClosed = adjustColorTransparency(GetComponent<Structures>().structure[0].structureDoorColorClosed, 0.66f);
        structureEngineThrustColor = GetComponent<Structures>().structure[0].structureEngineThrustColor;
        structureSolarColor = GetComponent<Structures>().structure[0].structureSolarColor;
        structureSolarModeColor = GetComponent<Structures>().structure[0].structureSolarModeColor;
        structureColorGlass = adjustColorTransparency(GetComponent<Structures>().structure[0].structureColorGlass, 0.5f);

        // These two line colours are read by updateTargetLine to colour the targeting lines, so
        // this method must run before lines are coloured.
        targetLineColor = GetComponent<Structures>().structure[0].targetLineColor;
        miningLineColor = GetComponent<Structures>().structure[0].miningLineColor;
    }

    // Updates the target line.
    public void updateTargetLine(int x, int y, string source) {

        // Weapons targeting ship
        if(GetComponent<Tiles>().tiles[x,y].isShooting && GetComponent<Tiles>().tiles[x,y].targetLine == null && checkToBecomeIsNull(x, y) && GetComponent<Tiles>().tiles[x,y].structureType != null) {
            // Insantiate the targeting line (make sure to set the shooting to false when it deletes the object.
            PoolingSystem poolingSystem = PoolingSystem.Instance;
            // Creates a line only when the tile is shooting, has no line yet, has a non-null
            // structureType and passes checkToBecomeIsNull. The object comes from the pooling
            // system under the "LinePrefab" key, at the shoot target with the MiscParticles
            // rotation and parent.
            GetComponent<Tiles>().tiles[x,y].targetLine = poolingSystem.InstantiateAPS("LinePrefab",GetComponent<Tiles>().tiles[x,y].shootTarget,MiscParticles.transform.rotation,MiscParticles);
            GetComponent<Tiles>().tiles[x,y].targetLine.GetComponent<LineRenderer>().SetVertexCount(2);
            // Point 0 is the target, flattened onto the fixed drawing height of 250 while keeping
            // the target's x and z.
            GetComponent<Tiles>().tiles[x,y].targetLine.GetComponent<LineRenderer>().SetPosition(0, new Vector3(GetComponent<Tiles>().tiles[x,y].shootTarget.x, 250, GetComponent<Tiles>().tiles[x,y].shootTarget.z));
            // Point 1 is the tile's own position in world space. For example, tile x=3, y=2 on an
            // object at x=10, z=20 gives (13.5, 250, 21.7).
            GetComponent<Tiles>().tiles[x,y].targetLine.GetComponent<LineRenderer>().SetPosition(1, new Vector3(x + transform.position.x + 0.5f, 250, y + (transform.position.z-1) + 0.7f));
        // The targeting line already exists and updates the position.
        } else if(GetComponent<Tiles>().tiles[x,y].isShooting && GetComponent<Tiles>().tiles[x,y].targetLine != null && checkToBecomeIsNull(x, y)) {
            // While shooting continues, only the target end moves, because the tile end does not
            // change.
            GetComponent<Tiles>().tiles[x,y].targetLine.GetComponent<LineRenderer>().SetPosition(0, new Vector3(GetComponent<Tiles>().tiles[x,y].shootTarget.x, 250, GetComponent<Tiles>().tiles[x,y].shootTarget.z));
        } else if(!GetComponent<Tiles>().tiles[x,y].isShooting || (GetComponent<Tiles>().tiles[x,y].toBecome != null && !GetComponent<Tiles>().tiles[x,y].inDragSelectionRemove)) {
            // Removes the line when the tile stops shooting, or when it has a planned change and
            // is not in a drag-selection removal.
            if(GetComponent<Tiles>().tiles[x,y].targetLine != null) {
                // Destroy the game object
                GetComponent<Tiles>().tiles[x,y].targetLine.DestroyAPS();
                // Clearing the reference lets the first branch create a fresh line next time the
                // tile shoots.
                GetComponent<Tiles>().tiles[x,y].targetLine = null;
            }
        }

        // Colouring runs on every call while a line exists, so a change in structure type or
        // auto-target state shows up straight away.
        if(GetComponent<Tiles>().tiles[x,y].targetLine != null) {
            if(GetComponent<Tiles>().tiles[x,y].structureType == "SMiningLaser") {
                // Changes depending on friend, foe and mining.
                GetComponent<Tiles>().tiles[x,y].targetLine.GetComponent<LineRenderer>().SetColors(miningLineColor, miningLineColor);
            } else {
                // Changes depending on friend, foe and mining.
                if(tiles[x,y].isAutoTarget) {
                    // Auto-targeted weapons keep their line object but draw it with Color.clear at
                    // both ends, which has zero alpha.
                    GetComponent<Tiles>().tiles[x,y].targetLine.GetComponent<LineRenderer>().SetColors(Color.clear, Color.clear);
                } else {
                    GetComponent<Tiles>().tiles[x,y].targetLine.GetComponent<LineRenderer>().SetColors(targetLineColor, targetLineColor);
                }
            }
        }
    }

    // Updates the tileEnvironment texture for the leak visuals.
    public void updateLeakVisual(int x, int y) {
        // A leaking Floor tile uses atlas cell (2, 8) with an alpha of leakValue/8. For example,
        // leakValue 4 gives alpha 0.5 and leakValue 8 gives 1. Every other tile gets cell (0, 0)
        // with fully transparent vertex colours.
        if (tiles[x,y].tileType == "Floor" && tiles[x,y].leakValue > 0) {
            textureEnvironment = new Vector2(2, 8);
            environmentColor = new Color(leakColor.r,leakColor.g,leakColor.b,tiles[x,y].leakValue/8f);
        } else {
            textureEnvironment = new Vector2(0, 0);
            environmentColor = Color.clear;
        }

        // Each tile owns four consecutive vertices, laid out by column. For example, with
        // size_y=10, tile (2, 3) starts at 2*40 + 3*4 = 92 and uses entries 92 to 95.
        uvLocation = x * (4 * size_y) + y * 4;

        // The cell's left edge is texLocX*cx + 2*cx*offsetx + offsetx. Each cell is texLocX wide
        // and is followed by a gap of 2*offsetx, so the UVs stay inside the cell's padding. The
        // vertices run top-left, top-right, bottom-right, bottom-left, and the top edge adds
        // texLocY to the bottom edge.
        newUVEnvironment[uvLocation] = new Vector2(texLocX * textureEnvironment.x + (2.0f * textureEnvironment.x) * offsetx + offsetx, texLocY * textureEnvironment.y + (2.0f * textureEnvironment.y) * offsety + offsety + texLocY);
        newUVEnvironment[uvLocation + 1] = new Vector2(texLocX * textureEnvironment.x + (2.0f * textureEnvironment.x) * offsetx + offsetx + texLocX, texLocY * textureEnvironment.y + (2.0f * textureEnvironment.y) * offsety + offsety + texLocY);
        newUVEnvironment[uvLocation + 2] = new Vector2(texLocX * textureEnvironment.x + (2.0f * textureEnvironment.x) * offsetx + offsetx + texLocX, texLocY * textureEnvironment.y + (2.0f * textureEnvironment.y) * offsety + offsety);
        newUVEnvironment[uvLocation + 3] = new Vector2(texLocX * textureEnvironment.x + (2.0f * textureEnvironment.x) * offsetx + offsetx, texLocY * textureEnvironment.y + (2.0f * textureEnvironment.y) * offsety + offsety);

        // All four corners get the same colour so the quad is tinted evenly.
        colorsEnvironment[uvLocation] = environmentColor;
        colorsEnvironment[uvLocation+1] = environmentColor;
        colorsEnvironment[uvLocation+2] = environmentColor;
        colorsEnvironment[uvLocation+3] = environmentColor;
    }

    // Updates modeColor only
    public void updateSingleTileModeOnly(int x, int y, string type) {

        // Sets the correct mode.
        if (tiles[x, y].structureMode == 1) {
            // Mode 0 uses column 4 for Shield and column 6 for Armor on row 13. Modes 1, 2 and 3
            // use column 5 or 7 on rows 13, 12 and 11. Any other type or mode leaves
            // textureStructureMode at whatever value it held before.
            if (type == "Shield") {
                textureStructureMode = new Vector2(5, 13);
            } else if (type == "Armor") {
                textureStructureMode = new Vector2(7, 13);
            }
        } else if (tiles[x, y].structureMode == 2) {
            if (type == "Shield") {
                textureStructureMode = new Vector2(5, 12);
            } else if (type == "Armor") {
                textureStructureMode = new Vector2(7, 12);
            }
        } else if (tiles[x, y].structureMode == 3) {
            if (type == "Shield") {
                textureStructureMode = new Vector2(5, 11);
            } else if (type == "Armor") {
                textureStructureMode = new Vector2(7, 11);
            }
        } else if (tiles[x, y].structureMode == 0) {
            if (type == "Shield") {
                textureStructureMode = new Vector2(4, 13);
            } else if (type == "Armor") {
                textureStructureMode = new Vector2(6, 13);
            }
        }

        // The colour comes from the tile's own structureType, not from the type argument that
        // chose the atlas cell.
        modeColor = getModeColor(tiles[x, y].structureType);
        // Uses the same four-vertices-per-tile layout as updateLeakVisual, so both layers address
        // the same tile with the same index.
        uvLocation = x * (4 * size_y) + y * 4;

        // The same cell-to-UV formula as the leak layer, applied to the structure-mode atlas cell
        // chosen above.
        newUVStructuresMode[uvLocation] = new Vector2(texLocX * textureStructureMode.x + (2.0f * textureStructureMode.x) * offsetx + offsetx, texLocY * textureStructureMode.y + (2.0f * textureStructureMode.y) * offsety + offsety + texLocY);
        newUVStructuresMode[uvLocation + 1] = new Vector2(texLocX * textureStructureMode.x + (2.0f * textureStructureMode.x) * offsetx + offsetx + texLocX, texLocY * textureStructureMode.y + (2.0f * textureStructureMode.y) * offsety + offsety + texLocY);
        newUVStructuresMode[uvLocation + 2] = new Vector2(texLocX * textureStructureMode.x + (2.0f * textureStructureMode.x) * offsetx + offsetx + texLocX, texLocY * textureStructureMode.y + (2.0f * textureStructureMode.y) * offsety + offsety);
        newUVStructuresMode[uvLocation + 3] = new Vector2(texLocX * textureStructureMode.x + (2.0f * textureStructureMode.x) * offsetx + offsetx, texLocY * textureStructureMode.y + (2.0f * textureStructureMode.y) * offsety + offsety);

        // Writes one tint to all four vertices of this tile in the structure-mode colour array.
        colorsStructuresMode[uvLocation] = modeColor;
        colorsStructuresMode[uvLocation + 1] = modeColor;
        colorsStructuresMode[uvLocation + 2] = modeColor;
        colorsStructuresMode[uvLocation + 3] = modeColor;
    }
}
