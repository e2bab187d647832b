/*
 * Recomputes everything drawn for one cell of the tile map and keeps the gameplay state tied to
 * that cell in step: neighbour flags, walkability on three pathfinding graphs, leak sources, and
 * damage and dirt visuals. updateTexture reads the record in tiles[x, y] and the neighbour strings
 * that getNeighbours stores in fields. It picks an atlas cell and a colour for each of five layers
 * (base tile, environment, structure, mode, exterior) and writes them at the cell's slot through
 * updateUVTexture and updateUVColor. The textures, colours, rotate and neighbour strings are all
 * class fields, so a call reuses whatever the previous call left unless a branch assigns them.
 * Colours are reset to clear at set points, so any layer no branch reaches draws nothing. With
 * updateNeighbours true it then redraws the eight surrounding cells with updateNeighbours false,
 * so the refresh goes one ring deep and stops.
 */
using UnityEngine;
using Pathfinding;

public partial class Tiles : MonoBehaviour {

    /// <summary>
    /// updateNeighbours decides whether the eight surrounding cells are redrawn afterwards; the
    /// nested calls pass false, and that is what ends the recursion. source is a free-text label:
    /// this method only forwards it to Structures.addLeakSource, and the nested calls fill it with
    /// strings naming the direction they came from, such as "update neighbours UL". The method
    /// returns nothing. Its results are the UV and colour writes, the flags it sets on the tile
    /// record, any pathfinding updates, and any leak source it starts or stops.
    /// </summary>
    public void updateTexture(int x, int y, bool updateNeighbours, string source) {
        // tileColor is a field shared by every call, so it is cleared first. A cell that matches
        // none of the base-layer branches below (hull, floor, corner, space) then draws a
        // transparent base instead of the previous cell's colour.
        tileColor = Color.clear;

        //check structure + leak sources
        if (tiles[x, y].structureParts.Count > 0) {
            string testString = tiles[x, y].toBecome;
            if (testString == null || testString == "Remove") {
                testString = tiles[x, y].structureType;
            }

            // Any cell that holds structure parts has isExternalStructure set to false here,
            // before any rendering; nothing in this method sets it back to true.
            tiles[x, y].isExternalStructure = false;
        }

        //check neighbours
        if ((x != 0) && (y != 0) && (x != size_x - 1) && (y != size_y - 1)) {
            // getNeighbours is called before anything reads the shared fields left, right, up,
            // down, the four diagonals and their ...ToBecome twins; every flag below compares
            // against these strings. A null neighbour string is what the space tests look for,
            // while leakValue, structureType, structureMode and corner rotation are still read
            // straight from the neighbour's record in tiles.
            getNeighbours(x, y);

            // A cell touches space directly when any orthogonal neighbour string is null, or when
            // an orthogonal neighbour is an Airlock whose structureMode is 3; that Airlock mode is
            // counted exactly like open space. This flag is the one that starts a leak source near
            // the end of the method.
            if ((left == null || right == null || up == null || down == null) || tiles[x - 1, y].structureType == "Airlock" && tiles[x - 1, y].structureMode == 3 || tiles[x + 1, y].structureType == "Airlock" && tiles[x + 1, y].structureMode == 3 ||  tiles[x, y + 1].structureType == "Airlock" && tiles[x, y + 1].structureMode == 3 || tiles[x, y - 1].structureType == "Airlock" && tiles[x, y - 1].structureMode == 3) {
                tiles[x, y].haveSpaceDirectNeighbour = true;
            } else {
                tiles[x, y].haveSpaceDirectNeighbour = false;
            }
            
            // Same test widened to all eight neighbours. The leak code at the end uses it the
            // other way round: a leak source stops only once this flag is false, so a diagonal gap
            // to space keeps an existing leak running even though it could not have started one.
            if ((left == null || right == null || up == null || down == null || upleft == null || upright == null || downleft == null || downright == null) || tiles[x - 1, y].structureType == "Airlock" && tiles[x - 1, y].structureMode == 3 || tiles[x + 1, y].structureType == "Airlock" && tiles[x + 1, y].structureMode == 3 ||  tiles[x, y + 1].structureType == "Airlock" && tiles[x, y + 1].structureMode == 3 || tiles[x, y - 1].structureType == "Airlock" && tiles[x, y - 1].structureMode == 3 || tiles[x - 1, y + 1].structureType == "Airlock" && tiles[x - 1, y + 1].structureMode == 3 || tiles[x + 1, y + 1].structureType == "Airlock" && tiles[x + 1, y + 1].structureMode == 3 ||  tiles[x - 1, y - 1].structureType == "Airlock" && tiles[x - 1, y - 1].structureMode == 3 || tiles[x + 1, y - 1].structureType == "Airlock" && tiles[x + 1, y - 1].structureMode == 3) {
                tiles[x, y].haveSpaceAnyNeighbour = true;
            } else {
                tiles[x, y].haveSpaceAnyNeighbour = false;
            }

            // A Floor neighbour counts only while its leakValue is below 8, so a fully leaked
            // floor is not treated as floor here; 8 is also where the leak overlay reaches full
            // opacity. A neighbour whose ToBecome is Floor counts as well, provided its own
            // neighbour string is not null.
            if ((left == "Floor" && tiles[x - 1, y].leakValue < 8) || (right == "Floor" && tiles[x + 1, y].leakValue < 8) ||  (up == "Floor" && tiles[x, y + 1].leakValue < 8) || (down == "Floor" && tiles[x, y - 1].leakValue < 8) || leftToBecome == "Floor" && left != null || rightToBecome == "Floor" && right != null || upToBecome == "Floor" && up != null || downToBecome == "Floor" && down != null) {
                tiles[x, y].haveFloorDirectNeighbour = true;
            } else {
                tiles[x, y].haveFloorDirectNeighbour = false;
            }

            // Unlike the flag above, this one ignores leakValue and pending construction: any
            // orthogonal neighbour that is Floor right now sets it.
            if (left == "Floor" || right == "Floor" || up == "Floor" || down == "Floor") {
                tiles[x, y].haveTechnicalFloorDirectNeighbour = true;
            } else {
                tiles[x, y].haveTechnicalFloorDirectNeighbour = false;
            }

            // Orthogonal neighbours only, built Floor only, and only while not fully leaked; a
            // neighbour that is merely scheduled to become Floor does not count.
            if ((left == "Floor" && tiles[x - 1, y].leakValue < 8) || (right == "Floor" && tiles[x + 1, y].leakValue < 8) || (up == "Floor" && tiles[x, y + 1].leakValue < 8) ||  (down == "Floor" && tiles[x, y - 1].leakValue < 8)) {
                tiles[x, y].haveFloorActualDirectNeighbour = true;
            } else {
                tiles[x, y].haveFloorActualDirectNeighbour = false;
            }
            
            // Widens the flag above to the four diagonals. The diagonals are tested only for being
            // Floor, with no leakValue check.
            if (tiles[x, y].haveFloorActualDirectNeighbour || upleft == "Floor" || upright == "Floor" || downleft == "Floor" || downright == "Floor") {
                tiles[x, y].haveFloorActualAnyNeighbour = true;
            } else {
                tiles[x, y].haveFloorActualAnyNeighbour = false;
            }
            
            // Broadest floor test: any of the eight neighbours that is Floor or will become Floor.
            // There is no leak check and no requirement that the neighbour is non-null.
            if (left == "Floor" || right == "Floor" || up == "Floor" || down == "Floor" || leftToBecome == "Floor" || rightToBecome == "Floor" || upToBecome == "Floor" || downToBecome == "Floor" || upleft == "Floor" || upright == "Floor" || downleft == "Floor" || downright == "Floor" || upleftToBecome == "Floor" || uprightToBecome == "Floor" || downleftToBecome == "Floor" || downrightToBecome == "Floor") {
                tiles[x, y].haveFloorAnyNeighbour = true;
            } else {
                tiles[x, y].haveFloorAnyNeighbour = false;
            }

            // Built Hull and pending Hull on the four sides count equally here; HullCorner
            // neighbours do not set this flag.
            if (left == "Hull" || right == "Hull" || up == "Hull" || down == "Hull" || leftToBecome == "Hull" || rightToBecome == "Hull" || upToBecome == "Hull" || downToBecome == "Hull") {
                tiles[x, y].haveHullDirectNeighbour = true;
            } else {
                tiles[x, y].haveHullDirectNeighbour = false;
            }
            
            // Same as the direct hull test, extended to the diagonals and their pending values.
            if (left == "Hull" || right == "Hull" || up == "Hull" || down == "Hull" || leftToBecome == "Hull" || rightToBecome == "Hull" || upToBecome == "Hull" || downToBecome == "Hull" || upleft == "Hull" || upright == "Hull" || downleft == "Hull" || downright == "Hull" || upleftToBecome == "Hull" || uprightToBecome == "Hull" || downleftToBecome == "Hull" || downrightToBecome == "Hull") {
                tiles[x, y].haveHullAnyNeighbour = true;
            } else {
                tiles[x, y].haveHullAnyNeighbour = false;
            }

            //if tile is a hull tile, and it's not touching another hull corner, and there is a different orientation hull corner 1 away, then we should flip it
            if (left != "HullCorner" && right != "HullCorner" && up != "HullCorner" && down != "HullCorner" && leftToBecome != "HullCorner" && rightToBecome != "HullCorner" && upToBecome != "HullCorner" && downToBecome != "HullCorner" && ((downleft == "HullCorner" && tiles[x - 1, y - 1].structureParts[0].z == 3f) || (downright == "HullCorner" && tiles[x + 1, y - 1].structureParts[0].z == 2f) || (upright == "HullCorner" && tiles[x + 1, y + 1].structureParts[0].z == 1f) || (upleft == "HullCorner" && tiles[x - 1, y + 1].structureParts[0].z == 0f))) {
                tiles[x, y].haveHullCornerNeighbour = true;
            } else {
                tiles[x, y].haveHullCornerNeighbour = false;
            }


        }


        //determine pathfinding nodes updates
        bool pathUpdated = false;
        bool pathLeakUpdated = false;
        // The three flags record whether each graph changed on this call; they start false, so a
        // redraw that leaves walkability alone sends no pathfinding update.
        bool pathCoreUpdated = false;

        // One GraphUpdateObject per graph, each a 1 × 1 × 1 box centred on the cell. World x is x
        // + 0.5 plus the map's transform x; world z is y + 0.5 plus transform z minus 1. The floor
        // box sits at pathfindingHeight, the leak box at 10 and the core box at 20; otherwise the
        // boxes are identical. Example: cell (3, 7) on a map at (10, 0, 5) is centred at (13.5,
        // height, 11.5).
        updateFloorPath = new GraphUpdateObject(new Bounds(new Vector3(x + 0.5f + transform.position.x, pathfindingHeight, y + 0.5f + (transform.position.z - 1f)), new Vector3(1, 1, 1)));
        // Crew can walk a cell only if it is Floor, fireValue is exactly 0, and it holds no
        // structure or one of the listed pass-through types. A Door passes only in structureMode 1
        // and a HealthPad only while isCurrentlyStationed is false. Opening a door or leaving a
        // pad therefore changes walkability on the next redraw of that cell.
        if (tiles[x, y].tileType == "Floor" && tiles[x, y].fireValue == 0 && (tiles[x, y].structureType == null || tiles[x, y].structureType == "FloorMarking" || tiles[x, y].structureType == "Chair" || tiles[x, y].structureType == "HullBrace" || tiles[x, y].structureType == "ShipCore" || (tiles[x, y].structureType == "Door" && tiles[x, y].structureMode == 1) || (tiles[x, y].structureType == "HealthPad" && !tiles[x, y].isCurrentlyStationed))) {
            // isWalkable is the cached state. The graph is flagged for an update only when the
            // computed value differs from it, so redrawing an unchanged cell, for instance during
            // a neighbour refresh, costs no pathfinding work.
            if (tiles[x, y].isWalkable == false) {
                tiles[x, y].isWalkable = true;
                // setWalkability carries the new value; it takes effect only because
                // modifyWalkability is switched on after these branches.
                updateFloorPath.setWalkability = true;
                pathUpdated = true;
            }
        } else {
            if (tiles[x, y].isWalkable == true) {
                tiles[x, y].isWalkable = false;
                updateFloorPath.setWalkability = false;
                pathUpdated = true;
            }
        }

        updateLeakPath = new GraphUpdateObject(new Bounds(new Vector3(x + 0.5f + transform.position.x, 10f, y + 0.5f + (transform.position.z - 1f)), new Vector3(1, 1, 1)));
        // The leak graph accepts every Floor cell except one holding a Door in structureMode 2;
        // hull, corners and space are closed. Chairs, fire and other structures do not block it,
        // unlike the floor graph.
        if (tiles[x, y].tileType == "Floor" && !(tiles[x, y].structureType == "Door" && tiles[x, y].structureMode == 2)) {
            if (tiles[x, y].isWalkableLeak == false) {
                // isWalkableLeak caches the leak graph's state for this cell in the same way
                // isWalkable does for the floor graph.
                tiles[x, y].isWalkableLeak = true;
                updateLeakPath.setWalkability = true;
                pathLeakUpdated = true;
            }
        } else {
            if(tiles[x, y].isWalkableLeak == true) {
                tiles[x, y].isWalkableLeak = false;
                updateLeakPath.setWalkability = false;
                pathLeakUpdated = true;
            }
        }

        updateCorePath = new GraphUpdateObject(new Bounds(new Vector3(x + 0.5f + transform.position.x, 20f, y + 0.5f + (transform.position.z - 1f)), new Vector3(1, 1, 1)));
        // The core graph is open on any cell with a tile type or a structure and closed only on
        // completely empty space. A structure standing on a cell with no tileType still opens it.
        if (tiles[x, y].tileType != null || tiles[x, y].structureType != null) {
            if (tiles[x, y].isWalkableCore == false) {
                tiles[x, y].isWalkableCore = true;
                // Example: a cell that gains its first tile or structure flips from closed to open
                // here and sends exactly one core update; a Hull cell removed down to nothing
                // flips back on its next redraw.
                updateCorePath.setWalkability = true;
                pathCoreUpdated = true;
            }
        } else {
            if(tiles[x, y].isWalkableCore == true) {
                tiles[x, y].isWalkableCore = false;
                updateCorePath.setWalkability = false;
                pathCoreUpdated = true;
            }
        }

        // modifyWalkability is set on all three objects after the branches, including ones that
        // will not be sent. Without it the A* graph update would leave walkability alone and the
        // setWalkability value chosen above would have no effect.
        updateFloorPath.modifyWalkability = true;
        updateLeakPath.modifyWalkability = true;
        updateCorePath.modifyWalkability = true;

        // UpdateGraphs is called only for graphs whose cached flag flipped above, so a single call
        // sends at most three updates and usually none.
        if(pathUpdated) {
            AstarPath.active.UpdateGraphs(updateFloorPath);
        }

        if(pathLeakUpdated) {
            AstarPath.active.UpdateGraphs(updateLeakPath);
        }

        if(pathCoreUpdated) {
            AstarPath.active.UpdateGraphs(updateCorePath);
        }

        //determine location on the texture to assign the uv
        uvLocation = (x * 4 * size_y) + (y * 4);

        //hull textures ---
        if (tiles[x, y].tileType == "Hull" || tiles[x, y].toBecome == "Hull" || tiles[x, y].toBecome == "Floor") {

            //for neighbour checks, create a secondary hull check that can be true regardless of build/final state
            if (tiles[x - 1, y].toBecome == "Hull") {
                // Neighbours only scheduled to become Hull replace their shared neighbour string:
                // "Floor2Hull" if they are Floor today, "HullBuild" otherwise. The mask below then
                // matches neighbours at the same construction stage as this cell. The block itself
                // runs for built Hull and for cells about to become Hull or Floor. The fields stay
                // replaced for the rest of the call, including the leak-variant tests further
                // down.
                if (tiles[x - 1, y].tileType == "Floor") {
                    left = "Floor2Hull";
                } else {
                    left = "HullBuild";
                }
            }
            if (tiles[x + 1, y].toBecome == "Hull") {
                if (tiles[x + 1, y].tileType == "Floor") {
                    right = "Floor2Hull";
                } else {
                    right = "HullBuild";
                }
            }
            if (tiles[x, y + 1].toBecome == "Hull") {
                if (tiles[x, y + 1].tileType == "Floor") {
                    up = "Floor2Hull";
                } else {
                    up = "HullBuild";
                }
            }
            if (tiles[x, y - 1].toBecome == "Hull") {
                if (tiles[x, y - 1].tileType == "Floor") {
                    down = "Floor2Hull";
                } else {
                    down = "HullBuild";
                }
            }
            if (tiles[x - 1, y + 1].toBecome == "Hull") {
                if (tiles[x - 1, y + 1].tileType == "Floor") {
                    upleft = "Floor2Hull";
                } else {
                    upleft = "HullBuild";
                }
            }
            if (tiles[x + 1, y + 1].toBecome == "Hull") {
                if (tiles[x + 1, y + 1].tileType == "Floor") {
                    upright = "Floor2Hull";
                } else {
                    upright = "HullBuild";
                }
            }
            if (tiles[x - 1, y - 1].toBecome == "Hull") {
                if (tiles[x - 1, y - 1].tileType == "Floor") {
                    downleft = "Floor2Hull";
                } else {
                    downleft = "HullBuild";
                }
            }
            if (tiles[x + 1, y - 1].toBecome == "Hull") {
                if (tiles[x + 1, y - 1].tileType == "Floor") {
                    downright = "Floor2Hull";
                } else {
                    downright = "HullBuild";
                }
            }

            //there are 4 types of tiles the we could encounter -> floor2hull, hull, hullbuild, remove
            if (tiles[x, y].tileType == "Hull") {
                // The row texY, the match string hullTypeCheck and the tint are chosen by stage,
                // and later ifs win. A built Hull first gets row 0 with hullColor, and a pending
                // change below can override that. texY is a field, set here before findCorrectTile
                // runs, and is not read again in this method.
                texY = 0f;
                hullTypeCheck = "Hull";
                buildColorType = hullColor;
            }
            if (tiles[x, y].toBecome == "Hull") {
                // Floor being turned into hull uses row 3 and matches only "Floor2Hull"
                // neighbours. Hull being built from nothing uses row 1 and matches "HullBuild"
                // neighbours; both are tinted underConstruction.
                if (tiles[x, y].tileType == "Floor") {
                    texY = 3f;
                    hullTypeCheck = "Floor2Hull";
                    buildColorType = underConstruction;
                } else {
                    texY = 1f;
                    hullTypeCheck = "HullBuild";
                    buildColorType = underConstruction;
                }
            }
            // A cell becoming Floor or Space uses row 2. Only the Floor case resets hullTypeCheck
            // and the tint. For Space both keep what the earlier ifs, or an earlier call, left in
            // those fields.
            if (tiles[x, y].toBecome == "Floor" || tiles[x, y].toBecome == "Space") {
                texY = 2f;
                if (tiles[x, y].toBecome == "Floor") {
                    hullTypeCheck = "Hull";
                    buildColorType = underConstruction;
                }
            }
            // For a pending removal, row 4 is used only when no structure sits on the cell;
            // otherwise texY keeps the row chosen above. Neighbours are matched as built Hull
            // while removal is pending.
            if (tiles[x, y].toBecome == "Remove") {
                if (tiles[x, y].structureType == null) {
                    texY = 4f;
                }
                hullTypeCheck = "Hull";
            }

            // tileCalc is an 8-bit neighbour mask: up 1, right 2, down 4, left 8 for the sides,
            // then up-left 16, up-right 32, down-right 64, down-left 128. findCorrectTile turns it
            // into the base-layer atlas cell. Example: a built Hull with built Hull on all four
            // sides and no corners nearby gives 1 + 2 + 4 + 8 = 15, because plain Hull diagonals
            // add no bits by themselves.
            tileCalc = 0;

            //Check hull neighbours

            if (left == hullTypeCheck || (hullTypeCheck == "HullBuild" && leftToBecome == "HullCorner") || (hullTypeCheck == "Hull" && left == "HullCorner" && (tiles[x - 1, y].structureParts[0].z == 0f || tiles[x - 1, y].structureParts[0].z == 3f))){
                // A side counts when the neighbour is at the same stage as this cell. A cell under
                // construction also counts a pending corner on that side. Built Hull counts a
                // built corner only with one of the two rotations allowed for that side, here 0 or
                // 3 on the left. The rotation read assumes every corner cell has at least one
                // structure part.
                tileCalc += 8;
            }
        
            if (right == hullTypeCheck || (hullTypeCheck == "HullBuild" && rightToBecome == "HullCorner") || (hullTypeCheck == "Hull" && right == "HullCorner" && (tiles[x + 1, y].structureParts[0].z == 1f || tiles[x + 1, y].structureParts[0].z == 2f))) {
                // Allowed rotations per side: left 0 or 3, right 1 or 2, up 0 or 1, down 2 or 3.
                // Each rotation value is therefore accepted on two adjacent sides; rotation 0, for
                // example, joins on the left and on the top.
                tileCalc += 2;
            }

            if (up == hullTypeCheck || (hullTypeCheck == "HullBuild" && upToBecome == "HullCorner") || (hullTypeCheck == "Hull" && up == "HullCorner" && (tiles[x, y + 1].structureParts[0].z == 0f || tiles[x, y + 1].structureParts[0].z == 1f))) {
                    tileCalc += 1;                
            }

            if (down == hullTypeCheck || (hullTypeCheck == "HullBuild" && downToBecome == "HullCorner") || (hullTypeCheck == "Hull" && down == "HullCorner" && (tiles[x, y - 1].structureParts[0].z == 2f || tiles[x, y - 1].structureParts[0].z == 3f))) {
                tileCalc += 4;
            }

            //Corner rule - it makes diagonals happen if the neighbours are adjacent hull or a hull corner - the last one depends on the directions being facing that way
            if (upleft == hullTypeCheck && ((up == "HullCorner" || upToBecome == "HullCorner") && tiles[x, y + 1].structureParts[0].z == 0f || (left == "HullCorner" || leftToBecome == "HullCorner") && tiles[x - 1, y].structureParts[0].z == 0f)) {
                tileCalc += 16;
            } else if (hullTypeCheck == "Hull" && upleft == "HullCorner" && tiles[x - 1, y + 1].structureParts[0].z == 0f
                && (up == "Hull" || (up == "HullCorner" && tiles[x, y + 1].structureParts[0].z == 1f) || 
                left == "Hull" || (left == "HullCorner" && tiles[x - 1, y].structureParts[0].z == 3f))) {
                tileCalc += 16;
            } else if (hullTypeCheck == "HullBuild" && upleftToBecome == "HullCorner" && tiles[x - 1, y + 1].structureParts[0].z == 0f 
                && (upToBecome == "Hull" || (upToBecome == "HullCorner" && tiles[x, y + 1].structureParts[0].z == 1f)) 
                && (leftToBecome == "Hull" || (leftToBecome == "HullCorner" && tiles[x - 1, y].structureParts[0].z == 3f))){
                tileCalc += 16;
            }

            // Up-right mirrors the up-left rules: the diagonal corner must have rotation 1. In the
            // first branch the side corner must also be rotated 1; in the other two, a corner
            // above must be rotated 0 and one to the right rotated 2.
            if (upright == hullTypeCheck && ((up == "HullCorner" || upToBecome == "HullCorner") && tiles[x, y + 1].structureParts[0].z == 1f || (right == "HullCorner" || rightToBecome == "HullCorner") && tiles[x + 1, y].structureParts[0].z == 1f)) {
                tileCalc += 32;
            } else if (hullTypeCheck == "Hull" && upright == "HullCorner" && tiles[x + 1, y + 1].structureParts[0].z == 1f
                        && (up == "Hull" || (up == "HullCorner" && tiles[x, y + 1].structureParts[0].z == 0f) || 
                        right == "Hull" || (right == "HullCorner" && tiles[x + 1, y].structureParts[0].z == 2f))) {
                tileCalc += 32;
            } else if (hullTypeCheck == "HullBuild" && uprightToBecome == "HullCorner" && tiles[x + 1, y + 1].structureParts[0].z == 1f 
                        && (upToBecome == "Hull" || (upToBecome == "HullCorner" && tiles[x, y + 1].structureParts[0].z == 0f)) 
                        && (rightToBecome == "Hull" || (rightToBecome == "HullCorner" && tiles[x + 1, y].structureParts[0].z == 2f))){
                tileCalc += 32;
            }

            // Down-right: diagonal corner rotation 2. In the first branch the side corner must
            // also be rotated 2; in the other two, a corner below needs rotation 3 and one to the
            // right rotation 1.
            if (downright == hullTypeCheck && ((down == "HullCorner" || downToBecome == "HullCorner") && tiles[x, y - 1].structureParts[0].z == 2f || (right == "HullCorner" || rightToBecome == "HullCorner") && tiles[x + 1, y].structureParts[0].z == 2f)) {
                tileCalc += 64;
            } else if (hullTypeCheck == "Hull" && downright == "HullCorner" && tiles[x + 1, y - 1].structureParts[0].z == 2f
                && (down == "Hull" || (down == "HullCorner" && tiles[x, y - 1].structureParts[0].z == 3f) || 
                right == "Hull" || (right == "HullCorner" && tiles[x + 1, y].structureParts[0].z == 1f))) {
                tileCalc += 64;
            } else if (hullTypeCheck == "HullBuild" && downrightToBecome == "HullCorner" && tiles[x + 1, y - 1].structureParts[0].z == 2f 
                        && (downToBecome == "Hull" || (downToBecome == "HullCorner" && tiles[x, y - 1].structureParts[0].z == 3f)) 
                        && (rightToBecome == "Hull" || (rightToBecome == "HullCorner" && tiles[x + 1, y].structureParts[0].z == 1f))){
                tileCalc += 64;
            }

            // Down-left: diagonal corner rotation 3. In the first branch the side corner must also
            // be rotated 3; in the other two, a corner below needs rotation 2 and one to the left
            // rotation 0.
            if (downleft == hullTypeCheck && ((down == "HullCorner" || downToBecome == "HullCorner") && tiles[x, y - 1].structureParts[0].z == 3f || (left == "HullCorner" || leftToBecome == "HullCorner") && tiles[x - 1, y].structureParts[0].z == 3f)) {
                tileCalc += 128;
            } else if (hullTypeCheck == "Hull" && downleft == "HullCorner" && tiles[x - 1, y - 1].structureParts[0].z == 3f
                            && (down == "Hull" || (down == "HullCorner" && tiles[x, y - 1].structureParts[0].z == 2f) || 
                            left == "Hull" ||(left == "HullCorner" && tiles[x - 1, y].structureParts[0].z == 0f))) {
                tileCalc += 128;
            } else if (hullTypeCheck == "HullBuild" && downleftToBecome == "HullCorner" && tiles[x - 1, y - 1].structureParts[0].z == 3f 
                            && (downToBecome == "Hull" || (downToBecome == "HullCorner" && tiles[x, y - 1].structureParts[0].z == 2f)) 
                            && (leftToBecome == "Hull" || (leftToBecome == "HullCorner" && tiles[x - 1, y].structureParts[0].z == 0f))){
                tileCalc += 128;
            }

            // The finished mask and the cell position go to findCorrectTile for the base-layer
            // cell, and the stage tint chosen above colours it.
            texture = findCorrectTile(tileCalc, x, y);
            tileColor = buildColorType;
        }
        //end hull textures

        //floor textures
        //build floor
        if(tiles[x, y].tileType == null && tiles[x, y].toBecome == "Floor") {
            // A cell with no tile yet that is scheduled to be Floor also went through the hull
            // block above; this replaces that result with the construction-floor cell (2, 2). A
            // built Hull becoming Floor does not match here and keeps the hull result on row 2.
            texture = new Vector2(2f, 2f);
            tileColor = underConstruction;
        }

        //normal floor
        if (tiles[x, y].tileType == "Floor" && tiles[x, y].toBecome != "Hull") {
            // Built Floor that is not being turned into hull draws the plain floor cell (0, 1) in
            // floorColor; several structure branches later reuse this same cell.
            texture = new Vector2(0f, 1f);
            tileColor = floorColor;

            if (tiles[x, y].isLeakSource) {
                // A leak source picks a variant showing where the open side is. checker adds 1 for
                // a null left neighbour, 2 right, 4 up and 8 down, and each of the 15 non-zero
                // sums maps to its own column from 60 to 74 on row 2. Example: space to the left
                // and above gives 1 + 4 = 5, column 64. With checker 0, as for a leak kept alive
                // by a diagonal, the plain floor cell stays.
                int checker = 0;
                if (left == null) {
                    checker += 1;
                }
                if (right == null) {
                    checker += 2;
                }
                if (up == null) {
                    checker += 4;
                }
                if (down == null) {
                    checker += 8;
                }
                if (checker == 1) {
                    texture = new Vector2(60f, 2f);
                } else if (checker == 2) {
                    texture = new Vector2(61f, 2f);
                } else if (checker == 4) {
                    texture = new Vector2(62f, 2f);
                } else if (checker == 8) {
                    texture = new Vector2(63f, 2f);
                } else if (checker == 5) {
                    texture = new Vector2(64f, 2f);
                } else if (checker == 6) {
                    texture = new Vector2(65f, 2f);
                } else if (checker == 9) {
                    texture = new Vector2(66f, 2f);
                } else if (checker == 10) {
                    texture = new Vector2(67f, 2f);
                } else if (checker == 12) {
                    texture = new Vector2(68f, 2f);
                } else if (checker == 3) {
                    texture = new Vector2(69f, 2f);
                } else if (checker == 7) {
                    texture = new Vector2(70f, 2f);
                } else if (checker == 14) {
                    texture = new Vector2(71f, 2f);
                } else if (checker == 11) {
                    texture = new Vector2(72f, 2f);
                } else if (checker == 13) {
                    texture = new Vector2(73f, 2f);
                } else if (checker == 15) {
                    texture = new Vector2(74f, 2f);
                }
            }
        }

        //floor end

        //hull corner
        if (tiles[x, y].tileType == "HullCorner" || tiles[x, y].toBecome == "HullCorner") {
            // angle becomes the atlas row and offset shifts the column: 0 for a built corner, 4
            // for a corner under construction, 8 when a removal is pending.
            float angle = 0f;
            float offset = 0f;

            if (tiles[x, y].structureParts.Count > 0) {
                // rotate is a shared field; a corner without structure parts keeps the rotation
                // left by an earlier call.
                rotate = (int)tiles[x, y].structureParts[0].z;
            }

            if (tiles[x, y].toBecome == "HullCorner") {
                // getHullAngle supplies the row; its last argument is true for the pending corner
                // and false for the built one. A built corner tests second, so its row and
                // hullColor are what remain when both conditions hold.
                angle = getHullAngle(x, y, rotate, false, true);
                offset = 4f;
                // A pending corner is tinted underConstruction whatever its row.
                tileColor = underConstruction;
            }

            if (tiles[x, y].tileType == "HullCorner") {
                angle = getHullAngle(x, y, rotate, false, false);
                tileColor = hullColor;
                exteriorColor = hullExteriorColor;
            }

            if(tiles[x, y].toBecome == "Remove") {
                // The removal offset replaces the built one. Example: a rotation-1 corner pending
                // removal uses column 48 + 8 + 1 = 57.
                offset = 8f;
            }

            // Column is 48 plus offset plus rotation. Example: rotation 2 under construction gives
            // 48 + 4 + 2 = 54. A rotation outside 0–3 leaves texture as it was.
            if (rotate == 0) {
                texture = new Vector2(48 + offset , angle);
            } else if (rotate == 1) {
                texture = new Vector2(49 + offset, angle);
            } else if (rotate == 2) {
                texture = new Vector2(50 + offset, angle);
            } else if (rotate == 3) {
                texture = new Vector2(51 + offset, angle);
            }

            //half hull
            if (rotate == 0 && ((tiles[x, y - 1].tileType == "HullCorner" || tiles[x, y - 1].toBecome == "HullCorner") && tiles[x, y - 1].structureParts[0].z == 3f)) {
                    texture = new Vector2(texture.x + 54, texture.y);
            } else if (rotate == 1 && ((tiles[x, y - 1].tileType == "HullCorner" || tiles[x, y - 1].toBecome == "HullCorner") && tiles[x, y - 1].structureParts[0].z == 2f)) {
                    texture = new Vector2(texture.x + 54, texture.y);                    
            } else if (rotate == 2 && ((tiles[x, y + 1].tileType == "HullCorner" || tiles[x, y + 1].toBecome == "HullCorner") && tiles[x, y + 1].structureParts[0].z == 1f)) {
                    texture = new Vector2(texture.x + 54, texture.y);
            } else if (rotate == 3 && ((tiles[x, y + 1].tileType == "HullCorner" || tiles[x, y + 1].toBecome == "HullCorner") && tiles[x, y + 1].structureParts[0].z == 0f)) {
                    texture = new Vector2(texture.x + 54, texture.y);
            }
        }

        //end hull corner

        structureColor = Color.clear;
        // Structure, mode and exterior colours are cleared before the structure pass. The texture
        // vectors are not cleared, so a layer that no branch below assigns is hidden by its clear
        // colour, not by its texture.
        modeColor = Color.clear;
        exteriorColor = Color.clear;
        //structural textures - text and mode - more complicated so we loop through just once
        if (tiles[x, y].structureType != null || tiles[x, y].toBecome != null) {
            // The structure pass runs for any cell with a structure or a pending change. Corners
            // are skipped because their look was already fixed in the hull corner block.
            if (tiles[x, y].toBecome != "HullCorner" && tiles[x, y].tileType != "HullCorner") {
                // The count of structureParts picks the footprint (1, 2, 4, 6, 9, 12 or 24 cells).
                // structureParts[0] is the reference cell: its x and y, compared with this cell,
                // decide which piece to draw, and its z is the rotation. A non-corner cell with a
                // structure or pending change but no parts falls to the final else, which paints
                // space on the structure layers.
                if (tiles[x, y].structureParts.Count > 0) {
                    rotate = (int)tiles[x, y].structureParts[0].z;
    
                    //check what works on one tile
                    if (tiles[x, y].structureParts.Count == 1) {

                        //final building right now, or last pieces of construction remain - final state has priority
                        if (tiles[x, y].toBecome == "Airlock") {
                            // Branch order matters here: a pending Airlock is tested before a
                            // built one, so construction shows (6, 8) and a built Airlock shows
                            // (3, 5). The mode pass sets (3, 5) again for built airlocks.
                            textureStructure = new Vector2(6f, 8f);
                            //offset for the color
                        } else if (tiles[x, y].structureType == "Airlock") {
                            textureStructure = new Vector2(3f, 5f);
                        } else if (tiles[x, y].toBecome == "Door") {
                            textureStructure = new Vector2(23f, 5f);
                        } else if (tiles[x, y].toBecome == "SLifeSupport" || tiles[x, y].structureType == "SLifeSupport") {
                            textureStructure = new Vector2(10f, 5f);
                        } else if (tiles[x, y].toBecome == "SCrate" || tiles[x, y].structureType == "SCrate") {
                            textureStructure = new Vector2(8f, 7f);
                        } else if (tiles[x, y].toBecome == "CargoRack" || tiles[x, y].structureType == "CargoRack") {
                            textureStructure = new Vector2(1f, 9f); //offset for the color
                        } else if (tiles[x, y].toBecome == "SArmorPlate" || tiles[x, y].structureType == "SArmorPlate") {
                            textureStructure = new Vector2(76f, 7f);
                        } else if (tiles[x, y].toBecome == "SShield" || tiles[x, y].structureType == "SShield") {
                            textureStructure = new Vector2(2f, 9f);
                        } else if (tiles[x, y].toBecome == "SShieldBoost" || tiles[x, y].structureType == "SShieldBoost") {
                            textureStructure = new Vector2(5f, 10f);
                        } else if (tiles[x, y].toBecome == "SArmorRepairer" || tiles[x, y].structureType == "SArmorRepairer") {
                            textureStructure = new Vector2(7f, 10f);
                        } else if (tiles[x, y].toBecome == "HealthPad" || tiles[x, y].structureType == "HealthPad") {
                            textureStructure = new Vector2(35f, 10f);
                        } else if (tiles[x, y].toBecome == "SHeatVent" || tiles[x, y].structureType == "SHeatVent") {
                            textureStructure = new Vector2(51f, 5f);
                        } else if (tiles[x, y].toBecome == "CPU" || tiles[x, y].structureType == "CPU") {
                            textureStructure = new Vector2(49f, 5f);
                        } else if (tiles[x, y].toBecome == "CPUPanel" || tiles[x, y].structureType == "CPUPanel") {
                            textureStructure = new Vector2(49f, 7f);
                        } else if (tiles[x, y].toBecome == "SSolar" || tiles[x, y].structureType == "SSolar") {
                            textureStructure = new Vector2(97f, 5f);
                        } else if (tiles[x, y].toBecome == "HullBrace" || tiles[x, y].structureType == "HullBrace") {
                            // Column 56 plus rotation, so rotation 3 gives (59, 7).
                            textureStructure = new Vector2(56 + rotate, 7f); //not in list since only 4 options and cant be rotated in our framework
                        } else if (tiles[x, y].toBecome == "MiningExtender" || tiles[x, y].structureType == "MiningExtender") {
                            textureStructure = new Vector2(96f, 12f);
                        } else if (tiles[x, y].toBecome == "EnergyPenetration" || tiles[x, y].structureType == "EnergyPenetration") {
                            textureStructure = new Vector2(97f, 12f);
                        } else if (tiles[x, y].toBecome == "ProjectilePenetration" || tiles[x, y].structureType == "ProjectilePenetration") {
                            textureStructure = new Vector2(98f, 12f);
                        } else if (tiles[x, y].toBecome == "ExplosivePenetration" || tiles[x, y].structureType == "ExplosivePenetration") {
                            textureStructure = new Vector2(99f, 12f);
                        } else if (tiles[x, y].toBecome == "ShieldAmplifier" || tiles[x, y].structureType == "ShieldAmplifier") {
                            textureStructure = new Vector2(100f, 12f);
                        } else if (tiles[x, y].toBecome == "ArmorAmplifier" || tiles[x, y].structureType == "ArmorAmplifier") {
                            textureStructure = new Vector2(101f, 12f);
                        } else if (tiles[x, y].toBecome == "ShipCore" || tiles[x, y].structureType == "ShipCore") {
                            textureStructure = new Vector2(51f, 7f);
                        } else if (tiles[x, y].toBecome == "WaterCooler" || tiles[x, y].structureType == "WaterCooler") {
                            textureStructure = new Vector2(50f, 5f);
                        } else if (tiles[x, y].toBecome == "FloorMarking" || tiles[x, y].structureType == "FloorMarking" || tiles[x, y].toBecome == "HullMarking" || tiles[x, y].structureType == "HullMarking") {
                            // A built marking with a letter and no pending change draws its letter
                            // through updateLetter and sets no textureStructure here. Otherwise
                            // any letter object is released with DestroyAPS and both references
                            // are cleared, so a marking being built or removed shows the plain
                            // marking cell (23, 10).
                            if ((tiles[x, y].structureType == "FloorMarking" || tiles[x, y].structureType == "HullMarking") && tiles[x, y].letterValue != null && checkToBecomeIsNull(x, y)) {
                                updateLetter(x, y);
                            } else {
                                if(tiles[x, y].letterGameObject != null){
                                    tiles[x, y].letterGameObject.DestroyAPS();
                                    tiles[x, y].letterGameObject = null;
                                    tiles[x, y].letterValue = null;
                                }
                                textureStructure = new Vector2(23f, 10f);
                            }
                        } else if (tiles[x, y].toBecome == "SLaser" || tiles[x, y].structureType == "SLaser") {
                            // Structures with variants add structureMode to the column: an SLaser
                            // in mode 2 uses (54, 10). The mode pass later draws its lit cell at
                            // row + 1, (54, 11), when powered.
                            textureStructure = new Vector2(52f + tiles[x, y].structureMode, 10f);
                        } else if (tiles[x, y].toBecome == "SMiningLaser" || tiles[x, y].structureType == "SMiningLaser") {
                            textureStructure = new Vector2(80f + tiles[x, y].structureMode, 11f);
                        } else if (tiles[x, y].toBecome == "SRocket" || tiles[x, y].structureType == "SRocket") {
                            textureStructure = new Vector2(60f + tiles[x, y].structureMode, 10f);
                        } else if (tiles[x, y].toBecome == "STorpedo" || tiles[x, y].structureType == "STorpedo") {
                            textureStructure = new Vector2(4f, 10f);
                        } else if (tiles[x, y].toBecome == "SChaingun" || tiles[x, y].structureType == "SChaingun") {
                            textureStructure = new Vector2(68f + tiles[x, y].structureMode, 5f);
                        } else if (tiles[x, y].toBecome == "SPlasma" || tiles[x, y].structureType == "SPlasma") {
                            textureStructure = new Vector2(68f + tiles[x, y].structureMode, 8f);
                        } else if (tiles[x, y].toBecome == "SRailgun" || tiles[x, y].structureType == "SRailgun") {
                            textureStructure = new Vector2(68f + tiles[x, y].structureMode, 11f);
                        } else if (tiles[x, y].toBecome == "SEMP" || tiles[x, y].structureType == "SEMP") {
                            textureStructure = new Vector2(10f + tiles[x, y].structureMode, 12f);
                        } else if (tiles[x, y].toBecome == "SPlant" || tiles[x, y].structureType == "SPlant") {

                            // SPlant sets structureTextureOffset and its mode cell (33, 9) here,
                            // and power picks row 7 or row 6. The plant branch of the mode pass
                            // keeps this mode cell for SPlant and adds the growth layer on the
                            // exterior.
                            structureTextureOffset = 7;
                            textureStructureMode = new Vector2(33f, 9f);
                            if (tiles[x, y].isPowered) {
                                textureStructure = new Vector2(31f, 7f);
                            } else {
                                textureStructure = new Vector2(31f, 6f);
                            }

                        } else {
                            // Everything else is a single-cell structure with four rotations side
                            // by side: column = rotation + 4 × structureTextureOffset, row =
                            // texOffset (5 unless changed). Example: a Chair (offset 3) at
                            // rotation 2 uses (14, 5); a CaptainsChair (offset 12, row 11) at
                            // rotation 1 uses (49, 11). A type not listed keeps the previous
                            // call's structureTextureOffset.
                            float texOffset = 5f;

                            if (tiles[x, y].toBecome == "STable" || tiles[x, y].structureType == "STable") {
                                structureTextureOffset = 0;
                            } else if (tiles[x, y].toBecome == "SReactor" || tiles[x, y].structureType == "SReactor") {
                                structureTextureOffset = 9;
                            } else if (tiles[x, y].toBecome == "Food" || tiles[x, y].structureType == "Food") {
                                structureTextureOffset = 1;
                            } else if (tiles[x, y].toBecome == "NavigationConsole" || tiles[x, y].structureType == "NavigationConsole") {
                                structureTextureOffset = 13;
                            } else if (tiles[x, y].toBecome == "RadarConsole" || tiles[x, y].structureType == "RadarConsole") {
                                structureTextureOffset = 14;
                            } else if (tiles[x, y].toBecome == "TargetingConsole" || tiles[x, y].structureType == "TargetingConsole") {
                                structureTextureOffset = 15;
                            } else if (tiles[x, y].toBecome == "ShieldConsole" || tiles[x, y].structureType == "ShieldConsole") {
                                structureTextureOffset = 16;
                            } else if (tiles[x, y].toBecome == "ArmorConsole" || tiles[x, y].structureType == "ArmorConsole") {
                                structureTextureOffset = 26;
                            } else if (tiles[x, y].toBecome == "CommunicationsConsole" || tiles[x, y].structureType == "CommunicationsConsole") {
                                structureTextureOffset = 23;
                            } else if (tiles[x, y].toBecome == "HeatConsole" || tiles[x, y].structureType == "HeatConsole") {
                                structureTextureOffset = 22;
                            } else if (tiles[x, y].toBecome == "ResearchConsole" || tiles[x, y].structureType == "ResearchConsole") {
                                structureTextureOffset = 27;
                            } else if (tiles[x, y].toBecome == "MiningConsole" || tiles[x, y].structureType == "MiningConsole") {
                                structureTextureOffset = 28;
                            } else if (tiles[x, y].toBecome == "Chair" || tiles[x, y].structureType == "Chair") {
                                structureTextureOffset = 3;
                            } else if (tiles[x, y].toBecome == "CaptainsChair" || tiles[x, y].structureType == "CaptainsChair") {
                                structureTextureOffset = 12;
                                texOffset = 11f;
                            } else if (tiles[x, y].toBecome == "CommsArray" || tiles[x, y].structureType == "CommsArray") {
                                structureTextureOffset = 21;
                                texOffset = 2f;
                            } else if (tiles[x, y].toBecome == "Radar" || tiles[x, y].structureType == "Radar") {
                                structureTextureOffset = 20;
                                texOffset = 2f;
                            } else if (tiles[x, y].structureType == "Door") {
                                // A built Door ignores its stored rotation: structureMode 1 draws
                                // column 25, any other mode column 24. rotate is changed in the
                                // shared field, so the mode pass below sees the same value.
                                structureTextureOffset = 6;

                                if (tiles[x, y].structureMode == 1) {
                                    rotate = 1;
                                } else {
                                    rotate = 0;
                                }
                            }

                            // Each rotation is tested on its own; a rotation outside 0–3 assigns
                            // nothing and textureStructure keeps its previous value.
                            if (rotate == 0) {
                                textureStructure = new Vector2(0 + (4 * structureTextureOffset), texOffset);
                            }
                            if (rotate == 1) {
                                textureStructure = new Vector2(1 + (4 * structureTextureOffset), texOffset);
                            }
                            if (rotate == 2) {
                                textureStructure = new Vector2(2 + (4 * structureTextureOffset), texOffset);
                            }
                            if (rotate == 3) {
                                textureStructure = new Vector2(3 + (4 * structureTextureOffset), texOffset);
                            }
                        }
                    }

                    //check what works on two tiles - bottom left based
                    else if (tiles[x, y].structureParts.Count == 2) {
                        // Two-cell structures compare their position with the reference cell. The
                        // MiniEngine piece in the reference row draws (11, 6) and reshapes the
                        // base under it; the other piece draws (11, 5) and, when powered, the
                        // thrust cell (10, 8) in the engine thrust colour.
                        if (tiles[x, y].toBecome == "MiniEngine" || tiles[x, y].structureType == "MiniEngine") {
                            if (tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(11f, 6f);
                                // Plain floor is drawn under the piece only when the cell above is
                                // Floor and no change is pending; a cell with no tile type gets a
                                // clear base instead.
                                if (up == "Floor" && tiles[x, y].toBecome == null) {
                                    texture = new Vector2(0f, 1f);
                                    tileColor = floorColor;
                                } else if (tiles[x, y].tileType == null) {
                                    tileColor = Color.clear;
                                }
                                if (!tiles[x, y].inDragSelectionRemove) {
                                    // A built engine on a Hull cell gets a hull-coloured overlay
                                    // chosen from a 5-bit mask: left 1, right 2, up 4, up-left 8,
                                    // up-right 16, each set by Hull or by a corner with the
                                    // matching rotation. Masks made only of diagonal bits (0, 8,
                                    // 16, 24) hide the overlay. Example: Hull to the left, above
                                    // and up-left gives 1 + 4 + 8 = 13, cell (12, 8).
                                    if (tiles[x, y].toBecome == null && tiles[x, y].tileType == "Hull") {
                                        modeColor = hullColor;
                                        engineBitWise = 0;                                      
                                        if (left == "Hull" || (left == "HullCorner" && (tiles[x - 1, y].structureParts[0].z == 0 || tiles[x - 1, y].structureParts[0].z == 3))) {
                                            engineBitWise += 1;
                                        }
                                        if (right == "Hull" || (right == "HullCorner" && (tiles[x + 1, y].structureParts[0].z == 1 || tiles[x + 1, y].structureParts[0].z == 2))) {
                                            engineBitWise += 2;
                                        }
                                        if (up == "Hull" || (up == "HullCorner" && (tiles[x, y + 1].structureParts[0].z == 0 || tiles[x, y + 1].structureParts[0].z == 1))) {
                                            engineBitWise += 4;
                                        }
                                        if (upleft == "Hull" || (upleft == "HullCorner" && tiles[x - 1, y + 1].structureParts[0].z == 0)) {
                                            engineBitWise += 8;
                                        }
                                        if (upright == "Hull" || (upright == "HullCorner" && tiles[x + 1, y + 1].structureParts[0].z == 1)) {
                                            engineBitWise += 16;
                                        }
                                        if (engineBitWise == 0 || engineBitWise == 16 || engineBitWise == 24 || engineBitWise == 8) {
                                            modeColor = Color.clear;
                                        } else if (engineBitWise == 1 || engineBitWise == 9 || engineBitWise == 25 || engineBitWise == 17) {
                                            textureStructureMode = new Vector2(12f, 7f);
                                        } else if (engineBitWise == 2 || engineBitWise == 18 || engineBitWise == 26 || engineBitWise == 10) {
                                            textureStructureMode = new Vector2(13f, 7f);
                                        } else if (engineBitWise == 4 || engineBitWise == 12 || engineBitWise == 20 || engineBitWise == 28) {
                                            textureStructureMode = new Vector2(17f, 11f);
                                        } else if (engineBitWise == 3 || engineBitWise == 27 || engineBitWise == 11 || engineBitWise == 19) {
                                            textureStructureMode = new Vector2(11f, 7f);
                                        } else if (engineBitWise == 7 ) {
                                            textureStructureMode = new Vector2(16f, 11f);
                                        } else if (engineBitWise == 15) {
                                            textureStructureMode = new Vector2(15f, 11f);
                                        } else if (engineBitWise == 23) {
                                            textureStructureMode = new Vector2(15f, 10f);
                                        } else if (engineBitWise == 23) {
                                            textureStructureMode = new Vector2(15f, 10f);
                                        } else if (engineBitWise == 13 || engineBitWise == 29) {
                                            textureStructureMode = new Vector2(12f, 8f);
                                        } else if (engineBitWise == 22 || engineBitWise == 30) {
                                            textureStructureMode = new Vector2(11f, 11f);
                                        } else if (engineBitWise == 5 || engineBitWise == 21) {
                                            textureStructureMode = new Vector2(13f, 11f);
                                        } else if (engineBitWise == 6 || engineBitWise == 14) {
                                            textureStructureMode = new Vector2(12f, 11f);
                                        } else if (engineBitWise == 31) {
                                            textureStructureMode = new Vector2(11f, 8f);
                                        } else {
                                            print("MiniEngine bitwise: " + engineBitWise);
                                            Manager.GetComponent<MouseUI>().stopTest();
                                        }
                                        // On hull the base layer is cleared unless the cell above
                                        // is Floor, so the engine sits directly on the hull
                                        // overlay.
                                        if (up != "Floor") {
                                            tileColor = Color.clear;
                                        }
                                    }
                                }
                            } else {
                                textureStructure = new Vector2(11f, 5f);
                                // Only the piece outside the reference row shows thrust, and only
                                // while powered; unpowered, modeColor stays clear from the reset.
                                if (tiles[x, y].isPowered) {
                                    textureStructureMode = new Vector2(10f, 8f);
                                    modeColor = structureEngineThrustColor;
                                }

                            }
                        } else if (tiles[x, y].toBecome == "Bed" || tiles[x, y].structureType == "Bed") {
                            // A Bed occupies two cells. structureTextureOffset 0 keeps it in
                            // columns 0–3; rotation picks the column and which end this cell is
                            // picks row 6 or 7. Example: rotation 1 with the reference cell to the
                            // left gives (1, 7). The mode pass reuses this layout with offset 1 or
                            // 6.
                            structureTextureOffset = 0;

                            if (rotate == 0) {
                                if (tiles[x, y].structureParts[0].y < y) {
                                    textureStructure = new Vector2(3 + (4 * structureTextureOffset), 7f);
                                } else {
                                    textureStructure = new Vector2(3 + (4 * structureTextureOffset), 6f);
                                }
                            } else if (rotate == 1) {
                                if (tiles[x, y].structureParts[0].x < x) {
                                    textureStructure = new Vector2(1 + (4 * structureTextureOffset), 7f);
                                } else {
                                    textureStructure = new Vector2(0 + (4 * structureTextureOffset), 7f);
                                }
                            } else if (rotate == 2) {
                                if (tiles[x, y].structureParts[0].y > y) {
                                    textureStructure = new Vector2(2 + (4 * structureTextureOffset), 6f);
                                } else {
                                    textureStructure = new Vector2(2 + (4 * structureTextureOffset), 7f);
                                }
                            } else if (rotate == 3) {
                                if (tiles[x, y].structureParts[0].x > x) {
                                    textureStructure = new Vector2(0 + (4 * structureTextureOffset), 6f);
                                } else {
                                    textureStructure = new Vector2(1 + (4 * structureTextureOffset), 6f);
                                }
                            }
                        } else {
                            // Other two-cell types share one layout: 4 × offset plus a column for
                            // the rotation (2 for rotations 0 and 2, 0 or 1 for rotations 1 and
                            // 3), with row 6 or 7 for the end. MPlant moves from offset 7 to 8
                            // when powered. Example: an MCrate (offset 2) at rotation 1 with its
                            // reference cell to the left uses (9, 6). An unlisted type keeps the
                            // previous offset.
                            if (tiles[x, y].toBecome == "MPlant" || tiles[x, y].structureType == "MPlant") {
                                if (tiles[x, y].isPowered) {
                                    structureTextureOffset = 8;
                                } else {
                                    structureTextureOffset = 7;
                                }

                            } else if (tiles[x, y].toBecome == "MCrate" || tiles[x, y].structureType == "MCrate") {
                                structureTextureOffset = 2;
                            } else if (tiles[x, y].toBecome == "MArmorPlate" || tiles[x, y].structureType == "MArmorPlate") {
                                structureTextureOffset = 19;
                            } else if (tiles[x, y].toBecome == "MTable" || tiles[x, y].structureType == "MTable") {
                                structureTextureOffset = 3;
                            } else if (tiles[x, y].toBecome == "MSolar" || tiles[x, y].structureType == "MSolar") {
                                structureTextureOffset = 24;
                            }

                            if (rotate == 0) {
                                if (tiles[x, y].structureParts[0].y < y) {
                                    textureStructure = new Vector2(2 + (4 * structureTextureOffset), 7f);
                                } else {
                                    textureStructure = new Vector2(2 + (4 * structureTextureOffset), 6f);
                                }
                            }
                            if (rotate == 1) {
                                if (tiles[x, y].structureParts[0].x < x) {
                                    textureStructure = new Vector2(1 + (4 * structureTextureOffset), 6f);
                                } else {
                                    textureStructure = new Vector2(0 + (4 * structureTextureOffset), 6f);
                                }
                            }
                            if (rotate == 2) {
                                if (tiles[x, y].structureParts[0].y > y) {
                                    textureStructure = new Vector2(2 + (4 * structureTextureOffset), 6f);
                                } else {
                                    textureStructure = new Vector2(2 + (4 * structureTextureOffset), 7f);
                                }
                            }
                            if (rotate == 3) {
                                if (tiles[x, y].structureParts[0].x > x) {
                                    textureStructure = new Vector2(0 + (4 * structureTextureOffset), 6f);
                                } else {
                                    textureStructure = new Vector2(1 + (4 * structureTextureOffset), 6f);
                                }
                            }
                        }
                    }

                    //check what works on four tiles - bottom left based
                    else if (tiles[x, y].structureParts.Count == 4) {
                        // Four-cell structures form a 2 × 2 square with the reference cell at the
                        // lower left. The reference cell takes the first column and row of its
                        // four atlas cells; a cell above it uses row + 1 and a cell to its right
                        // column + 1. Example: LTable's upper-right cell uses (17, 6).
                        if (tiles[x, y].toBecome == "LTable" || tiles[x, y].structureType == "LTable") {
                            if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(16f, 5f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(16f, 6f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(17f, 6f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(17f, 5f);
                            }
                        } else if (tiles[x, y].toBecome == "LCrate" || tiles[x, y].structureType == "LCrate") {
                            if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(8f, 8f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(8f, 9f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(9f, 9f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(9f, 8f);
                            }
                        } else if (tiles[x, y].toBecome == "LArmorPlate" || tiles[x, y].structureType == "LArmorPlate") {
                            if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(76f, 8f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(76f, 9f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(77f, 9f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(77f, 8f);
                            }
                        } else if (tiles[x, y].toBecome == "MReactor" || tiles[x, y].structureType == "MReactor") {
                            if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(36f, 6f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(36f, 7f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(37f, 7f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(37f, 6f);
                            }
                        } else if (tiles[x, y].toBecome == "LPlant" || tiles[x, y].structureType == "LPlant") {
                            // LPlant shifts all four pieces four columns right when powered; the
                            // reference piece moves from (28, 7) to (32, 7).
                            structureTextureOffset = 0;
                            if (tiles[x, y].isPowered) {
                                structureTextureOffset = 4;
                            }

                            if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(28 + structureTextureOffset, 7f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(28 + structureTextureOffset, 8f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(29 + structureTextureOffset, 8f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(29 + structureTextureOffset, 7f);
                            }
                        } else if (tiles[x, y].toBecome == "MHeatVent" || tiles[x, y].structureType == "MHeatVent") {
                            if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(85f, 6f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(85f, 7f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(86f, 7f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(86f, 6f);
                            }
                        }
                    }
                    //check what works on six tiles - bottom left based
                    else if (tiles[x, y].structureParts.Count == 6) {
                        // Six-cell structures are two columns wide and three rows tall, with the
                        // reference cell in the left column of the middle row. The cell below it
                        // uses the row before and the cell above the row after, so WarpDrive
                        // covers columns 79–80 over rows 6–8 from bottom to top.
                        if (tiles[x, y].toBecome == "WarpDrive" || tiles[x, y].structureType == "WarpDrive") {
                            if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(79f, 7f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(79f, 8f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y > y) {
                                textureStructure = new Vector2(79f, 6f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(80f, 8f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(80f, 7f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y > y) {
                                textureStructure = new Vector2(80f, 6f);
                            }

                            //ship engine
                        } else if (tiles[x, y].toBecome == "SEngine" || tiles[x, y].structureType == "SEngine") {
                            // SEngine calls getNeighbours again before reading the neighbour
                            // fields, so the tests below use freshly fetched neighbour strings
                            // rather than any replaced by the hull block.
                            getNeighbours(x, y);
                            // For a built engine the base is cleared when the cell above is
                            // non-null and one of these holds: a corner above with rotation 2 or
                            // 3, a corner to the left with rotation 1 or 2, or a corner to the
                            // right with rotation 0 or 3. Any other built engine cell gets plain
                            // floor; a pending one keeps the base chosen earlier.
                            if (tiles[x, y].toBecome == null && ((up != null && (up == "HullCorner" && (tiles[x, y + 1].structureParts[0].z == 2f || tiles[x, y + 1].structureParts[0].z == 3f) || 
                                (left != null && (left == "HullCorner" && (tiles[x - 1, y].structureParts[0].z == 1f || tiles[x - 1, y].structureParts[0].z == 2f)) || 
                                    (right != null && ((right == "HullCorner" && tiles[x + 1, y].structureParts[0].z == 0f) || (right == "HullCorner" && tiles[x + 1, y].structureParts[0].z == 3f))))))))
                            {
                                tileColor = Color.clear;
                            } else if (tiles[x, y].toBecome == null) {
                                texture = new Vector2(0f, 1f);
                                tileColor = floorColor;
                            }

                            // Columns 21–22 and rows 5–7, with the reference cell at (21, 6) and
                            // the cells below it on row 5.
                            if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(21f, 6f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(21f, 7f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(22f, 7f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(22f, 6f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y > y) {
                                textureStructure = new Vector2(21f, 5f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y > y) {
                                textureStructure = new Vector2(22f, 5f);
                            }


                            // Built engine pieces outside a remove drag selection build an 8-bit
                            // hull mask: left 1, right 2, up 4, up-left 8, up-right 16, down-left
                            // 32, down-right 64, down 128. The four pieces in the reference row
                            // and the row above pick overlays from it; the two lower pieces
                            // replace modeColor afterwards with their thrust rule.
                            if (!tiles[x, y].inDragSelectionRemove && tiles[x, y].toBecome == null) {
                                modeColor = hullColor;
                                engineBitWise = 0;
                                if (left == "Hull" || (left == "HullCorner" && (tiles[x - 1, y].structureParts[0].z == 0 || tiles[x - 1, y].structureParts[0].z == 3))) {
                                    engineBitWise += 1;
                                }
                                if (right == "Hull" || (right == "HullCorner" && (tiles[x + 1, y].structureParts[0].z == 1 || tiles[x + 1, y].structureParts[0].z == 2))) {
                                    engineBitWise += 2;
                                }
                                if (up == "Hull" || (up == "HullCorner" && (tiles[x, y + 1].structureParts[0].z == 0 || tiles[x, y + 1].structureParts[0].z == 1))) {
                                    engineBitWise += 4;
                                }
                                if (upleft == "Hull" || (upleft == "HullCorner" && tiles[x - 1, y + 1].structureParts[0].z == 0)) {
                                    engineBitWise += 8;
                                }
                                if (upright == "Hull" || (upright == "HullCorner" && tiles[x + 1, y + 1].structureParts[0].z == 1)) {
                                    engineBitWise += 16;
                                }
                                if (downright == "Hull" || (downright == "HullCorner" && tiles[x + 1, y - 1].structureParts[0].z == 2)) {
                                    engineBitWise += 64;
                                }
                                if (downleft == "Hull" || (downleft == "HullCorner" && tiles[x - 1, y - 1].structureParts[0].z == 3)) {
                                    engineBitWise += 32;
                                }
                                if (down == "Hull" || (down == "HullCorner" && (tiles[x, y - 1].structureParts[0].z == 2 || tiles[x, y - 1].structureParts[0].z == 3))) {
                                    engineBitWise += 128;
                                }
                                if (engineBitWise == 0) {
                                    modeColor = Color.clear;
                                }
                                // Reference piece, left of the middle row: one list for a side
                                // overlay, one for a capped overlay, and a fallback. Example: Hull
                                // to the left, above and up-left gives 1 + 4 + 8 = 13, which is in
                                // the second list and draws (20, 13). A mask in neither list draws
                                // (41, 13), hidden when the left neighbour is null.
                                if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                    if (engineBitWise == 1 || engineBitWise == 3 || engineBitWise == 19 || engineBitWise == 23 || engineBitWise == 21 || engineBitWise == 17 || engineBitWise == 9 || engineBitWise == 11 || engineBitWise == 43 || engineBitWise == 37 || engineBitWise == 35 || engineBitWise == 41 || engineBitWise == 33 || engineBitWise == 59 || engineBitWise == 25 || engineBitWise == 27 || engineBitWise == 7 || engineBitWise == 5) {
                                        textureStructureMode = new Vector2(15f, 7f);
                                    } else if (engineBitWise == 31 || engineBitWise == 29 || engineBitWise == 13 || engineBitWise == 45 || engineBitWise == 47 || engineBitWise == 15 || engineBitWise == 63) {
                                        textureStructureMode = new Vector2(20f, 13f);
                                    } else {
                                        textureStructureMode = new Vector2(41f, 13f);
                                        if (left == null) {
                                            modeColor = Color.clear;
                                        }
                                    }
                                    // A MouseUI flag turns on printing of this piece's mask, which
                                    // is how the lists above can be checked against what the map
                                    // produces.
                                    if (Manager.GetComponent<MouseUI>().shitTestPrint) { print("SEng ML: " + engineBitWise); }
                                } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y == y) {
                                    // Right piece of the middle row mirrors the left one with
                                    // right-side bits. Example: right 2 + up 4 + up-right 16 = 22
                                    // draws (20, 14). The fallback (41, 14) is hidden when the
                                    // right neighbour is null.
                                    if (engineBitWise == 2 || engineBitWise == 3 || engineBitWise == 11 || engineBitWise == 15 || engineBitWise == 14 || engineBitWise == 6 || engineBitWise == 18 || engineBitWise == 10 || engineBitWise == 70 || engineBitWise == 19 || engineBitWise == 67 || engineBitWise == 83 || engineBitWise == 82 || engineBitWise == 66 || engineBitWise == 91 || engineBitWise == 27 || engineBitWise == 7 || engineBitWise == 26) {
                                        textureStructureMode = new Vector2(15f, 8f);
                                    } else if (engineBitWise == 23 || engineBitWise == 31 || engineBitWise == 30 || engineBitWise == 22 || engineBitWise == 86 || engineBitWise == 87 || engineBitWise == 95) {
                                        textureStructureMode = new Vector2(20f, 14f);
                                    } else {
                                        textureStructureMode = new Vector2(41f, 14f);
                                        if (right == null) {
                                            modeColor = Color.clear;
                                        }
                                    }
                                    if (Manager.GetComponent<MouseUI>().shitTestPrint) { print("SEng MR: " + engineBitWise); }

                                    //TOP LEFT 3x3 grid starting here
                                } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                    if (engineBitWise == 137 || engineBitWise == 41 || engineBitWise == 33 || engineBitWise == 1 || engineBitWise == 3 || engineBitWise == 9 || engineBitWise == 11 || engineBitWise == 17 || engineBitWise == 145 || engineBitWise == 35 || engineBitWise == 43 || engineBitWise == 59 || engineBitWise == 27 || engineBitWise == 209 || engineBitWise == 67 || engineBitWise == 123 || engineBitWise == 51 || engineBitWise == 65 || engineBitWise == 91 || engineBitWise == 75 || engineBitWise == 203 || engineBitWise == 73 || engineBitWise == 115 || engineBitWise == 155 || engineBitWise == 195 || engineBitWise == 121 || engineBitWise == 153 || engineBitWise == 57 || engineBitWise == 25 || engineBitWise == 139 || engineBitWise == 147 || engineBitWise == 49 || engineBitWise == 193 || engineBitWise == 211 || engineBitWise == 83 || engineBitWise == 219 || engineBitWise == 81 || engineBitWise == 97 || engineBitWise == 105 || engineBitWise == 131 || engineBitWise == 107 || engineBitWise == 217 || engineBitWise == 89 || engineBitWise == 113 || engineBitWise == 99 || engineBitWise == 129 || engineBitWise == 19 || engineBitWise == 201) {
                                        textureStructureMode = new Vector2(15f, 7f);
                                    } else if (engineBitWise == 169 || engineBitWise == 233 || engineBitWise == 185 || engineBitWise == 177 || engineBitWise == 187 || engineBitWise == 171 || engineBitWise == 251 || engineBitWise == 243 || engineBitWise == 235 || engineBitWise == 249 || engineBitWise == 179 || engineBitWise == 163 || engineBitWise == 241 || engineBitWise == 225 || engineBitWise == 161 || engineBitWise == 227 || engineBitWise == 227) {
                                        textureStructureMode = new Vector2(21f, 13f);
                                    } else if (engineBitWise == 189 || engineBitWise == 173 || engineBitWise == 165 || engineBitWise == 181 || engineBitWise == 237 || engineBitWise == 253 || engineBitWise == 231 || engineBitWise == 243 || engineBitWise == 175 || engineBitWise == 167 || engineBitWise == 239 || engineBitWise == 229 || engineBitWise == 245) {
                                        textureStructureMode = new Vector2(22f, 13f);

                                        // In the (22, 13) case a corner to the left not rotated 3
                                        // also triggers the exterior; the next test then switches
                                        // it to (32, 14) when the left side itself is null, Floor
                                        // or a corner rotated 1 or 2.
                                        if(upleft == null || upleft == "Floor" || (upleft == "HullCorner" && tiles[x - 1, y + 1].structureParts[0].z != 0 || left == "HullCorner" && tiles[x - 1, y].structureParts[0].z != 3)) {
                                            textureExterior = new Vector2(25f, 12f);
                                            exteriorColor = hullColor;
                                        }
                                        if(left == null || left == "Floor" || left == "HullCorner" && (tiles[x - 1, y].structureParts[0].z == 1 || tiles[x - 1, y].structureParts[0].z == 2)) {
                                            textureExterior = new Vector2(32f, 14f);
                                            exteriorColor = hullColor;
                                        }

                                    } else if (engineBitWise == 141 || engineBitWise == 13 || engineBitWise == 5 || engineBitWise == 45 || engineBitWise == 29 || engineBitWise == 21 || engineBitWise == 47 || engineBitWise == 61 || engineBitWise == 53 || engineBitWise == 149 || engineBitWise == 157 || engineBitWise == 53 || engineBitWise == 39 || engineBitWise == 37 || engineBitWise == 109 || engineBitWise == 111 || engineBitWise == 221 || engineBitWise == 207 || engineBitWise == 213 || engineBitWise == 199 || engineBitWise == 85 || engineBitWise == 77 || engineBitWise == 79 || engineBitWise == 7 || engineBitWise == 143 || engineBitWise == 135 || engineBitWise == 101 || engineBitWise == 103 || engineBitWise == 117 || engineBitWise == 69 || engineBitWise == 197 || engineBitWise == 71 || engineBitWise == 133 || engineBitWise == 125 || engineBitWise == 93 || engineBitWise == 205 || engineBitWise == 15) {
                                        textureStructureMode = new Vector2(21f, 12f);

                                        if(upleft == null || upleft == "Floor" || upleft == "HullCorner" && tiles[x - 1, y + 1].structureParts[0].z != 0) {
                                            textureExterior = new Vector2(25f, 12f);
                                            exteriorColor = hullColor;
                                        }

                                    } else if (engineBitWise == 255 || engineBitWise == 183 || engineBitWise == 247) {
                                        textureStructureMode = new Vector2(23f, 13f);

                                        if(upleft == null || upleft == "Floor" || upleft == "HullCorner" && tiles[x - 1, y + 1].structureParts[0].z != 0) {
                                            textureExterior = new Vector2(25f, 12f);
                                            exteriorColor = hullColor;
                                        }

                                    } else if (engineBitWise == 87 || engineBitWise == 95 || engineBitWise == 31 || engineBitWise == 23 || engineBitWise == 63 || engineBitWise == 215 || engineBitWise == 55 || engineBitWise == 223 || engineBitWise == 127 || engineBitWise == 159 || engineBitWise == 151 || engineBitWise == 119 || engineBitWise == 191) {
                                        textureStructureMode = new Vector2(23f, 12f);

                                        if(upleft == null || upleft == "Floor" || upleft == "HullCorner" && tiles[x - 1, y + 1].structureParts[0].z != 0) {
                                            textureExterior = new Vector2(25f, 12f);
                                            exteriorColor = hullColor;
                                        }

                                    } else if (engineBitWise == 70 || engineBitWise == 132 || engineBitWise == 14 || engineBitWise == 76 || engineBitWise == 6 || engineBitWise == 140 || engineBitWise == 156 || engineBitWise == 148 || engineBitWise == 164 || engineBitWise == 38 || engineBitWise == 180 || engineBitWise == 102 || engineBitWise == 198 || engineBitWise == 188 || engineBitWise == 36 || engineBitWise == 68 || engineBitWise == 244 || engineBitWise == 78 || engineBitWise == 238 || engineBitWise == 212 || engineBitWise == 220 || engineBitWise == 142 || engineBitWise == 20 || engineBitWise == 84 || engineBitWise == 12 || engineBitWise == 100 || engineBitWise == 196 || engineBitWise == 174 || engineBitWise == 52 || engineBitWise == 4 || engineBitWise == 116 || engineBitWise == 252 || engineBitWise == 236 || engineBitWise == 206 || engineBitWise == 110 || engineBitWise == 60 || engineBitWise == 228 || engineBitWise == 166 || engineBitWise == 204 || engineBitWise == 46 || engineBitWise == 92 || engineBitWise == 44 || engineBitWise == 134 || engineBitWise == 108 || engineBitWise == 230 || engineBitWise == 124 || engineBitWise == 28 || engineBitWise == 172) {
                                        // The (30, 12) and (32, 13) outcomes are drawn with no
                                        // exterior cell.
                                        textureStructureMode = new Vector2(30f, 12f);
                                    } else if (engineBitWise == 30 || engineBitWise == 22 || engineBitWise == 214 || engineBitWise == 246 || engineBitWise == 62 || engineBitWise == 54 || engineBitWise == 118 || engineBitWise == 182 || engineBitWise == 158 || engineBitWise == 254 || engineBitWise == 190 || engineBitWise == 86 || engineBitWise == 126 || engineBitWise == 150 || engineBitWise == 222 || engineBitWise == 94) {
                                        textureStructureMode = new Vector2(32f, 13f);
                                    } else {
                                        // A mask in no list hides the overlay. When this cell is
                                        // Hull with Hull to the left or above, and this is the
                                        // top-level call, the mask is printed and MouseUI.stopTest
                                        // is called.
                                        modeColor = Color.clear;
                                        if (tiles[x, y].tileType == "Hull") {
                                            if (left == "Hull" || up == "Hull") {
                                                if (updateNeighbours) {
                                                    print("SEng TL: " + engineBitWise);
                                                    Manager.GetComponent<MouseUI>().stopTest();
                                                }
                                            }
                                        }
                                    }
                                    if (Manager.GetComponent<MouseUI>().shitTestPrint) { print("SEng TL: " + engineBitWise); }

                                    //BOTTOM RIGHT
                                } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                    // Right piece of the row above the reference cell, mirrored
                                    // from the left one. Its exterior cell is (26, 12), switched
                                    // to (33, 14) in the (22, 14) case when the right side is
                                    // open. Example: hull on all eight sides gives 255, drawn as
                                    // (23, 11).
                                    if (engineBitWise == 2 || engineBitWise == 3 || engineBitWise == 11 || engineBitWise == 146 || engineBitWise == 10 || engineBitWise == 19 || engineBitWise == 178 || engineBitWise == 67 || engineBitWise == 83 || engineBitWise == 91 || engineBitWise == 34 || engineBitWise == 130 || engineBitWise == 138 || engineBitWise == 139 || engineBitWise == 171 || engineBitWise == 131 || engineBitWise == 170 || engineBitWise == 163 || engineBitWise == 114 || engineBitWise == 106 || engineBitWise == 179 || engineBitWise == 90 || engineBitWise == 43 || engineBitWise == 42 || engineBitWise == 26 || engineBitWise == 186 || engineBitWise == 123 || engineBitWise == 99 || engineBitWise == 82 || engineBitWise == 154 || engineBitWise == 155 || engineBitWise == 59 || engineBitWise == 162 || engineBitWise == 27 || engineBitWise == 51 || engineBitWise == 115 || engineBitWise == 147 || engineBitWise == 187 || engineBitWise == 107 || engineBitWise == 75 || engineBitWise == 98 || engineBitWise == 122 || engineBitWise == 58 || engineBitWise == 50 || engineBitWise == 74 || engineBitWise == 35 || engineBitWise == 18 || engineBitWise == 66) {
                                        textureStructureMode = new Vector2(15f, 8f);
                                    } else if (engineBitWise == 194 || engineBitWise == 210 || engineBitWise == 242 || engineBitWise == 218 || engineBitWise == 202 || engineBitWise == 251 || engineBitWise == 234 || engineBitWise == 235 || engineBitWise == 243 || engineBitWise == 250 || engineBitWise == 219 || engineBitWise == 195 || engineBitWise == 226 || engineBitWise == 211 || engineBitWise == 203 || engineBitWise == 227) {
                                        textureStructureMode = new Vector2(21f, 14f);
                                    } else if (engineBitWise == 214 || engineBitWise == 198 || engineBitWise == 206 || engineBitWise == 238 || engineBitWise == 222 || engineBitWise == 246 || engineBitWise == 254 || engineBitWise == 231 || engineBitWise == 230 || engineBitWise == 215 || engineBitWise == 247 || engineBitWise == 199) {
                                        textureStructureMode = new Vector2(22f, 14f);

                                        if(upright == null || upright == "Floor" || upright == "HullCorner" && tiles[x + 1, y + 1].structureParts[0].z != 1 || right == "HullCorner" && tiles[x + 1, y].structureParts[0].z != 2) {
                                            textureExterior = new Vector2(26f, 12f);
                                            exteriorColor = hullColor;
                                        }
                                        if(right == null || right == "Floor" || right == "HullCorner" && (tiles[x + 1, y].structureParts[0].z == 0 || tiles[x + 1, y].structureParts[0].z == 3)) {
                                            textureExterior = new Vector2(33f, 14f);
                                            exteriorColor = hullColor;
                                        }

                                    } else if (engineBitWise == 22 || engineBitWise == 94 || engineBitWise == 6 || engineBitWise == 30 || engineBitWise == 87 || engineBitWise == 78 || engineBitWise == 142 || engineBitWise == 158 || engineBitWise == 14 || engineBitWise == 71 || engineBitWise == 70 || engineBitWise == 86 || engineBitWise == 118 || engineBitWise == 119 || engineBitWise == 62 || engineBitWise == 190 || engineBitWise == 150 || engineBitWise == 183 || engineBitWise == 134 || engineBitWise == 55 || engineBitWise == 103 || engineBitWise == 126 || engineBitWise == 166 || engineBitWise == 39 || engineBitWise == 174 || engineBitWise == 54 || engineBitWise == 135 || engineBitWise == 23 || engineBitWise == 110 || engineBitWise == 102 || engineBitWise == 167 || engineBitWise == 38 || engineBitWise == 7 || engineBitWise == 46 || engineBitWise == 182 || engineBitWise == 151) {
                                        textureStructureMode = new Vector2(22f, 12f);

                                        if(upright == null || upright == "Floor" || upright == "HullCorner" && tiles[x + 1, y + 1].structureParts[0].z != 1) {
                                            textureExterior = new Vector2(26f, 12f);
                                            exteriorColor = hullColor;
                                        }

                                    } else if (engineBitWise == 223 || engineBitWise == 239 || engineBitWise == 255 || engineBitWise == 207) {
                                        textureStructureMode = new Vector2(23f, 11f);

                                        if(upright == null || upright == "Floor" || upright == "HullCorner" && tiles[x + 1, y + 1].structureParts[0].z != 1) {
                                            textureExterior = new Vector2(26f, 12f);
                                            exteriorColor = hullColor;
                                        }

                                    } else if (engineBitWise == 31 || engineBitWise == 15 || engineBitWise == 95 || engineBitWise == 79 || engineBitWise == 191 || engineBitWise == 143 || engineBitWise == 175 || engineBitWise == 111 || engineBitWise == 63 || engineBitWise == 127 || engineBitWise == 159 || engineBitWise == 47) {
                                        textureStructureMode = new Vector2(24f, 12f);

                                        if(upright == null || upright == "Floor" || upright == "HullCorner" && tiles[x + 1, y + 1].structureParts[0].z != 1) {
                                            textureExterior = new Vector2(26f, 12f);
                                            exteriorColor = hullColor;
                                        }

                                    } else if (engineBitWise == 5 || engineBitWise == 21 || engineBitWise == 20 || engineBitWise == 132 || engineBitWise == 148 || engineBitWise == 156 || engineBitWise == 140 || engineBitWise == 85 || engineBitWise == 52 || engineBitWise == 37 || engineBitWise == 212 || engineBitWise == 69 || engineBitWise == 204 || engineBitWise == 101 || engineBitWise == 68 || engineBitWise == 236 || engineBitWise == 4 || engineBitWise == 53 || engineBitWise == 197 || engineBitWise == 100 || engineBitWise == 149 || engineBitWise == 44 || engineBitWise == 164 || engineBitWise == 165 || engineBitWise == 124 || engineBitWise == 92 || engineBitWise == 213 || engineBitWise == 117 || engineBitWise == 244 || engineBitWise == 60 || engineBitWise == 108 || engineBitWise == 12 || engineBitWise == 180 || engineBitWise == 116 || engineBitWise == 172 || engineBitWise == 28 || engineBitWise == 181 || engineBitWise == 36 || engineBitWise == 245 || engineBitWise == 220 || engineBitWise == 229 || engineBitWise == 84 || engineBitWise == 76 || engineBitWise == 252 || engineBitWise == 133 || engineBitWise == 228 || engineBitWise == 188 || engineBitWise == 196) {
                                        textureStructureMode = new Vector2(31f, 12f);
                                    } else if (engineBitWise == 13 || engineBitWise == 31 || engineBitWise == 93 || engineBitWise == 29 || engineBitWise == 141 || engineBitWise == 205 || engineBitWise == 237 || engineBitWise == 77 || engineBitWise == 109 || engineBitWise == 253 || engineBitWise == 61 || engineBitWise == 173 || engineBitWise == 45 || engineBitWise == 125 || engineBitWise == 221 || engineBitWise == 189 || engineBitWise == 157) {
                                        textureStructureMode = new Vector2(33f, 13f);
                                    } else {
                                        // Same fallback as the left piece, checking Hull to the
                                        // right or above before printing and calling
                                        // MouseUI.stopTest.
                                        modeColor = Color.clear;
                                        if (tiles[x, y].tileType == "Hull") {
                                            if (right == "Hull" || up == "Hull") {
                                                if (updateNeighbours) {
                                                    print("SEng TR: " + engineBitWise);
                                                    Manager.GetComponent<MouseUI>().stopTest();
                                                }
                                            }
                                        }
                                    }
                                    if (Manager.GetComponent<MouseUI>().shitTestPrint) { print("SEng TR: " + engineBitWise); }
                                } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y > y) {
                                    // The two pieces below the reference cell redraw their
                                    // structure cell and discard the hull overlay. The thrust
                                    // cells (23, 7) and (23, 6) appear only when
                                    // checkToBecomeIsNull holds and the engine is powered.
                                    textureStructure = new Vector2(21f, 5f);
                                    modeColor = Color.clear;
                                    if (checkToBecomeIsNull(x, y) && tiles[x, y].isPowered) {
                                        textureStructureMode = new Vector2(23f, 7f);
                                        // getModeColor receives the structure type, so every
                                        // powered engine piece glows in the colour returned for
                                        // "SEngine".
                                        modeColor = getModeColor(tiles[x, y].structureType);
                                    }
                                } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y > y) {
                                    textureStructure = new Vector2(22f, 5f);
                                    modeColor = Color.clear;
                                    if (checkToBecomeIsNull(x, y) && tiles[x, y].isPowered) {
                                        textureStructureMode = new Vector2(23f, 6f);
                                        modeColor = getModeColor(tiles[x, y].structureType);
                                    }
                                }

                                // Off hull, the hull overlay and its exterior are hidden unless
                                // the piece shows one of the two thrust cells. Example: an engine
                                // standing entirely on Floor shows no hull overlay on any piece,
                                // only thrust when powered.
                                if(tiles[x, y].tileType != "Hull" && tiles[x, y].tileType != "HullCorner" && textureStructureMode != new Vector2(23f, 6f) && textureStructureMode != new Vector2(23f, 7f)) {
                                    modeColor = Color.clear;
                                    exteriorColor = Color.clear;
                                }
                            }
                        }

                        //check what works on nine tiles - bottom left based
                    } else if (tiles[x, y].structureParts.Count == 9) {
                        // Nine-cell structures are a 3 × 3 square centred on the reference cell:
                        // columns 38–40 and rows 5–7, reference at (39, 6). A cell left of it uses
                        // column 38, right 40; a cell above uses row 7, below row 5.
                        if (tiles[x, y].toBecome == "LReactor" || tiles[x, y].structureType == "LReactor") {
                            if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(39f, 6f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(39f, 7f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y > y) {
                                textureStructure = new Vector2(39f, 5f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(40f, 6f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(40f, 7f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y > y) {
                                textureStructure = new Vector2(40f, 5f);
                            } else if (tiles[x, y].structureParts[0].x > x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(38f, 6f);
                            } else if (tiles[x, y].structureParts[0].x > x && tiles[x, y].structureParts[0].y < y) {
                                textureStructure = new Vector2(38f, 7f);
                            } else if (tiles[x, y].structureParts[0].x > x && tiles[x, y].structureParts[0].y > y) {
                                textureStructure = new Vector2(38f, 5f);
                            }
                        }

                        //check what works on twelve tiles - bottom left based
                    } else if (tiles[x, y].structureParts.Count == 12) {
                        // The twelve-cell MEngine spans three columns (reference column ± 1) and
                        // four rows, from one below the reference row to two above it. The row
                        // below is the exhaust. The later tests compare parts[0].x - 1 with x, x -
                        // 1 and x - 2, which pick the left, middle and right columns in that
                        // order.
                        if (tiles[x, y].toBecome == "MEngine" || tiles[x, y].structureType == "MEngine") {
                            if (tiles[x, y].structureParts[0].x == x + 1 && tiles[x, y].structureParts[0].y == y + 1) {
                                textureStructure = new Vector2(18f, 5f);
                                // The exhaust row's lit cells run (21, 8), (22, 8), (23, 8) from
                                // left to right, each drawn only when checkToBecomeIsNull holds
                                // and the engine is powered.
                                if (checkToBecomeIsNull(x, y) && tiles[x, y].isPowered) {
                                    textureStructureMode = new Vector2(21f, 8f);
                                    modeColor = getModeColor(tiles[x, y].structureType);
                                }
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y + 1) {
                                textureStructure = new Vector2(19f, 5f);
                                if (checkToBecomeIsNull(x, y) && tiles[x, y].isPowered) {
                                    textureStructureMode = new Vector2(22f, 8f);
                                    modeColor = getModeColor(tiles[x, y].structureType);
                                }
                            } else if (tiles[x, y].structureParts[0].x == x - 1 && tiles[x, y].structureParts[0].y == y + 1) {
                                textureStructure = new Vector2(20f, 5f);
                                if (checkToBecomeIsNull(x, y) && tiles[x, y].isPowered) {
                                    textureStructureMode = new Vector2(23f, 8f);
                                    modeColor = getModeColor(tiles[x, y].structureType);
                                }
                            } else if (tiles[x, y].structureParts[0].x - 1 == x && tiles[x, y].structureParts[0].y == y) {
                                // Left edge of the reference row. With Hull or a corner to its
                                // left it draws a hull overlay (15, 7). Otherwise, once built, the
                                // structure switches to the open-side cell (16, 7) with no
                                // overlay. A cell in a remove drag selection skips this choice.
                                textureStructure = new Vector2(18f, 6f);
                                if (!tiles[x, y].inDragSelectionRemove) {
                                    modeColor = hullColor;
                                    if (left == "Hull" || left == "HullCorner") {
                                        textureStructureMode = new Vector2(15f, 7f);
                                    } else if (checkToBecomeIsNull(x, y)) {
                                        textureStructure = new Vector2(16f, 7f);
                                        modeColor = Color.clear;
                                    }
                                }
                                // The base rule applies even inside a remove drag selection: floor
                                // under the piece when hull borders it, clear otherwise.
                                if (left == "Hull" || left == "HullCorner") {
                                    texture = new Vector2(0f, 1f);
                                    tileColor = floorColor;
                                } else {
                                    tileColor = Color.clear;
                                }
                            } else if (tiles[x, y].structureParts[0].x - 1 == x - 1 && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(19f, 6f);
                            } else if (tiles[x, y].structureParts[0].x - 1 == x - 2 && tiles[x, y].structureParts[0].y == y) {
                                // Right edge of the reference row, mirrored: hull on the right
                                // gives overlay (15, 8), an open side gives (17, 7) once built,
                                // and the base follows the right neighbour.
                                textureStructure = new Vector2(20f, 6f);
                                if (!tiles[x, y].inDragSelectionRemove) {
                                    modeColor = hullColor;
                                    if (right == "Hull" || right == "HullCorner") {
                                        textureStructureMode = new Vector2(15f, 8f);
                                    } else if (checkToBecomeIsNull(x, y)) {
                                        textureStructure = new Vector2(17f, 7f);
                                        modeColor = Color.clear;
                                    }
                                }
                                if (right == "Hull" || right == "HullCorner") {
                                    texture = new Vector2(0f, 1f);
                                    tileColor = floorColor;
                                } else {
                                    tileColor = Color.clear;
                                }
                            } else if (tiles[x, y].structureParts[0].x - 1 == x && tiles[x, y].structureParts[0].y == y - 1) {
                                textureStructure = new Vector2(18f, 7f);
                            } else if (tiles[x, y].structureParts[0].x - 1 == x - 1 && tiles[x, y].structureParts[0].y == y - 1) {
                                textureStructure = new Vector2(19f, 7f);
                            } else if (tiles[x, y].structureParts[0].x - 1 == x - 2 && tiles[x, y].structureParts[0].y == y - 1) {
                                textureStructure = new Vector2(20f, 7f);
                            } else if (tiles[x, y].structureParts[0].x - 1 == x && tiles[x, y].structureParts[0].y == y - 2) {
                                textureStructure = new Vector2(18f, 8f);
                            } else if (tiles[x, y].structureParts[0].x - 1 == x - 1 && tiles[x, y].structureParts[0].y == y - 2) {
                                textureStructure = new Vector2(19f, 8f);
                            } else if (tiles[x, y].structureParts[0].x - 1 == x - 2 && tiles[x, y].structureParts[0].y == y - 2) {
                                textureStructure = new Vector2(20f, 8f);
                            }

                        }


                    //Check what works on twenty four tiles - bottom left based
                    } else if (tiles[x, y].structureParts.Count == 24) {
                        // The twenty-four-cell LEngine spans four columns, from one left of the
                        // reference to two right of it (atlas columns 41–44), and six rows, from
                        // two below the reference row to three above it (atlas rows 5–10). The two
                        // rows below the reference are the exhaust. The outer pieces of the
                        // reference row follow the MEngine edge rule, with (13, 8) and (14, 8) as
                        // their open-side cells.
                        if (tiles[x, y].toBecome == "LEngine" || tiles[x, y].structureType == "LEngine") {
                            if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(42f, 7f);
                            } else if (tiles[x, y].structureParts[0].x - 1 == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(41f, 7f);
                                if (!tiles[x, y].inDragSelectionRemove) {
                                    modeColor = hullColor;
                                    if (left == "Hull" || left == "HullCorner") {
                                        textureStructureMode = new Vector2(15f, 7f);
                                    } else if (checkToBecomeIsNull(x, y)) {
                                        textureStructure = new Vector2(13f, 8f);
                                        modeColor = Color.clear;
                                    }
                                }
                                if (left == "Hull" || left == "HullCorner") {
                                    texture = new Vector2(0f, 1f);
                                    tileColor = floorColor;
                                } else {
                                    tileColor = Color.clear;
                                }
                            } else if (tiles[x, y].structureParts[0].x + 1 == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(43f, 7f);
                            } else if (tiles[x, y].structureParts[0].x + 2 == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructure = new Vector2(44f, 7f);
                                if (!tiles[x, y].inDragSelectionRemove) {
                                    modeColor = hullColor;
                                    if (right == "Hull" || right == "HullCorner") {
                                        textureStructureMode = new Vector2(15f, 8f);
                                    } else if (checkToBecomeIsNull(x, y)) {
                                        textureStructure = new Vector2(14f, 8f);
                                        modeColor = Color.clear;
                                    }
                                }
                                if (right == "Hull" || right == "HullCorner") {
                                    texture = new Vector2(0f, 1f);
                                    tileColor = floorColor;
                                } else {
                                    tileColor = Color.clear;
                                }
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y + 1) {
                                textureStructure = new Vector2(42f, 6f);
                                // Exhaust pieces light the cell in their own column, on row 12 for
                                // the row just below the reference and row 11 for the row below
                                // that, each only when checkToBecomeIsNull holds and the engine is
                                // powered.
                                if (checkToBecomeIsNull(x, y) && tiles[x, y].isPowered) {
                                    textureStructureMode = new Vector2(42f, 12f);
                                    modeColor = getModeColor(tiles[x, y].structureType);
                                }
                            } else if (tiles[x, y].structureParts[0].x - 1 == x && tiles[x, y].structureParts[0].y == y + 1) {
                                textureStructure = new Vector2(41f, 6f);
                                if (checkToBecomeIsNull(x, y) && tiles[x, y].isPowered) {
                                    textureStructureMode = new Vector2(41f, 12f);
                                    modeColor = getModeColor(tiles[x, y].structureType);
                                }
                            } else if (tiles[x, y].structureParts[0].x + 1 == x && tiles[x, y].structureParts[0].y == y + 1) {
                                textureStructure = new Vector2(43f, 6f);
                                if (checkToBecomeIsNull(x, y) && tiles[x, y].isPowered) {
                                    textureStructureMode = new Vector2(43f, 12f);
                                    modeColor = getModeColor(tiles[x, y].structureType);
                                }
                            } else if (tiles[x, y].structureParts[0].x + 2 == x && tiles[x, y].structureParts[0].y == y + 1) {
                                textureStructure = new Vector2(44f, 6f);
                                if (checkToBecomeIsNull(x, y) && tiles[x, y].isPowered) {
                                    textureStructureMode = new Vector2(44f, 12f);
                                    modeColor = getModeColor(tiles[x, y].structureType);
                                }
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y + 2) {
                                textureStructure = new Vector2(42f, 5f);
                                if (checkToBecomeIsNull(x, y) && tiles[x, y].isPowered) {
                                    textureStructureMode = new Vector2(42f, 11f);
                                    modeColor = getModeColor(tiles[x, y].structureType);
                                }
                            } else if (tiles[x, y].structureParts[0].x - 1 == x && tiles[x, y].structureParts[0].y == y + 2) {
                                textureStructure = new Vector2(41f, 5f);
                                if (checkToBecomeIsNull(x, y) && tiles[x, y].isPowered) {
                                    textureStructureMode = new Vector2(41f, 11f);
                                    modeColor = getModeColor(tiles[x, y].structureType);
                                }
                            } else if (tiles[x, y].structureParts[0].x + 1 == x && tiles[x, y].structureParts[0].y == y + 2) {
                                textureStructure = new Vector2(43f, 5f);
                                if (checkToBecomeIsNull(x, y) && tiles[x, y].isPowered) {
                                    textureStructureMode = new Vector2(43f, 11f);
                                    modeColor = getModeColor(tiles[x, y].structureType);
                                }
                            } else if (tiles[x, y].structureParts[0].x + 2 == x && tiles[x, y].structureParts[0].y == y + 2) {
                                textureStructure = new Vector2(44f, 5f);
                                if (checkToBecomeIsNull(x, y) && tiles[x, y].isPowered) {
                                    textureStructureMode = new Vector2(44f, 11f);
                                    modeColor = getModeColor(tiles[x, y].structureType);
                                }

                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y - 1) {
                                textureStructure = new Vector2(42f, 8f);
                            } else if (tiles[x, y].structureParts[0].x - 1 == x && tiles[x, y].structureParts[0].y == y - 1) {
                                textureStructure = new Vector2(41f, 8f);
                            } else if (tiles[x, y].structureParts[0].x + 1 == x && tiles[x, y].structureParts[0].y == y - 1) {
                                textureStructure = new Vector2(43f, 8f);
                            } else if (tiles[x, y].structureParts[0].x + 2 == x && tiles[x, y].structureParts[0].y == y - 1) {
                                textureStructure = new Vector2(44f, 8f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y - 2) {
                                textureStructure = new Vector2(42f, 9f);
                            } else if (tiles[x, y].structureParts[0].x - 1 == x && tiles[x, y].structureParts[0].y == y - 2) {
                                textureStructure = new Vector2(41f, 9f);
                            } else if (tiles[x, y].structureParts[0].x + 1 == x && tiles[x, y].structureParts[0].y == y - 2) {
                                textureStructure = new Vector2(43f, 9f);
                            } else if (tiles[x, y].structureParts[0].x + 2 == x && tiles[x, y].structureParts[0].y == y - 2) {
                                textureStructure = new Vector2(44f, 9f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y - 3) {
                                textureStructure = new Vector2(42f, 10f);
                            } else if (tiles[x, y].structureParts[0].x - 1 == x && tiles[x, y].structureParts[0].y == y - 3) {
                                textureStructure = new Vector2(41f, 10f);
                            } else if (tiles[x, y].structureParts[0].x + 1 == x && tiles[x, y].structureParts[0].y == y - 3) {
                                textureStructure = new Vector2(43f, 10f);
                            } else if (tiles[x, y].structureParts[0].x + 2 == x && tiles[x, y].structureParts[0].y == y - 3) {
                                textureStructure = new Vector2(44f, 10f);
                            }
                        }
                    }




                    //mode removal of removal - only care about things with modes, rest are covered already
                    if (checkToBecomeIsNull(x, y)) {
                        // This pass runs after the footprint branches, so it reads the
                        // textureStructure and rotate they set and often offsets from them.
                        // SReactor glows at (37, 5) when powered. The reactors and MHeatVent that
                        // follow pick one mode cell per piece from the reference cell, as their
                        // structure cells do.
                        if (tiles[x, y].structureType == "SReactor" && tiles[x, y].isPowered) {
                            modeColor = getModeColor(tiles[x, y].structureType);
                            textureStructureMode = new Vector2(37f, 5f);
                        } else if (tiles[x, y].structureType == "MReactor" && tiles[x, y].isPowered) {
                            modeColor = getModeColor(tiles[x, y].structureType);
                            if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructureMode = new Vector2(34f, 8f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                textureStructureMode = new Vector2(36f, 8f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                textureStructureMode = new Vector2(37f, 8f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y == y) {
                                textureStructureMode = new Vector2(35f, 8f);
                            }
                        } else if (tiles[x, y].structureType == "LReactor" && tiles[x, y].isPowered) {
                            // LReactor lights only five of its nine pieces: the reference (40, 8),
                            // the cell above (39, 8), above-right (38, 8), above-left (37, 9) and
                            // below (35, 7). The remaining four clear the mode colour again.
                            modeColor = getModeColor(tiles[x, y].structureType);
                            if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructureMode = new Vector2(40f, 8f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                textureStructureMode = new Vector2(39f, 8f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                textureStructureMode = new Vector2(38f, 8f);
                            } else if (tiles[x, y].structureParts[0].x > x && tiles[x, y].structureParts[0].y < y) {
                                textureStructureMode = new Vector2(37f, 9f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y > y) {
                                textureStructureMode = new Vector2(35f, 7f);
                            } else {
                                modeColor = Color.clear;
                            }
                        } else if (tiles[x, y].structureType == "MHeatVent" && tiles[x, y].isPowered) {
                            modeColor = getModeColor(tiles[x, y].structureType);
                            if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                textureStructureMode = new Vector2(85f, 8f);
                            } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                textureStructureMode = new Vector2(85f, 9f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                textureStructureMode = new Vector2(86f, 9f);
                            } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y == y) {
                                textureStructureMode = new Vector2(86f, 8f);
                            }
                        } else if (tiles[x, y].structureType == "SPlant" || tiles[x, y].structureType == "MPlant" || tiles[x, y].structureType == "LPlant") {
                            // Growth is read from the reference cell's workValue, so every piece
                            // of one plant shows the same stage. Soil goes on the mode layer and
                            // the plant on the exterior layer. Stages are tested from the top: at
                            // or above plantHigh, plantMedium, plantLow, then any positive value;
                            // 0 or less hides the plant. Example: a value between plantLow and
                            // plantMedium on an SPlant draws (29, 5).
                            float tempWorkValue = tiles[(int)tiles[x, y].structureParts[0].x, (int)tiles[x, y].structureParts[0].y].workValue;
                            modeColor = getModeColor("Dirt");
                            exteriorColor = getModeColor("Plant");

                            if (tiles[x, y].structureType == "SPlant") {
                                if (tempWorkValue >= plantHigh) {
                                    textureExterior = new Vector2(31f, 5f);
                                } else if (tempWorkValue >= plantMedium) {
                                    textureExterior = new Vector2(30f, 5f);
                                } else if (tempWorkValue >= plantLow) {
                                    textureExterior = new Vector2(29f, 5f);
                                } else if (tempWorkValue > 0f) {
                                    textureExterior = new Vector2(28f, 5f);
                                } else {
                                    exteriorColor = Color.clear;
                                }
                            } else if (tiles[x, y].structureType == "MPlant") {
                                // MPlant's two halves get different soil and plant cells. Which
                                // half this is depends on the rotation and on where the reference
                                // cell is: below for rotation 0, same row for 2, to the left for
                                // 1, same column for 3.
                                if (rotate == 0 || rotate == 2) {
                                    if ((rotate == 0 && tiles[x, y].structureParts[0].y < y) || (rotate == 2 && tiles[x, y].structureParts[0].y == y)) {
                                        textureStructureMode = new Vector2(34f, 9f);
                                        if (tempWorkValue >= plantHigh) {
                                            textureExterior = new Vector2(27f, 11f);
                                        } else if (tempWorkValue >= plantMedium) {
                                            textureExterior = new Vector2(26f, 11f);
                                        } else if (tempWorkValue >= plantLow) {
                                            textureExterior = new Vector2(27f, 9f);
                                        } else if (tempWorkValue > 0f) {
                                            textureExterior = new Vector2(26f, 9f);
                                        } else {
                                            exteriorColor = Color.clear;
                                        }
                                    } else {
                                        textureStructureMode = new Vector2(35f, 9f);
                                        if (tempWorkValue >= plantHigh) {
                                            textureExterior = new Vector2(27f, 10f);
                                        } else if (tempWorkValue >= plantMedium) {
                                            textureExterior = new Vector2(26f, 10f);
                                        } else if (tempWorkValue >= plantLow) {
                                            textureExterior = new Vector2(27f, 8f);
                                        } else if (tempWorkValue > 0f) {
                                            textureExterior = new Vector2(26f, 8f);
                                        } else {
                                            exteriorColor = Color.clear;
                                        }
                                    }
                                } else if (rotate == 1 || rotate == 3) {
                                    if ((rotate == 1 && tiles[x, y].structureParts[0].x < x) || (rotate == 3 && tiles[x, y].structureParts[0].x == x)) {
                                        textureStructureMode = new Vector2(29f, 9f);
                                        if (tempWorkValue >= plantHigh) {
                                            textureExterior = new Vector2(25f, 11f);
                                        } else if (tempWorkValue >= plantMedium) {
                                            textureExterior = new Vector2(25f, 10f);
                                        } else if (tempWorkValue >= plantLow) {
                                            textureExterior = new Vector2(25f, 9f);
                                        } else if (tempWorkValue > 0f) {
                                            textureExterior = new Vector2(25f, 8f);
                                        } else {
                                            exteriorColor = Color.clear;
                                        }
                                    } else {
                                        textureStructureMode = new Vector2(28f, 9f);
                                        if (tempWorkValue >= plantHigh) {
                                            textureExterior = new Vector2(24f, 11f);
                                        } else if (tempWorkValue >= plantMedium) {
                                            textureExterior = new Vector2(24f, 10f);
                                        } else if (tempWorkValue >= plantLow) {
                                            textureExterior = new Vector2(24f, 9f);
                                        } else if (tempWorkValue > 0f) {
                                            textureExterior = new Vector2(24f, 8f);
                                        } else {
                                            exteriorColor = Color.clear;
                                        }
                                    }
                                }
                            } else if (tiles[x, y].structureType == "LPlant") {
                                // LPlant uses one soil cell per quadrant and steps two columns per
                                // growth stage. The reference piece's plant goes 24, 26, 28, 30 on
                                // row 13 from the lowest stage to the highest.
                                if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                    textureStructureMode = new Vector2(30f, 8f);
                                    if (tempWorkValue >= plantHigh) {
                                        textureExterior = new Vector2(30f, 13f);
                                    } else if (tempWorkValue >= plantMedium) {
                                        textureExterior = new Vector2(28f, 13f);
                                    } else if (tempWorkValue >= plantLow) {
                                        textureExterior = new Vector2(26f, 13f);
                                    } else if (tempWorkValue > 0f) {
                                        textureExterior = new Vector2(24f, 13f);
                                    } else {
                                        exteriorColor = Color.clear;
                                    }
                                } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y == y) {
                                    textureStructureMode = new Vector2(31f, 8f);
                                    if (tempWorkValue >= plantHigh) {
                                        textureExterior = new Vector2(31f, 13f);
                                    } else if (tempWorkValue >= plantMedium) {
                                        textureExterior = new Vector2(29f, 13f);
                                    } else if (tempWorkValue >= plantLow) {
                                        textureExterior = new Vector2(27f, 13f);
                                    } else if (tempWorkValue > 0f) {
                                        textureExterior = new Vector2(25f, 13f);
                                    } else {
                                        exteriorColor = Color.clear;
                                    }
                                } else if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y < y) {
                                    textureStructureMode = new Vector2(30f, 9f);
                                    if (tempWorkValue >= plantHigh) {
                                        textureExterior = new Vector2(30f, 14f);
                                    } else if (tempWorkValue >= plantMedium) {
                                        textureExterior = new Vector2(28f, 14f);
                                    } else if (tempWorkValue >= plantLow) {
                                        textureExterior = new Vector2(26f, 14f);
                                    } else if (tempWorkValue > 0f) {
                                        textureExterior = new Vector2(24f, 14f);
                                    } else {
                                        exteriorColor = Color.clear;
                                    }
                                } else if (tiles[x, y].structureParts[0].x < x && tiles[x, y].structureParts[0].y < y) {
                                    textureStructureMode = new Vector2(31f, 9f);
                                    if (tempWorkValue >= plantHigh) {
                                        textureExterior = new Vector2(31f, 14f);
                                    } else if (tempWorkValue >= plantMedium) {
                                        textureExterior = new Vector2(29f, 14f);
                                    } else if (tempWorkValue >= plantLow) {
                                        textureExterior = new Vector2(27f, 14f);
                                    } else if (tempWorkValue > 0f) {
                                        textureExterior = new Vector2(25f, 14f);
                                    } else {
                                        exteriorColor = Color.clear;
                                    }
                                }
                            }
                        } else if (tiles[x, y].structureType == "Food" && tiles[x, y].isPowered) {
                            // Food's mode cell depends on rotation, with rotations 1 and 2 sharing
                            // one cell. Its colour follows structureMode: 0 clear, 1 the open-door
                            // colour, 2 the closed-door colour; any other mode stays clear from
                            // the reset.
                            if (rotate == 1 || rotate == 2) {
                                textureStructureMode = new Vector2(4f, 8f);
                            } else {
                                textureStructureMode = new Vector2(5f, 8f);
                            }
                            switch (tiles[x, y].structureMode) {
                                case 0:
                                    modeColor = Color.clear;
                                    break;
                                case 1:
                                    modeColor = structureDoorColorOpen;
                                    break;
                                case 2:
                                    modeColor = structureDoorColorClosed;
                                    break;
                            }
                        } else if (tiles[x, y].structureType == "WaterCooler") {
                            // WaterCooler's exterior cell is its structure cell at row + 1 and its
                            // mode cell at row + 2: (50, 6) and (50, 7) for (50, 5). The exterior
                            // shows only while the first Structures entry's reservesWater exceeds
                            // Crew.returnWaterRequirement(). When powered, the same comparison
                            // picks the open colour, or the closed colour with the exterior
                            // hidden.
                            textureExterior = new Vector2(textureStructure.x, textureStructure.y + 1);
                            exteriorColor = Color.clear;
                            if (GetComponent<Structures>().structure[0].reservesWater > GetComponent<Crew>().returnWaterRequirement()) {
                                exteriorColor = structureWaterCoolerModeColor;
                            }

                            if (tiles[x, y].isPowered) {
                                textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 2);

                                if (GetComponent<Structures>().structure[0].reservesWater > GetComponent<Crew>().returnWaterRequirement()) {
                                    modeColor = structureDoorColorOpen;
                                } else {
                                    modeColor = structureDoorColorClosed;
                                    exteriorColor = Color.clear;
                                }
                            }
                        } else if (tiles[x, y].structureType == "Airlock") {
                            // A built Airlock always draws floor beneath it. Mode 2 shows the
                            // closed colour and mode 1 the open colour; mode 0 keeps the exterior
                            // without a mode colour.
                            texture = new Vector2(0f, 1f);
                            tileColor = floorColor;
                            textureStructure = new Vector2(3f, 5f);
                            textureStructureMode = new Vector2(2f, 5f);
                            textureExterior = new Vector2(8f, 5f);
                            exteriorColor = structureAirlockModeColor;
                            if (tiles[x, y].structureMode == 2) {
                                modeColor = structureDoorColorClosed;
                            } else if (tiles[x, y].structureMode == 1) {
                                modeColor = structureDoorColorOpen;
                            } else if (tiles[x, y].structureMode == 3) {
                                // Mode 3 swaps the structure cell for (1, 5) and clears the base,
                                // mode and exterior colours. This matches the neighbour tests,
                                // which treat a mode-3 Airlock like space.
                                textureStructure = new Vector2(1f, 5f);
                                textureStructureMode = new Vector2(0f, 0f);
                                textureExterior = new Vector2(0f, 0f);
                                modeColor = Color.clear;
                                tileColor = Color.clear;
                                exteriorColor = Color.clear;
                            }
                        } else if (tiles[x, y].structureType == "SLifeSupport") {
                            if (tiles[x, y].isPowered) {
                                // Powered life support lights the cell one column left of its
                                // structure cell, (9, 5).
                                textureStructureMode = new Vector2(textureStructure.x - 1, textureStructure.y);
                                modeColor = getModeColor(tiles[x, y].structureType);
                            }
                        } else if (tiles[x, y].structureType == "SShield") {
                            if (tiles[x, y].isPowered) {
                                // SShield's lit cell is one column right and one row up: (3, 8)
                                // for the (2, 9) structure cell.
                                textureStructureMode = new Vector2(textureStructure.x + 1, textureStructure.y - 1);
                                modeColor = getModeColor(tiles[x, y].structureType);
                            }
                        } else if (tiles[x, y].structureType == "SShieldBoost") {
                            if (tiles[x, y].isPowered) {
                                // SShieldBoost and SArmorRepairer show a different lit cell per
                                // structureMode: mode 0 is column - 1 at row + 3, modes 1 to 3
                                // keep the column at row + 3, + 2 and + 1. Example: SShieldBoost
                                // at (5, 10) in mode 2 uses (5, 12). Any other mode keeps the mode
                                // cell from the previous call.
                                if (tiles[x, y].structureMode == 0) {
                                    textureStructureMode = new Vector2(textureStructure.x - 1, textureStructure.y + 3);
                                } else if (tiles[x, y].structureMode == 1) {
                                    textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 3);
                                } else if (tiles[x, y].structureMode == 2) {
                                    textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 2);
                                } else if (tiles[x, y].structureMode == 3) {
                                    textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 1);
                                }
                                modeColor = getModeColor(tiles[x, y].structureType);
                            }
                        } else if (tiles[x, y].structureType == "SArmorRepairer") {
                            if (tiles[x, y].isPowered) {
                                if (tiles[x, y].structureMode == 0) {
                                    textureStructureMode = new Vector2(textureStructure.x - 1, textureStructure.y + 3);
                                } else if (tiles[x, y].structureMode == 1) {
                                    textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 3);
                                } else if (tiles[x, y].structureMode == 2) {
                                    textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 2);
                                } else if (tiles[x, y].structureMode == 3) {
                                    textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 1);
                                }
                                modeColor = getModeColor(tiles[x, y].structureType);
                            }
                        } else if (tiles[x, y].isPowered && (tiles[x, y].structureType == "SLaser" || tiles[x, y].structureType == "SMiningLaser" || tiles[x, y].structureType == "SRocket" || tiles[x, y].structureType == "STorpedo" || tiles[x, y].structureType == "SChaingun" || tiles[x, y].structureType == "SPlasma" || tiles[x, y].structureType == "SEMP" || tiles[x, y].structureType == "SRailgun" || tiles[x, y].structureType == "SEMP" || tiles[x, y].structureType == "NavigationConsole" || tiles[x, y].structureType == "RadarConsole" || tiles[x, y].structureType == "TargetingConsole" || tiles[x, y].structureType == "ShieldConsole" || tiles[x, y].structureType == "ArmorConsole" || tiles[x, y].structureType == "CommunicationsConsole" || tiles[x, y].structureType == "HeatConsole" || tiles[x, y].structureType == "ResearchConsole" || tiles[x, y].structureType == "MiningConsole" || tiles[x, y].structureType == "CommsArray" || tiles[x, y].structureType == "HealthPad" || tiles[x, y].structureType == "CaptainsChair" || tiles[x, y].structureType == "Radar" || tiles[x, y].structureType == "SHeatVent" || tiles[x, y].structureType == "MHeatVent")) {
                            // The listed powered types share one rule: lit cell = row + 1 of the
                            // structure cell. Example: a powered Radar (offset 20, row 2) at
                            // rotation 1 draws structure (81, 2) and mode (81, 3).
                            textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 1);
                            modeColor = getModeColor(tiles[x, y].structureType);
                        } else if (tiles[x, y].structureType == "SHeatVent") {
                            if (tiles[x, y].isPowered) {
                                textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 1);
                                modeColor = getModeColor(tiles[x, y].structureType);
                            }
                        } else if (tiles[x, y].structureType == "MSolar") {
                            // MSolar's mode cell is column + 1 for rotations 0 and 2 and row + 1
                            // for 1 and 3. When powered, one piece also gets an exterior cell at
                            // row - 1 and lit colours: the reference cell for rotations 0 and 1,
                            // the cell below it for rotation 2, the cell left of it for rotation
                            // 3.
                            if (rotate == 0 || rotate == 2) {
                                textureStructureMode = new Vector2(textureStructure.x + 1, textureStructure.y);
                            } else {
                                textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 1);
                            }
                            if (tiles[x, y].isPowered) {
                                if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y) {
                                    if (rotate == 0 || rotate == 1) {
                                        textureExterior = new Vector2(textureStructure.x, textureStructure.y - 1);
                                        exteriorColor = getModeColor(tiles[x, y].structureType);
                                        modeColor = getModeColor(tiles[x, y].structureType);
                                    }
                                }
                            }
                            if (tiles[x, y].isPowered) {
                                if (tiles[x, y].structureParts[0].x == x && tiles[x, y].structureParts[0].y == y + 1) {
                                    if (rotate == 2) {
                                        textureExterior = new Vector2(textureStructure.x, textureStructure.y - 1);
                                        exteriorColor = getModeColor(tiles[x, y].structureType);
                                        modeColor = getModeColor(tiles[x, y].structureType);
                                    }
                                }
                            }
                            if (tiles[x, y].isPowered) {
                                if (tiles[x, y].structureParts[0].x == x + 1 && tiles[x, y].structureParts[0].y == y) {
                                    if (rotate == 3) {
                                        textureExterior = new Vector2(textureStructure.x, textureStructure.y - 1);
                                        exteriorColor = getModeColor(tiles[x, y].structureType);
                                        modeColor = getModeColor(tiles[x, y].structureType);
                                    }
                                }
                            }

                        } else if (tiles[x, y].structureType == "CargoRack" || tiles[x, y].structureType == "CargoRack") {
                            // CargoRack's mode cell is row - 1 and is coloured whether or not it
                            // is powered; ShipCore uses row + 1, also regardless of power.
                            textureStructureMode = new Vector2(textureStructure.x, textureStructure.y - 1);
                            modeColor = getModeColor(tiles[x, y].structureType);
                        } else if (tiles[x, y].structureType == "ShipCore" || tiles[x, y].structureType == "ShipCore") {
                            textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 1);
                            modeColor = getModeColor(tiles[x, y].structureType);
                        } else if (tiles[x, y].structureType == "CPU" || tiles[x, y].structureType == "CPUPanel") {
                            if (tiles[x, y].isPowered) {
                                textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 1);
                                modeColor = getModeColor(tiles[x, y].structureType);
                            }
                        } else if (tiles[x, y].structureType == "MiningExtender") {
                            if (tiles[x, y].isPowered) {
                                textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 1);
                                modeColor = getModeColor(tiles[x, y].structureType);
                            }
                        } else if (tiles[x, y].structureType == "EnergyPenetration" || tiles[x, y].structureType == "ProjectilePenetration" || tiles[x, y].structureType == "ExplosivePenetration" || tiles[x, y].structureType == "ShieldAmplifier" || tiles[x, y].structureType == "ArmorAmplifier") {
                            if (tiles[x, y].isPowered) {
                                textureStructureMode = new Vector2(textureStructure.x, textureStructure.y + 1);
                                modeColor = getModeColor(tiles[x, y].structureType);
                            }
                        } else if (tiles[x, y].structureType == "SSolar") {
                            // SSolar always sets its mode cell two columns right. Only when
                            // powered does it colour that cell and add an exterior cell one column
                            // right, (98, 5) for the (97, 5) structure cell.
                            textureStructureMode = new Vector2(textureStructure.x + 2, textureStructure.y);
                            if (tiles[x, y].isPowered) {
                                modeColor = getModeColor(tiles[x, y].structureType);
                                textureExterior = new Vector2(textureStructure.x + 1, textureStructure.y);
                                exteriorColor = getModeColor(tiles[x, y].structureType);
                            }
                        } else if (tiles[x, y].structureType == "WarpDrive") {
                            if (tiles[x, y].isPowered) {
                                textureStructureMode = new Vector2(textureStructure.x + 2, textureStructure.y);
                                modeColor = getModeColor(tiles[x, y].structureType);
                            }
                        } else if (tiles[x, y].structureType == "Door") {
                            // A Door's mode cell is two columns right of its structure cell on row
                            // 5, so 26 or 27 depending on structureMode. Mode 0 hides it and any
                            // other mode tints it hullColor.
                            textureStructureMode = new Vector2(textureStructure.x + 2, 5f);
                            if (tiles[x, y].structureMode == 0) {
                                modeColor = Color.clear;
                            } else {
                                modeColor = hullColor;
                            }
                        } else if (tiles[x, y].structureType == "Bed") {
                            // Taken state is read from the reference cell's isBedTaken. A taken
                            // bed draws its mode layer with offset 6 (columns 24–27), a free one
                            // with offset 1 (columns 4–7), using the same rotation and end rules
                            // as the structure layer. Example: a taken bed at rotation 1 on the
                            // piece right of the reference uses (25, 7).
                            if (tiles[(int)tiles[x, y].structureParts[0].x, (int)tiles[x, y].structureParts[0].y].isBedTaken) {
                                structureTextureOffset = 6;
                            } else {
                                structureTextureOffset = 1;
                            }
                            if (rotate == 0) {
                                if (tiles[x, y].structureParts[0].y < y) {
                                    textureStructureMode = new Vector2(3 + (4 * structureTextureOffset), 7f);
                                } else {
                                    textureStructureMode = new Vector2(3 + (4 * structureTextureOffset), 6f);
                                }
                            } else if (rotate == 1) {
                                if (tiles[x, y].structureParts[0].x < x) {
                                    textureStructureMode = new Vector2(1 + (4 * structureTextureOffset), 7f);
                                } else {
                                    textureStructureMode = new Vector2(0 + (4 * structureTextureOffset), 7f);
                                }
                            } else if (rotate == 2) {
                                if (tiles[x, y].structureParts[0].y > y) {
                                    textureStructureMode = new Vector2(2 + (4 * structureTextureOffset), 6f);
                                } else {
                                    textureStructureMode = new Vector2(2 + (4 * structureTextureOffset), 7f);
                                }
                            } else if (rotate == 3) {
                                if (tiles[x, y].structureParts[0].x > x) {
                                    textureStructureMode = new Vector2(0 + (4 * structureTextureOffset), 6f);
                                } else {
                                    textureStructureMode = new Vector2(1 + (4 * structureTextureOffset), 6f);
                                }
                            }

                            // Role colours by structureMode: 1 general, 2 science, 3 systems, 4
                            // engineer, 5 military, 6 captain. 0 hides the layer, and a value
                            // above 6 leaves the colour from the reset.
                            switch (tiles[x, y].structureMode) {
                                case 0:
                                    modeColor = Color.clear;
                                    break;
                                case 1:
                                    modeColor = general;
                                    break;
                                case 2:
                                    modeColor = science;
                                    break;
                                case 3:
                                    modeColor = systems;
                                    break;
                                case 4:
                                    modeColor = engineer;
                                    break;
                                case 5:
                                    modeColor = military;
                                    break;
                                case 6:
                                    modeColor = captain;
                                    break;
                            }

                        }
                    }

                    //being removed client side only - just a strip
                    if ((tiles[x, y].toBecome == "Remove" && !tiles[x, y].inDragSelectionRemove) || (tiles[x, y].toBecome != null && tiles[x, y].structureType == null)) {
                        // This covers a removal not inside a remove drag selection and any
                        // construction whose structure does not exist yet. The mode layer becomes
                        // a stripe from getStripeVector in defaultColor. The structure layer is
                        // tinted removeDeconstruct for removals and underConstruction for builds
                        // other than Hull. A built Airlock being removed redraws with the (6, 8)
                        // construction cell.
                        modeColor = defaultColor;
                        textureStructureMode = getStripeVector(x, y);

                        if (tiles[x, y].toBecome == "Remove") {
                            structureColor = removeDeconstruct;
                        } else if (tiles[x, y].toBecome != "Hull") {
                            structureColor = underConstruction;
                        }

                        if (tiles[x, y].structureType == "Airlock") {
                            textureStructure = new Vector2(6f, 8f);
                        }

                    }

                    //structure color
                    if (checkToBecomeIsNull(x, y) || (tiles[x, y].toBecome == "Hull")) {
                        // Built structures, and cells turning into Hull, get their structure
                        // colour from getStructureColor; the types tested next then adjust it or
                        // act on it.
                        if (tiles[x, y].structureType != null) {
                            structureColor = Color.clear;
                            structureColor = getStructureColor(tiles[x, y].structureType);
                            if (tiles[x, y].structureType == "Chair") {

                                //chair red outline only removed once working/within crew's memory - here we grab from Crew.cs bc the Chair.uniqueID and Crew's crew.UniqueID match
                                if (tiles[x, y].structureParts[0].z == 0 && tiles[x, y].myWorkUniqueCrewReference != null) {
                                    foreach (GameObject crew in GetComponent<Crew>().crewList) {
                                        if (crew.GetComponent<AI>().uniqueID == tiles[x, y].myWorkUniqueCrewReference) {
                                            crew.GetComponent<AI>().colorMyChairForRemovalOfRemoval();
                                        }
                                    }
                                }
                            } else if (tiles[x, y].structureType == "CaptainsChair") {

                                //chair red outline only removed once working/within crew's memory - here we grab from Crew.cs bc the Chair.uniqueID and Crew's crew.UniqueID match
                                if (tiles[x, y].structureParts[0].z == 0 && tiles[x, y].myWorkUniqueCrewReference != null) {
                                    foreach (GameObject crew in GetComponent<Crew>().crewList) {
                                        if (crew.GetComponent<AI>().uniqueID == tiles[x, y].myWorkUniqueCrewReference) {
                                            crew.GetComponent<AI>().colorMyChairForRemovalOfRemoval();
                                        }
                                    }
                                }
                            } else if (tiles[x, y].structureType == "FloorMarking") {
                                // A marking with a letter object hides its own structure colour so
                                // only the letter shows; without one it uses the marking colour.
                                if (tiles[x, y].letterGameObject == null) {
                                    structureColor = structureFloorMarkingColor;
                                } else {
                                    structureColor = Color.clear;
                                }
                            } else if (tiles[x, y].structureType == "HullMarking") {
                                if (tiles[x, y].letterGameObject == null) {
                                    structureColor = structureHullMarkingColor;
                                } else {
                                    structureColor = Color.clear;
                                }
                            } else if (tiles[x, y].structureType == "MSolar" || tiles[x, y].structureType == "SSolar") {
                                // Solar panels get their lit mode colour on every powered piece
                                // here, not only on the piece that received the exterior cell.
                                if (tiles[x, y].isPowered) {
                                    modeColor = getModeColor(tiles[x, y].structureType);
                                }
                            }
                        }
                    }
                }

                //done looping tiles structural
            } else {
                // A non-corner cell with a structure or pending change but no parts paints the
                // structure and mode layers with the space cell (0, 0).
                if (tiles[x, y].tileType != "HullCorner") {
                    textureStructure = new Vector2(0f, 0f);
                    structureColor = spaceColor;
                    textureStructureMode = new Vector2(0f, 0f);
                    modeColor = spaceColor;
                }
            }
        }

        //space texture on normal tile, make sure not to do this on the hull corners! turns out those dont have a tile type ever no matter where they are even for long term hull corners
        if (tiles[x, y].tileType == null && checkToBecomeIsNull(x, y)) {
            // An empty cell with nothing pending draws space on the base layer, and on the
            // structure and mode layers too when it holds no structure.
            texture = new Vector2(0f, 0f);
            tileColor = spaceColor;
            if (tiles[x, y].structureType == null) {
                textureStructure = new Vector2(0f, 0f);
                structureColor = spaceColor;
                textureStructureMode = new Vector2(0f, 0f);
                modeColor = spaceColor;
            }
        }

        if (tiles[x, y].inDragSelectionRemove) {
            // In a remove drag selection the tint goes on the base layer when the tile itself is
            // what gets removed. That means no structure, and the cell is a corner, a pending base
            // tile without parts, built Hull with nothing or a removal pending, pending Floor, or
            // Floor turning into Hull. Otherwise the structure is tinted, its mode layer hidden,
            // and a matching chair's crew member is told to show the removal colour.
            if ((tiles[x, y].structureType == null && (tiles[x, y].tileType == "HullCorner" || tiles[x, y].toBecome == "HullCorner" || (tiles[x, y].tileType == null && tiles[x, y].toBecome != null && tiles[x, y].structureParts.Count < 1) || (tiles[x, y].tileType == "Hull" && (checkToBecomeIsNull(x, y) || tiles[x, y].toBecome == "Remove")) || (tiles[x, y].toBecome == "Floor" || (tiles[x, y].tileType == "Floor" && tiles[x, y].toBecome == "Hull"))))) {
                tileColor = removeDeconstruct;
            } else {

                structureColor = removeDeconstruct;
                modeColor = Color.clear;
                if (tiles[x, y].structureType == "Chair" || tiles[x, y].structureType == "CaptainsChair") {
                    if (tiles[x, y].structureParts[0].z == 0 && tiles[x, y].myWorkUniqueCrewReference != null) {

                        foreach (GameObject crew in GetComponent<Crew>().crewList) {
                            if (crew.GetComponent<AI>().uniqueID == tiles[x, y].myWorkUniqueCrewReference) {
                                crew.GetComponent<AI>().colorMyChairForRemoval();
                            }
                        }
                    }
                }
            }
        } else if (tiles[x, y].inDragSelection && ManagerJobs.buildSelection == "Prioritize") {
            // In a Prioritize drag selection (ManagerJobs.buildSelection), hull-type cells tint
            // the base layer when bare and the structure layer otherwise. Every other cell tints
            // the structure layer. The colour is prioritizeIconColor of the first Structures
            // entry.
            if ((tiles[x, y].tileType == "HullCorner" || tiles[x, y].toBecome == "HullCorner" || (tiles[x, y].tileType == "Hull" && (checkToBecomeIsNull(x, y) || tiles[x, y].toBecome == "Remove")) || (tiles[x, y].toBecome == "Hull"))) {
                if (tiles[x, y].structureType == null) {
                    tileColor = GetComponent<Structures>().structure[0].prioritizeIconColor;
                } else {
                    structureColor = GetComponent<Structures>().structure[0].prioritizeIconColor;
                }
            } else {
                structureColor = GetComponent<Structures>().structure[0].prioritizeIconColor;
            }
        }

        //leak texture by itself
        if (tiles[x, y].tileType == "Floor" && tiles[x, y].leakValue > 0) {
            // Leak overlay opacity is leakValue / 8: a value of 2 gives 0.25 and 8 gives full
            // opacity. Only Floor shows it; every other cell clears the environment layer.
            textureEnvironment = new Vector2(2f, 8f);
            environmentColor = new Color(leakColor.r, leakColor.g, leakColor.b, tiles[x, y].leakValue / 8f);

        } else {
            textureEnvironment = new Vector2(0f, 0f);
            environmentColor = Color.clear;
        }

        //perform texture swapping
        updateUVTexture(uvLocation, texture, textureEnvironment, textureStructure, textureStructureMode, textureExterior);
        updateUVColor(uvLocation, tileColor, environmentColor, structureColor, modeColor, exteriorColor);

        // cacheTileClassValues runs after the draw, so it sees this call's final flags and
        // walkability.
        cacheTileClassValues(x, y);

        // Each neighbour is redrawn with updateNeighbours false, so a top-level call redraws at
        // most nine cells plus the HullBuild refreshes below. These nested calls run before this
        // cell's leak and damage steps, and each one overwrites the shared fields (textures,
        // colours, rotate, neighbour strings) that this call used.
        if (updateNeighbours) {
            updateTexture(x - 1, y, false, "update neighbours L");
            updateTexture(x + 1, y, false, "update neighbours R");
            updateTexture(x, y + 1, false, "update neighbours U");
            updateTexture(x, y - 1, false, "update neighbours D");
            updateTexture(x - 1, y + 1, false, "update neighbours UL");
            updateTexture(x + 1, y + 1, false, "update neighbours UR");
            updateTexture(x - 1, y - 1, false, "update neighbours DL");
            updateTexture(x + 1, y - 1, false, "update neighbours DR");
        }

        // Runs only for a built Hull cell at the top level: each neighbour field equal to
        // "HullBuild" triggers one more redraw in that direction.
        if (updateNeighbours && tiles[x, y].tileType == "Hull") {
            if (left == "HullBuild") {
                updateTexture(x - 1, y, false, "update neighbours hull construction L");
            }
            if (right == "HullBuild") {
                updateTexture(x + 1, y, false, "update neighbours hull construction R");
            }
            if (up == "HullBuild") {
                updateTexture(x, y + 1, false, "update neighbours hull construction U");
            }
            if (down == "HullBuild") {
                updateTexture(x, y - 1, false, "update neighbours hull construction D");
            }
            if (upleft == "HullBuild") {
                updateTexture(x - 1, y + 1, false, "update neighbours hull construction UL");
            }
            if (upright == "HullBuild") {
                updateTexture(x + 1, y + 1, false, "update neighbours hull construction UR");
            }
            if (downleft == "HullBuild") {
                updateTexture(x - 1, y - 1, false, "update neighbours hull construction DL");
            }
            if (downright == "HullBuild") {
                updateTexture(x + 1, y - 1, false, "update neighbours hull construction DR");
            }
        }

        // A Floor cell with space, or a mode-3 Airlock, on one of its four sides becomes a leak
        // source, unless it already is one or holds a Door in structureMode 3. source is forwarded
        // to addLeakSource unchanged.
        if (!tiles[x, y].isLeakSource && tiles[x, y].haveSpaceDirectNeighbour && tiles[x, y].tileType == "Floor" && (tiles[x, y].structureType != "Door" || tiles[x, y].structureMode != 3)) {
            GetComponent<Structures>().addLeakSource(x, y, source);
        } 

        if (tiles[x, y].isLeakSource) {
            // A leak source stops when it is no longer Floor, holds a mode-3 Door, or is Floor
            // with no space among all eight neighbours and no paired diagonal hull corner.
            // Example: after the gap on the left is sealed but space remains diagonally, the
            // source keeps running; it stops only once the diagonal is closed too.
            if ((tiles[x, y].haveSpaceAnyNeighbour == false && tiles[x, y].haveHullCornerNeighbour == false && tiles[x, y].tileType == "Floor") || tiles[x, y].tileType != "Floor" || (tiles[x, y].structureType == "Door" && tiles[x, y].structureMode == 3)) {
                GetComponent<Structures>().stopLeakSource(x, y);
            }
        }

        // Target lines are refreshed only for cells that are shooting, and only on the object
        // named "TileMap".
        if (tiles[x, y].isShooting && transform.name == "TileMap") {
            updateTargetLine(x, y, "Tiles update tex");
        }

        //mining damaged and remove tile sand/space remnants and debris if air is gone
        if (tiles[x, y].structureType == null) {
            // A bare tile below its tileHPMax with nothing pending gets its damage visual redrawn,
            // followed by an update of the "Structures" mesh through updateTileMesh.
            if (tiles[x, y].tileType != null) {
                if (tiles[x, y].tileHP < tiles[x, y].tileHPMax) {
                    if (checkToBecomeIsNull(x, y)) {
                        updateTileDamageVisual(x, y, "on update");
                        updateTileMesh("Structures");
                    }
                }
            }
        }

        if (tiles[x, y].structureType == null || tiles[x, y].isWalkable == true) {
            if (tiles[x, y].tileType != null) {
                // Dirt above 5 is drawn on tiles that hold no structure or that crew can walk on,
                // followed by an update of the "Exterior" mesh.
                if (tiles[x, y].dirtValue > 5f) {
                    updateDirtVisual(x, y);
                    updateTileMesh("Exterior");
                }
            }
        }
    }
}
