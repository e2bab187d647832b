/*
 * Draws a size_x by size_y grid of unit quads as one mesh, initially fully transparent, then
 * outlines a rectangular build zone border in the ship's construction colour. Start runs
 * calculateTextureVectors, genTerrain, buildMesh and updateMesh in that order; later
 * updateBuildZoneIndicator rewrites UVs and vertex colours of border quads and pushes them to the
 * mesh. Quads are addressed by position in the vertex list, so vertex order must stay as buildMesh
 * creates it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildZone : MonoBehaviour
{
    // components
    GameObject TileMap;
    Color[] colorsTiles;
    /// <summary>
    /// Four vertices, six triangle indices and four UVs per quad, appended in buildMesh order.
    /// </summary>
    List<Vector3> newVertices = new List<Vector3>();
    List<int> newTriangles = new List<int>();
    List<Vector2> newUV = new List<Vector2>();
    Mesh mesh;


    // the actual tilemap 
    public int[,] blocks;
    public int size_x;
    public int size_y;


    // texture
    int tileResolution = 32;
    /// <summary>
    /// Atlas cell coordinates, in cells, for the corner and the two edge textures.
    /// </summary>
    Vector2 textureSquare = new Vector2(1, 14);
    Vector2 textureEdge1 = new Vector2(1, 13);
    Vector2 textureEdge2 = new Vector2(2, 14);
    float texY;
    int uvLocation;
    int vertLocation;
    int squareCount;
    float texLocX;
    float texLocY;
    float offsetx;
    float offsety;


    // colors
    public Color buildZoneColor;



    void Start()
    {
        TileMap = GameObject.Find("TileMap");
        calculateTextureVectors();
        genTerrain();
        buildMesh();
        updateMesh();
    }



    // use:   clear array and generate all tiles of the ship
    void genTerrain() {
        blocks = new int[size_x, size_y];
        
        for (int a = 0; a < blocks.GetLength(0); a++) {
            for (int b = 0; b < blocks.GetLength(1); b++) {  
                blocks[a, b] = 1;
            }
        }     
    }



    void buildMesh() {
        for (int a = 0; a < blocks.GetLength(0); a ++) {
            for (int b = 0; b < blocks.GetLength(1); b ++) {      
                genSquare(a, b, new Vector2(0f, 0f));                              
            }
        }
    }   



    /// <summary>
    /// The quad spans x to x + 1 and y down to y - 1, with vertices in the order top-left,
    /// top-right, bottom-right, bottom-left.
    /// </summary>
    void genSquare(int x, int y, Vector2 texture) {

        newVertices.Add(new Vector3(x, y, 0));
        newVertices.Add(new Vector3(x + 1, y, 0));
        newVertices.Add(new Vector3(x + 1, y - 1, 0));
        newVertices.Add(new Vector3(x, y - 1, 0));

        // Triangles (0, 1, 3) and (1, 2, 3) split the quad along its top-right to bottom-left
        // diagonal.
        newTriangles.Add(squareCount * 4);
        newTriangles.Add(squareCount * 4 + 1);
        newTriangles.Add(squareCount * 4 + 3);
        newTriangles.Add(squareCount * 4 + 1);
        newTriangles.Add(squareCount * 4 + 2);
        newTriangles.Add(squareCount * 4 + 3);

        // UV for atlas cell t is texLoc * t + offset * (2t + 1); with a 512-pixel texture, cell 1
        // gives 0.0625 + 3/512 ≈ 0.0684.
        newUV.Add(new Vector2(texLocX * texture.x + 2.0f * texture.x * offsetx   + offsetx,           texLocY * texture.y + 2.0f * texture.y * offsety    + offsety + texLocY));  // top left
        newUV.Add(new Vector2(texLocX * texture.x + 2.0f * texture.x * offsetx   + offsetx + texLocX, texLocY * texture.y + 2.0f * texture.y * offsety    + offsety + texLocY));  // top right
        newUV.Add(new Vector2(texLocX * texture.x + 2.0f * texture.x * offsetx   + offsetx + texLocX, texLocY * texture.y + 2.0f * texture.y * offsety    + offsety));            // bottom right   
        newUV.Add(new Vector2(texLocX * texture.x + 2.0f * texture.x * offsetx   + offsetx,           texLocY * texture.y + 2.0f * texture.y * offsety    + offsety));            // bottom left       

        squareCount++;
    }



    public void updateMesh() {

        mesh = GetComponent<MeshFilter>().mesh;
        mesh.Clear();

        mesh.vertices = newVertices.ToArray();
        mesh.triangles = newTriangles.ToArray();
        mesh.uv = newUV.ToArray();

        // Only the index buffer is optimized; vertex order stays as built, which updateTexture relies on.
        mesh.OptimizeIndexBuffers();
        mesh.RecalculateNormals();

        // change all colors to clear for restart
        colorsTiles = new Color[mesh.vertices.Length];

        for (int i = 0; i < colorsTiles.Length; i++) {
            colorsTiles[i] = Color.clear;
        }

        // and apply the changes to the mesh
        mesh.colors = colorsTiles;
    }



    public void updateBuildZoneIndicator() {

        // Brightness 1 keeps the RGB and sets alpha 1, then transparency forces alpha to 0.2.
        buildZoneColor = adjustColorTransparency(adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureConstructionColor, 1f), 0.2f);



        // corners
        updateTexture(5, 5, "BottomLeft", 0, textureSquare);
        // Corner quads are hard-coded at x 5 and 111, y 5 and 134. The edge loops end at size - 7,
        // so they meet these corners only when size_x is 117 and size_y is 140.
        updateTexture(111, 5, "Other", 0, textureEdge2);
        updateTexture(5, 134, "Other", 0, textureEdge1);
        updateTexture(111, 134, "TopRight", 0, textureSquare);

        // left
        for (int y = 6; y < size_y - 6; y++) {
            updateTexture(5, y, "BottomLeft", 0, textureEdge1);
        }

        // top
        for (int x = 6; x < size_x - 6; x++) {
            updateTexture(x, 134, "TopRight", 0, textureEdge1);
        }

        // right
        for (int y = 6; y < size_y - 6; y++) {
            updateTexture(111, y, "TopRight", 0, textureEdge2);
        }

        // bottom
        for (int x = 6; x < size_x - 6; x++) {
            updateTexture(x, 5, "BottomLeft", 0, textureEdge2);
        }

        updateBuildZoneMesh();
    }

    #region texturing and colouring
    // use:         store texture pixel size
    void calculateTextureVectors() {

        // Integer division first: a 512-pixel texture gives 512 / 32 = 16 cells, so texLocX =
        // 0.0625.
        texLocX = 1f / (GetComponent<Renderer>().sharedMaterial.mainTexture.width / tileResolution); // width of a spript in the texture
        texLocY = 1f / (GetComponent<Renderer>().sharedMaterial.mainTexture.height / tileResolution); // height of a sprite in the texture

        
        // One texel in UV units.
        offsetx = 1f / GetComponent<Renderer>().sharedMaterial.mainTexture.width;
        offsety = 1f / GetComponent<Renderer>().sharedMaterial.mainTexture.height;
    }



    // use:       rotate texture    =>   this will only work in instant, as the width of the square is by default 1    
    void updateTexture(int x, int y, string type, int rotation, Vector2 texture) {

        // Example with size_y 140: quad (5, 5) starts at 5 * 560 + 20 = 2820.
        uvLocation = x * (4 * size_y) + (y * 4);

        if (rotation == 0) {
            newUV[uvLocation + 0] = new Vector2(texLocX * texture.x + 2.0f * texture.x * offsetx + offsetx,              texLocY * texture.y + 2.0f * texture.y * offsety + offsety + texLocY);      // top left
            newUV[uvLocation + 1] = new Vector2(texLocX * texture.x + 2.0f * texture.x * offsetx + offsetx + texLocX,    texLocY * texture.y + 2.0f * texture.y * offsety + offsety + texLocY);      // top right
            newUV[uvLocation + 2] = new Vector2(texLocX * texture.x + 2.0f * texture.x * offsetx + offsetx + texLocX,    texLocY * texture.y + 2.0f * texture.y * offsety + offsety);                // bottom right   
            newUV[uvLocation + 3] = new Vector2(texLocX * texture.x + 2.0f * texture.x * offsetx + offsetx,              texLocY * texture.y + 2.0f * texture.y * offsety + offsety);                // bottom left 
        }
        else if (rotation == 1) {
            // Rotation 1 shifts each UV one vertex along; any other rotation leaves the UVs
            // untouched.
            newUV[uvLocation + 1] = new Vector2(texLocX * texture.x + 2.0f * texture.x * offsetx + offsetx,              texLocY * texture.y + 2.0f * texture.y * offsety + offsety + texLocY);      // top left
            newUV[uvLocation + 2] = new Vector2(texLocX * texture.x + 2.0f * texture.x * offsetx + offsetx + texLocX,    texLocY * texture.y + 2.0f * texture.y * offsety + offsety + texLocY);      // top right
            newUV[uvLocation + 3] = new Vector2(texLocX * texture.x + 2.0f * texture.x * offsetx + offsetx + texLocX,    texLocY * texture.y + 2.0f * texture.y * offsety + offsety);                // bottom right   
            newUV[uvLocation + 0] = new Vector2(texLocX * texture.x + 2.0f * texture.x * offsetx + offsetx,              texLocY * texture.y + 2.0f * texture.y * offsety + offsety);
        }

        // Each type leaves one corner clear (vertex 1 top-right for BottomLeft, 0 for BottomRight,
        // 2 for TopLeft, 3 for TopRight), and colour fades across the quad from there. Any other
        // type fills all four vertices.
        if (type == "BottomLeft") {
            colorsTiles[uvLocation + 0] = buildZoneColor;
            colorsTiles[uvLocation + 1] = Color.clear;
            colorsTiles[uvLocation + 2] = buildZoneColor;
            colorsTiles[uvLocation + 3] = buildZoneColor;
        }
        else if (type == "BottomRight") {
            colorsTiles[uvLocation + 0] = Color.clear;
            colorsTiles[uvLocation + 1] = buildZoneColor;
            colorsTiles[uvLocation + 2] = buildZoneColor;
            colorsTiles[uvLocation + 3] = buildZoneColor;
        }
        else if (type == "TopLeft") {
            colorsTiles[uvLocation + 0] = buildZoneColor;
            colorsTiles[uvLocation + 1] = buildZoneColor;
            colorsTiles[uvLocation + 2] = Color.clear;
            colorsTiles[uvLocation + 3] = buildZoneColor;
        }
        else if (type == "TopRight") {
            colorsTiles[uvLocation + 0] = buildZoneColor;
            colorsTiles[uvLocation + 1] = buildZoneColor;
            colorsTiles[uvLocation + 2] = buildZoneColor;
            colorsTiles[uvLocation + 3] = Color.clear;
        }
        else {
            colorsTiles[uvLocation + 0] = buildZoneColor;
            colorsTiles[uvLocation + 1] = buildZoneColor;
            colorsTiles[uvLocation + 2] = buildZoneColor;
            colorsTiles[uvLocation + 3] = buildZoneColor;
        }       
    }
    


    // use:       update mesh
    void updateBuildZoneMesh() {

        // Only UVs and colours are reassigned; vertices and triangles from updateMesh are reused,
        // so updateMesh must have run first.
        mesh.uv = newUV.ToArray();          // set the uv of the tiles which have been changed
        mesh.colors = colorsTiles;
    }

    Color adjustColorTransparency(Color color, float trans) {
        return new Color(color.r, color.g, color.b, trans);
    }

    Color adjustColorBrightness(Color color, float brightness) {
        return new Color(color.r * brightness, color.g * brightness, color.b * brightness, 1);
    }
    #endregion 
}
