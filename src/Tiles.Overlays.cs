/*
 * Keeps a tile's overlay visuals in step with its state: damage and dirt levels pick a cell in the
 * texture atlas, and four UVs and four vertex colours per tile are written into the structure and
 * exterior buffers, which this class shares and indexes as x*4*size_y + y*4. Dirt changes go
 * through increaseDirtValue or clearDirtTile, which refresh the visual and then rebuild the
 * exterior mesh; the damage path writes the buffers but does not rebuild a mesh itself. Per-tile
 * pooled objects such as letters, icons and particles are taken from and returned to the pooling
 * system, and each reference is nulled after a return. Structure info panels in the UI list are
 * created, refreshed and cleared per structure anchor tile, and are skipped for the ship named
 * EnemyShip.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Tiles : MonoBehaviour
{
    /// <summary>
    /// Picks the atlas cell and tint for a Hull, HullCorner or Floor tile from its health fraction,
    /// then writes that cell's four UVs and the tint into newUVStructures and colorsStructures at
    /// the tile's slot. The source argument is not read.
    /// </summary>
    public void updateTileDamageVisual(int x, int y, string source)
    {
        /// <summary>
        /// Reset
        /// </summary>	
        if (tiles[x,y].tileType == "Hull" || tiles[x,y].tileType == "HullCorner")
        {
            // The base tint is hullColor for both hull types and floorColor for everything else;
            // the health checks below may replace it with clear.
            structureColor = hullColor;
        }
        else
        {
            structureColor = floorColor;
        }
            
        // Health bands: full or at most 0 gives a clear tint, at least 66% of max uses row 14,
        // above 33% row 13, and above 0 row 12. For example, with tileHPMax 90, HP 60 is at least
        // 59.4 and gets row 14, HP 40 is above 29.7 and gets row 13, and HP 20 gets row 12. The
        // column is 92 plus randomValue1, so a tile keeps the same variant across bands.
        if (tiles[x, y].tileType == "Hull")
        {
            // FULL FOR HEALTH
            if (tiles[x, y].tileHP >= tiles[x, y].tileHPMax || tiles[x, y].tileHP <= 0)
            {
                // The tint becomes Color.clear, with all channels zero. textureStructureMode is
                // not changed in this branch, so the UVs written below reuse the last cell chosen.
                structureColor = Color.clear;
            }
            else if (tiles[x, y].tileHP >= (tiles[x, y].tileHPMax * 0.66f))
            {
                textureStructureMode = new Vector2(92 + tiles[x, y].randomValue1, 14);
            }
            else if (tiles[x, y].tileHP > (tiles[x, y].tileHPMax * 0.33f))
            {
                textureStructureMode = new Vector2(92 + tiles[x, y].randomValue1, 13);
            }
            else if (tiles[x, y].tileHP > 0)
            {
                textureStructureMode = new Vector2(92 + tiles[x, y].randomValue1, 12);
            }
        }
        else if (tiles[x, y].tileType == "Floor")
        {
            // FULL FOR HEALTH
            if (tiles[x, y].tileHP >= tiles[x, y].tileHPMax || tiles[x, y].tileHP <= 0)
            {
                // Floor uses the same bands, columns and rows as Hull.
                structureColor = Color.clear;
            }
            else if (tiles[x, y].tileHP >= (tiles[x, y].tileHPMax * 0.66f))
            {
                textureStructureMode = new Vector2(92 + tiles[x, y].randomValue1, 14);
            }
            else if (tiles[x, y].tileHP > (tiles[x, y].tileHPMax * 0.33f))
            {
                textureStructureMode = new Vector2(92 + tiles[x, y].randomValue1, 13);
            }
            else if (tiles[x, y].tileHP > 0)
            {
                textureStructureMode = new Vector2(92 + tiles[x, y].randomValue1, 12);
            }
        }
        else if (tiles[x, y].tileType == "HullCorner")
        {
            // FULL FOR HEALTH
            if (tiles[x, y].tileHP >= tiles[x, y].tileHPMax || tiles[x, y].tileHP <= 0)
            {
                structureColor = Color.clear;
            }
            else if (tiles[x, y].tileHP >= (tiles[x, y].tileHPMax * 0.66f))
            {
                // HullCorner uses columns from 88 plus randomValue1 and rows one lower than Hull:
                // 13, 12 and 11 for the same three bands.
                textureStructureMode = new Vector2(88 + tiles[x, y].randomValue1, 13);
            }
            else if (tiles[x, y].tileHP > (tiles[x, y].tileHPMax * 0.33f))
            {
                textureStructureMode = new Vector2(88 + tiles[x, y].randomValue1, 12);
            }
            else if (tiles[x, y].tileHP > 0)
            {
                textureStructureMode = new Vector2(88 + tiles[x, y].randomValue1, 11);
            }
        }

        // Hull and Floor quads use a fixed corner order, while HullCorner picks its order from the
        // rotation of the structure.
        if (tiles[x, y].tileType == "Hull" || tiles[x, y].tileType == "Floor")
        {
            // Each tile owns four consecutive vertices, laid out column by column. For example,
            // tile (2, 3) with size_y 10 starts at 2*40 + 12 = 92.
            uvLocation = (x * (4 * size_y)) + y * 4; // 4 corners, on par with the UVMap.

            // NO CORNERS SO NO CHANGES.
            // MODE
            newUVStructures[uvLocation] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety + this.texLocY);
            // Each atlas cell is texLocX wide with offsetx padding on both sides, so column c
            // starts at u0 = c*texLocX + 2*c*offsetx + offsetx and ends at u0 + texLocX; rows work
            // the same way with texLocY and offsety. For example, with texLocX 0.005 and offsetx
            // 0.0005, column 92 spans 0.5525 to 0.5575. Vertex 0 gets (u0,v1), vertex 1 gets
            // (u1,v1), vertex 2 gets (u1,v0) and vertex 3 gets (u0,v0).
            newUVStructures[uvLocation + 1] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety + this.texLocY);
            newUVStructures[uvLocation + 2] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety);
            newUVStructures[uvLocation + 3] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety);           
        }
        else if (tiles[x, y].tileType == "HullCorner")
        {            
            // Corner tiles rotate the same four UV corners around the quad according to the z of
            // the first structure part.
            uvLocation = (x * (4 * size_y)) + y * 4; // 4 corners, on par with the UVMap.

            // For rotation 0, each corner moves back one vertex compared with the Hull order:
            // (u0,v1) goes to vertex 3, (u1,v1) to 0, (u1,v0) to 1 and (u0,v0) to 2. Rotation 1 is
            // the plain Hull order, rotation 2 shifts one vertex the other way, and rotation 3
            // shifts by two. A z outside 0 to 3 writes no UVs.
            if (tiles[x, y].structureParts[0].z == 0) // Rotation 0
            {
                // MODE
                newUVStructures[uvLocation + 3] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety + this.texLocY);
                newUVStructures[uvLocation] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety + this.texLocY);
                newUVStructures[uvLocation+1] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety);
                newUVStructures[uvLocation+2] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety);
            }
            else if (tiles[x, y].structureParts[0].z == 1) // Rotation 1
            {
                // MODE
                newUVStructures[uvLocation] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety + this.texLocY);
                newUVStructures[uvLocation+1] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety + this.texLocY);
                newUVStructures[uvLocation+2] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety);
                newUVStructures[uvLocation+3] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety);                
            }
            else if (tiles[x, y].structureParts[0].z == 2) // Rotation 2
            {
                // MODE
                newUVStructures[uvLocation+1] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety + this.texLocY);
                newUVStructures[uvLocation+2] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety + this.texLocY);
                newUVStructures[uvLocation+3] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety);
                newUVStructures[uvLocation] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety);                
            }
            else if (tiles[x, y].structureParts[0].z == 3) // Rotation 3
            {
                // MODE
                newUVStructures[uvLocation+2] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety + this.texLocY);
                newUVStructures[uvLocation+3] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety + this.texLocY);
                newUVStructures[uvLocation] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety);
                newUVStructures[uvLocation+1] = new Vector2((this.texLocX * this.textureStructureMode.x + 2 * this.textureStructureMode.x * offsetx + offsetx), this.texLocY * this.textureStructureMode.y + 2 * this.textureStructureMode.y * offsety + offsety);                
            }            
        }
        
        // All four vertices of the slot get the same tint, so a clear tint covers the whole quad.
        colorsStructures[uvLocation] = structureColor;
        colorsStructures[uvLocation + 1] = structureColor;
        colorsStructures[uvLocation + 2] = structureColor;
        colorsStructures[uvLocation + 3] = structureColor;
    }

    /// <summary>
    /// Keeps a tile's floating letter label in step with letterValue. The label is removed when
    /// toBecome is set and a label exists, created when none exists, and otherwise given fresh
    /// text; colour and layer are then set on any label that remains.
    /// </summary>
    void updateLetter(int x, int y)
    {
        // A label is removed only when toBecome is set and one already exists. If toBecome is set
        // and there is no label, the next branch creates one.
        if (tiles[x, y].toBecome != null && tiles[x, y].letterGameObject != null)
        {
            // Destroy it.
            PoolingSystemExtensions.DestroyAPS(tiles[x, y].letterGameObject);
            tiles[x, y].letterGameObject = null;
            tiles[x, y].letterValue = null;
        }
        else if (tiles[x, y].letterGameObject == null)
        {
            // The label is placed at the tile's centre in x, 0.6 along y and one unit back on z
            // relative to this map's transform. It takes the height and rotation of
            // structureUIobjects and is parented under it.
            tiles[x, y].letterGameObject = PoolingSystem.Instance.InstantiateAPS("NotificationTextLetter", new Vector3(x + 0.5f + transform.position.x, structureUIobjects.transform.position.y, y + 0.6f + (transform.position.z - 1)), structureUIobjects.transform.rotation, this.structureUIobjects);
            tiles[x, y].letterGameObject.GetComponent<Text>().text = tiles[x, y].letterValue;
        }
        else if (tiles[x, y].letterGameObject != null && tiles[x, y].letterGameObject.GetComponent<Text>().text != tiles[x, y].letterValue)
        {
            // The text is rewritten only when it differs from letterValue.
            tiles[x, y].letterGameObject.GetComponent<Text>().text = tiles[x, y].letterValue;
        }
        if (tiles[x, y].letterGameObject != null)
        {
            // The colour comes from the marking colours of the first structure entry for
            // FloorMarking or HullMarking; any other structure type keeps the label's current
            // colour.
            if (tiles[x, y].structureType == "FloorMarking")
            {
                tiles[x, y].letterGameObject.GetComponent<Text>().color = GetComponent<Structures>().structure[0].structureFloorMarkingColor;
            }
            else if (tiles[x, y].structureType == "HullMarking")
            {
                tiles[x, y].letterGameObject.GetComponent<Text>().color = GetComponent<Structures>().structure[0].structureHullMarkingColor;
            }
            // Labels of the object named TileMap go on layer 8, and labels of any other map go on
            // layer 15.
            if (this.gameObject.name == "TileMap")
            {
                tiles[x, y].letterGameObject.layer = 8;
            }
            else
            {
                tiles[x, y].letterGameObject.layer = 15;
            }
        }
    }

    /// <summary>
    /// Adds one point of dirt below dirtValueMax and redraws only when the new value crosses a
    /// display threshold, so most increments change nothing visible.
    /// </summary>
    public void increaseDirtValue(int x, int y)
    {
        // The value before the increment is kept in a field so the checks below can tell whether a
        // boundary was just crossed.
        this.dirtValueCache = tiles[x, y].dirtValue;

        if (tiles[x, y].dirtValue < dirtValueMax)
        {
            tiles[x, y].dirtValue += 1;

            // Crossing dirtValueNull means the tile has just become dirty, so besides the redraw
            // it is registered through ManagerJobs.addDirt with this map's GameObject.
            if (dirtValueCache <= dirtValueNull && tiles[x, y].dirtValue > dirtValueNull)
            {
                updateDirtVisual(x, y);
                Manager.GetComponent<ManagerJobs>().addDirt(x, y, this.gameObject);
                updateTileMesh("Exterior");
            }
            else if (dirtValueCache <= 10 && tiles[x, y].dirtValue > dirtValueLow)
            {
                // The old value is compared with the literal 10 and 15, while the new value is
                // compared with dirtValueLow and dirtValueMedium. For example, if dirtValueLow
                // were 10, going from 10 to 11 redraws once.
                updateDirtVisual(x, y);
                updateTileMesh("Exterior");
            }
            else if (dirtValueCache <= 15 && tiles[x, y].dirtValue > dirtValueMedium)
            {
                updateDirtVisual(x, y);
                updateTileMesh("Exterior");
            }
        }
        else if (tiles[x, y].dirtValue > dirtValueMax)
        {
            // A value above the cap is pulled back to dirtValueMax; a value exactly at the cap is
            // left alone and nothing is redrawn.
            tiles[x, y].dirtValue = dirtValueMax;
        }
    }
    /// <summary>
    /// Resets dirt to zero, redraws the tile without any threshold check, then rebuilds the
    /// exterior mesh.
    /// </summary>
    public void clearDirtTile(int x, int y)
    {
        tiles[x, y].dirtValue = 0;
        updateDirtVisual(x, y);
        updateTileMesh("Exterior");
    }

    /// <summary>
    /// Maps the tile's dirt level to an exterior atlas cell and tint, writes four UVs and colours
    /// into newUVExterior and colorsExterior, and copies the result onto the tile. The mesh is not
    /// rebuilt here.
    /// </summary>
    public void updateDirtVisual(int x, int y)
    {
        // The dirt tint is read from the Tiles component on the TileMap object, so a map other
        // than TileMap still uses TileMap's dirt colour.
        exteriorColor = TileMap.GetComponent<Tiles>().dirtTileColor;
        // Check dirt value for texture change
        if (tiles[x, y].dirtValue <= dirtValueNull)
        {            
            // At or below dirtValueNull the overlay is tinted clear, and textureExterior keeps its
            // previous cell.
            exteriorColor = Color.clear;
        }
        else if (tiles[x, y].dirtValue <= dirtValueLow)
        {
            // Levels up to dirtValueLow use row 13 and levels up to dirtValueMedium use row 14,
            // both starting at column 51 plus randomValue2. Levels up to dirtValueMax use column
            // 55 plus randomValue2, row 13. Above dirtValueMax no band matches, and the previous
            // cell stays.
            textureExterior = new Vector2(51 + tiles[x, y].randomValue2, 13);
        }
        else if (tiles[x, y].dirtValue <= dirtValueMedium)
        {
            textureExterior = new Vector2(51 + tiles[x, y].randomValue2, 14);
        }
        else if (tiles[x, y].dirtValue <= dirtValueMax)
        {            
            textureExterior = new Vector2(55 + tiles[x, y].randomValue2, 13);
        }
        // This is the same slot layout as the structure buffers: four vertices per tile, column by
        // column.
        uvLocation = (x * (4*size_y)) + y * 4; // 4 corners.
        
        // The quad orientation comes from randomValue1, the same value that picks the damage
        // column, and it turns the dirt texture per tile. Value 0 is the standard corner order, 1
        // moves each corner back one vertex, 2 moves by two and 3 moves forward one; any other
        // value writes no UVs.
        if (tiles[x, y].randomValue1 == 0)
        {
            newUVExterior[uvLocation] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety + this.texLocY);
            // These UVs use the same padded-cell formula as the structure UVs, applied to
            // textureExterior.
            newUVExterior[uvLocation + 1] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety + this.texLocY);
            newUVExterior[uvLocation + 2] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety);
            newUVExterior[uvLocation + 3] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety);
        }
        else if (tiles[x, y].randomValue1 == 1)
        {
            newUVExterior[uvLocation + 3] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety + this.texLocY);
            newUVExterior[uvLocation] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety + this.texLocY);
            newUVExterior[uvLocation + 1] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety);
            newUVExterior[uvLocation + 2] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety);
        }
        else if (tiles[x, y].randomValue1 == 2)
        {
            newUVExterior[uvLocation + 2] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety + this.texLocY);
            newUVExterior[uvLocation + 3] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety + this.texLocY);
            newUVExterior[uvLocation] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety);
            newUVExterior[uvLocation + 1] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety);
        }
        else if (tiles[x, y].randomValue1 == 3)
        {
            newUVExterior[uvLocation + 1] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety + this.texLocY);
            newUVExterior[uvLocation + 2] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety + this.texLocY);
            newUVExterior[uvLocation + 3] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx + this.texLocX), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety);
            newUVExterior[uvLocation] = new Vector2((this.texLocX * this.textureExterior.x + 2 * this.textureExterior.x * offsetx + offsetx), this.texLocY * this.textureExterior.y + 2 * this.textureExterior.y * offsety + offsety);
        }

        colorsExterior[uvLocation] = exteriorColor;
        colorsExterior[uvLocation + 1] = exteriorColor;
        colorsExterior[uvLocation + 2] = exteriorColor;
        colorsExterior[uvLocation + 3] = exteriorColor;
        // The chosen cell and tint are stored on the tile as well as in the buffers, so the tile
        // record holds its current exterior state.
        tiles[x, y].textureExterior = this.textureExterior;
        tiles[x, y].exteriorColor = exteriorColor;
    }

    /// <summary>
    /// Reduces dirt to a level from 0 to 3 using the same thresholds as updateDirtVisual; for
    /// example, a value just above dirtValueLow returns 2. A value above dirtValueMax matches no
    /// band and returns 0.
    /// </summary>
    public int returnDirtDamage(int x, int y)
    {
        if (tiles[x, y].dirtValue <= dirtValueNull)
        {  
            return 0;
        }
        else if (tiles[x, y].dirtValue <= dirtValueLow)
        {
            return 1;
        }
        else if (tiles[x, y].dirtValue <= dirtValueMedium)
        {
            return 2;            
        }
        else if (tiles[x, y].dirtValue <= dirtValueMax)
        {
            return 3;
        }
        return 0;
	}
    /// <summary>
    /// Returns each pooled per-tile object to the pool and nulls its reference, so later null
    /// checks, such as those in updateLetter, create fresh objects instead of reusing returned
    /// ones.
    /// </summary>
    public void destroyTileParticles (int x, int y)
    {
		if (tiles[x,y].workIcon != null)
        {
            PoolingSystemExtensions.DestroyAPS(tiles[x, y].workIcon);
            tiles[x, y].workIcon = null;
        }
        if (tiles[x,y].selectedIcon != null)
        {
            PoolingSystemExtensions.DestroyAPS(tiles[x, y].selectedIcon);
            tiles[x, y].selectedIcon = null;
        }
        if (tiles[x,y].fireIcon != null)
        {
            PoolingSystemExtensions.DestroyAPS(tiles[x, y].fireIcon);
            tiles[x, y].fireIcon = null;
        }
        if (tiles[x, y].poweredIcon != null)
        {
            PoolingSystemExtensions.DestroyAPS(tiles[x, y].poweredIcon);
            tiles[x, y].poweredIcon = null;
        }
        if (tiles[x, y].pointsIcon != null)
        {
            PoolingSystemExtensions.DestroyAPS(tiles[x, y].pointsIcon);
            tiles[x, y].pointsIcon = null;
        }
        if (tiles[x, y].targettingIcon != null)
        {
            PoolingSystemExtensions.DestroyAPS(tiles[x, y].targettingIcon);
            tiles[x, y].targettingIcon = null;
        }
        if (tiles[x, y].letterGameObject != null)
        {
            PoolingSystemExtensions.DestroyAPS(tiles[x, y].letterGameObject);
            tiles[x, y].letterGameObject = null;
        }
        if (tiles[x, y].heatVentParticle != null)
        {
            PoolingSystemExtensions.DestroyAPS(tiles[x, y].heatVentParticle);
            tiles[x, y].heatVentParticle = null;
        }
    }

    /// <summary>
    /// Records the selection flag and recolours child 1 of the tile's info panel with either the
    /// highlight colour or the normal menu colour from MouseUI. A tile without a panel only gets
    /// the flag.
    /// </summary>
    public void setSelected(int x, int y, bool select)
    {
        if (select == true)
        {
            tiles[x, y].isStructureSelected = true;
            if (tiles[x, y].structureInfoPanel != null)
            {
                tiles[x, y].structureInfoPanel.transform.GetChild(1).GetComponent<Image>().color = DetectionPanel.GetComponent<MouseUI>().selectionMenuHighlight; // colors
            }
        }
        else
        {
            tiles[x, y].isStructureSelected = false;
            if (tiles[x, y].structureInfoPanel != null)
            {
                tiles[x, y].structureInfoPanel.transform.GetChild(1).GetComponent<Image>().color = DetectionPanel.GetComponent<MouseUI>().menuPrimary; // colors 
            }
        }
	}

    /// <summary>
    /// Creates or refreshes the UI list entry for a powerable structure, working on the structure's
    /// anchor tile. The source argument is not read.
    /// </summary>
    public void updateStructurePanel(int x, int y, GameObject ship, string source)
    {
        // A Structure panel is a GameObject within the Canvas.
        if (ship.name == "EnemyShip")
        {
            // The ship named EnemyShip gets no panels.
            return;
        }

        // A multi-part structure is redirected to its first part, so all its tiles share one
        // panel; the tile passed in is kept in structurePanelX and structurePanelY.
        if (tiles[x, y].structureParts.Count > 1)
        {
            structurePanelX = x;
            structurePanelY = y;
            x = (int)tiles[structurePanelX, structurePanelY].structureParts[0].x;
            y = (int)tiles[structurePanelX, structurePanelY].structureParts[0].y;
        }

        // A tile with no structure, or one that cannot be powered, loses any panel it had instead
        // of getting a new one.
        if (tiles[x, y].structureType == null || TileMap.GetComponent<Structures>().isStructurePowerable(tiles[x, y].structureType) == false) // destroy the structurePanel when structure is null.
        {
            clearStructurePanel(x, y, ship, "clear from create");
            return; // dont create anything.
        }

        // The list container is found by name once and then cached in the field.
        if (structurePanel == null)
        {
            structurePanel = GameObject.Find("Structure panel");
        }

        if (tiles[x, y].structureInfoPanel == null)
        {
            // A new panel is a pooled object, parented three levels down under the container's
            // child 1, then that child's child 0, then its child 0.
            tiles[x, y].structureInfoPanel = PoolingSystem.Instance.InstantiateAPS("StructurePanelInfo", structurePanel.transform.position, structurePanel.transform.rotation, structurePanel.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).gameObject);
            // setXYZ receives the anchor coordinates and the rotation taken from
            // structureParts[0].z.
            tiles[x, y].structureInfoPanel.GetComponent<PanelInfo>().setXYZ(x, y, (int)tiles[x, y].structureParts[0].z);
            Manager.GetComponent<MouseUI>().updateStructurePanelHeight("On creation");

            tiles[x, y].structureInfoPanel.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = DetectionPanel.GetComponent<MouseUI>().getToolTipTitle(tiles[x, y].structureType, 0);
            // The name is set before the next line passes the panel in to compute its sibling
            // index.
            tiles[x,y].structureInfoPanel.name = "msp_" + DetectionPanel.GetComponent<MouseUI>().getToolTipTitle(tiles[x, y].structureType, 0);
            tiles[x,y].structureInfoPanel.transform.SetSiblingIndex(Manager.GetComponent<ManagerParticles>().assignGameObjectAlphabeticallySortedChildIndex(tiles[x, y].structureInfoPanel));
        }

        // From here on, each call refreshes the panel whether it was just created or not. Child 0
        // gets the colour for the structure type.
        tiles[x, y].structureInfoPanel.transform.GetChild(0).GetComponent<Image>().color = getModeColorForUI(tiles[x, y].structureType); // colors

        // The icon under child 2 switches between the on and off sprites and their colours.
        if (tiles[x, y].isPowered == true)
        {
            tiles[x, y].structureInfoPanel.transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().sprite = powerOnSprite;
            tiles[x, y].structureInfoPanel.transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structurePanelPowerOnColor;
        }
        else
        {
            tiles[x, y].structureInfoPanel.transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().sprite = powerOffSprite;
            tiles[x, y].structureInfoPanel.transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structurePanelPowerOffColor;
        }

        // Reactor mode - Overclock colors.
        tiles[x, y].structureInfoPanel.transform.GetChild(3).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureReactorModeColor, DetectionPanel.GetComponent<MouseUI>().returnUIBarBrightness()); // colors
        // Both mode icons are scaled by the UI bar brightness that MouseUI returns.
        tiles[x, y].structureInfoPanel.transform.GetChild(4).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureCPUModeColor, DetectionPanel.GetComponent<MouseUI>().returnUIBarBrightness()); // colors

        // The Power and CPU figures show the type's requirement only while the structure is
        // powered; an unpowered structure shows 0 for both.
        if (tiles[x, y].isPowered == true)
        {
            tiles[x, y].structureInfoPanel.transform.GetChild(3).transform.GetChild(1).GetComponent<Text>().text = Manager.GetComponent<ManagerResources>().getResourcesRequirement(tiles[x, y].structureType, "Power").ToString();
            tiles[x, y].structureInfoPanel.transform.GetChild(4).transform.GetChild(1).GetComponent<Text>().text = Manager.GetComponent<ManagerResources>().getResourcesRequirement(tiles[x, y].structureType, "CPU").ToString();
        }
        else
        {
            tiles[x, y].structureInfoPanel.transform.GetChild(3).transform.GetChild(1).GetComponent<Text>().text = "0";
            tiles[x, y].structureInfoPanel.transform.GetChild(4).transform.GetChild(1).GetComponent<Text>().text = "0";
        }

        // Health bar.
        tiles[x, y].structureInfoPanel.transform.GetChild(5).GetComponent<Image>().color = Color.grey; // colors
        // The fill is HP divided by max HP; for example, 30 out of 120 fills a quarter of the bar.
        tiles[x, y].structureInfoPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<Image>().color = Color.white; // colors
        tiles[x, y].structureInfoPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<Image>().fillAmount = (float)(tiles[x, y].tileHP) / (float)(tiles[x, y].tileHPMax);   // health bar.


        // Child 1/1 is black when the structure is not workable and clear when it is.
        if (tiles[x, y].isWorkable == true)
        {
            tiles[x, y].structureInfoPanel.transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().color = Color.clear; // colors
        }
        else
        {
            tiles[x, y].structureInfoPanel.transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().color = Color.black; // colors
        }
    }
    

    /// <summary>
    /// Maps a structure type to its panel colour. Hull types and Door, floor and the markings use
    /// the colours of the first structure entry; the three plant sizes share TileMap's Plant
    /// colour; any other type falls back to getModeColor on this component.
    /// </summary>
    public Color getModeColorForUI(string type)
    {
        if (type == "Hull" || type == "HullCorner" || type == "Door")
        {
            return TileMap.GetComponent<Structures>().structure[0].structureHullColor;
        }
        else if (type == "Floor")
        {
            return TileMap.GetComponent<Structures>().structure[0].structureFloorColor;
        }
        else if (type == "FloorMarking")
        {
            return TileMap.GetComponent<Structures>().structure[0].structureFloorMarkingColor;
        }
        else if (type == "HullMarking")
        {
            return TileMap.GetComponent<Structures>().structure[0].structureHullMarkingColor;
        }
        else if (type == "SPlant" || type == "MPlant" || type == "LPlant")
        {
            return TileMap.GetComponent<Tiles>().getModeColor("Plant");
        }
        else
        {
            return getModeColor(type);
        }
    }

    /// <summary>
    /// Refreshes the panel of each powerable tile listed in allTilesList of the first structure
    /// entry, passing TileMap as the ship. If several listed tiles belong to one structure, each
    /// call refreshes the same anchor panel.
    /// </summary>
    public void updateAllStructureInfoPanels()
    {        
        foreach (Vector2 location in GetComponent<Structures>().structure[0].allTilesList)
        {
            if(GetComponent<Structures>().isStructurePowerable(GetComponent<Tiles>().tiles[(int)location.x, (int)location.y].structureType) == true)
                GetComponent<Tiles>().updateStructurePanel((int)location.x, (int)location.y, TileMap, "updateAllStructureInfoPanels");
        }
    }

    /// <summary>
    /// Removes the anchor tile's panel. Its child tooltips are cleared, its selected icon is
    /// returned, and the panel is reparented under the pool object before it goes back to the pool,
    /// so it no longer sits in the list. The MouseUI selection-icon clear and the height update run
    /// even when there was no panel.
    /// </summary>
    void clearStructurePanel(int x, int y, GameObject ship, string source)
    {
        if (ship.name == "EnemyShip")
        {
            return;
        }
        if (tiles[x, y].structureInfoPanel != null)
        {
            DetectionPanel.GetComponent<MouseUI>().clearAllChildrenToolTip(tiles[x, y].structureInfoPanel); // destroys all children tool tips.
            if (tiles[x, y].selectedIcon != null)
            {
                PoolingSystemExtensions.DestroyAPS(tiles[x, y].selectedIcon);
                tiles[x, y].selectedIcon = null;
            }

            tiles[x, y].structureInfoPanel.transform.SetParent(AdvancedPoolingSystem.transform);
            PoolingSystemExtensions.DestroyAPS(tiles[x, y].structureInfoPanel);
            tiles[x, y].structureInfoPanel = null;
        }
        DetectionPanel.GetComponent<MouseUI>().clearStructureSelectedIcon(x, y);
        Manager.GetComponent<MouseUI>().updateStructurePanelHeight("On clear structure panel");
    }    
}
