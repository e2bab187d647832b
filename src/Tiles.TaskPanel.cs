/*
 * Keeps a task panel in step with tile jobs, and builds the tile-map grid mesh. updateTaskPanel
 * creates one pooled row per pending build, remove or repair job if none exists, then refreshes
 * its progress bar and colors. clearTaskPanel returns the row to the pool and recomputes the
 * resource totals. Coordinates queued by the add methods are drained one per frame by two
 * coroutines, each guarded by a running flag. updateTaskPanelTotals sums the metal, silicon and
 * gold needs of every Build row under the row container. The mesh helpers fill a grid, emit one
 * quad per cell and copy that geometry into five layer meshes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;



public enum ColorValues
{
R,G,B,A,Hue,Saturation,Value
}



public partial class Tiles : MonoBehaviour {

	/// <summary>
	/// Returns without change for a ship named "EnemyShip". The row is keyed on the tile that holds
	/// it, and a row is created at most once per job; later calls only refresh its fill and colors.
	/// </summary>
	public void updateTaskPanel (int x, int y, GameObject ship)
	{

		if (ship.name == "EnemyShip") {
			return;
		} 

		if(taskPanel==null){
		taskPanel = GameObject.Find ("Task panel");
		}

		if(taskRowParent==null){
		// Rows live under the container at child 1, child 0, child 0 of the task panel. The loops
		// and the totals below read rows from this same path.
		taskRowParent = taskPanel.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).gameObject;
		}

		// A tile that belongs to a multi-tile structure is redirected to the coordinates in
		// structureParts[0]. This makes every part of one structure share a single row. It needs
		// structureParts to be non-null, which buildTileDataArray ensures.
		if (tiles[x,y].structureParts.Count >0){
			taskX = (int) tiles[x,y].structureParts[0].x;
			taskY = (int) tiles[x,y].structureParts[0].y;
			x = taskX;
			y = taskY;
		}

			
		// No pending job and full HP means there is nothing to show, so no row is created.
		if(tiles[x,y].toBecome==null&&tiles[x,y].tileHP == tiles[x,y].tileHPMax){
				return;
					
		}

	


		if(tiles[x,y].taskInfoPanel == null){


			PoolingSystem thisPoolingSystem = PoolingSystem.Instance;

			tiles[x,y].taskInfoPanel =  thisPoolingSystem.InstantiateAPS("TaskPanelInfo", taskPanel.transform.position, taskPanel.transform.rotation, taskRowParent);

			// Update panel height if its first on screen
			Manager.GetComponent<MouseUI>().updateTaskPanelHeight("On creation");



			// The label is chosen by job type. "Remove" uses text 200 with the structure name, or
			// the tile type if there is no structure. Any other non-null toBecome is a Build,
			// labelled with text 376 and the target type. A null toBecome reaches here only when
			// the tile is damaged, so it is a Repair, labelled with text 377.
			if(tiles[x,y].toBecome=="Remove"){

				if(tiles[x,y].structureType!=null){
				taskInfoPanelLabel = Manager.GetComponent<ManagerOptions>().languageList[200] + " " + adjustLowerCaseForCPU(DetectionPanel.GetComponent<MouseUI>().getToolTipTitle(tiles[x,y].structureType,0).ToLower());
				} else {
				taskInfoPanelLabel = Manager.GetComponent<ManagerOptions>().languageList[200] + " " + adjustLowerCaseForCPU(DetectionPanel.GetComponent<MouseUI>().getToolTipTitle(tiles[x,y].tileType,0).ToLower());
				}
				tiles[x,y].taskInfoPanel.GetComponent<PanelInfo>().type ="Remove";
			} 
			else if (tiles[x,y].toBecome!=null) {
				taskInfoPanelLabel = Manager.GetComponent<ManagerOptions>().languageList[376] + " " + adjustLowerCaseForCPU(DetectionPanel.GetComponent<MouseUI>().getToolTipTitle(tiles[x,y].toBecome,0).ToLower());
				tiles[x,y].taskInfoPanel.GetComponent<PanelInfo>().type ="Build";
			} 
			else{

				if(tiles[x,y].structureType!=null){
				taskInfoPanelLabel = Manager.GetComponent<ManagerOptions>().languageList[377] + " " + adjustLowerCaseForCPU(DetectionPanel.GetComponent<MouseUI>().getToolTipTitle(tiles[x,y].structureType,0).ToLower());
				} else {
				taskInfoPanelLabel = Manager.GetComponent<ManagerOptions>().languageList[377] + " " + adjustLowerCaseForCPU(DetectionPanel.GetComponent<MouseUI>().getToolTipTitle(tiles[x,y].tileType,0).ToLower());
				}
				tiles[x,y].taskInfoPanel.GetComponent<PanelInfo>().type ="Repair";

			}

			// For multi tile structures
			if(tiles[x,y].structureParts.Count>1){
			// Stores the first part's coordinates, z included, so that later loops over the rows
			// can find this tile from PanelInfo alone. A single tile stores z as 0.
			tiles[x,y].taskInfoPanel.GetComponent<PanelInfo>().setXYZ((int) tiles[x,y].structureParts[0].x, (int) tiles[x,y].structureParts[0].y, (int) tiles[x,y].structureParts[0].z);

			} else {
			tiles[x,y].taskInfoPanel.GetComponent<PanelInfo>().setXYZ(x,y,0);
			}

			tiles[x,y].taskInfoPanel.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = taskInfoPanelLabel;	

			tiles[x,y].taskInfoPanel.name = "mtp_generic";
		}







		// Repair rows fill by current HP. For example, a tileHP of 30 with a max of 120 gives
		// 0.25. Build and Remove rows fill by workValue against the same max.
		if(tiles[x,y].taskInfoPanel.GetComponent<PanelInfo>().type == "Repair"){
			
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().fillAmount = (float) tiles[x,y].tileHP / (float) getTileHPMax(x,y,"task update");
			
		} else {
			
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().fillAmount = tiles[x,y].workValue / getTileHPMax(x,y,"task update");
			
		}
			
		
		
		
		setTaskInfoPanelColors(x,y, tiles[x,y].taskInfoPanel.GetComponent<PanelInfo>().type);


	}

	/// <summary>
	/// Input must have at least three characters, because Substring(0,3) throws otherwise. For a
	/// "cpu" prefix, the fourth character is dropped and replaced by a space. For example, "cpu
	/// core" becomes "CPU " plus Substring(4,4), which is "CPU core".
	/// </summary>
	string adjustLowerCaseForCPU(string inputString){

		string returnValue = inputString;

		if(inputString.Substring(0,3)=="cpu"){
			returnValue = "CPU " + inputString.Substring(4,inputString.Length-4);
		}
			return returnValue;
	}



	/// <summary>
	/// Returns without change for "EnemyShip". The selection icon and the totals are still
	/// refreshed when the tile has no row.
	/// </summary>
	public void clearTaskPanel(int x, int y, GameObject ship, string source)
	{

		if (ship.name == "EnemyShip") {
			return;
		} 
			

		// The row is reparented to the pool before anything else happens. This takes it out of the
		// row container, so the totals recomputed below no longer count it. The tooltip on child 3
		// is closed before DestroyAPS so that no tooltip stays open for a pooled element. Setting
		// the field to null lets updateTaskPanel create a fresh row later.
		if (tiles[x,y].taskInfoPanel != null) {
				
			//clear the datapanel out
			DetectionPanel.GetComponent<MouseUI>().clearAllChildrenToolTip(tiles[x,y].taskInfoPanel);

			//clear the parent
			tiles[x,y].taskInfoPanel.transform.SetParent(AdvancedPoolingSystem.transform);
				
			//in case we still have a tooltip active for a destroyed ui element
			tiles[x,y].taskInfoPanel.transform.GetChild(3).GetComponent<MouseUI>().exitToolTip();
				
			//remove
			tiles[x,y].taskInfoPanel.DestroyAPS();
			tiles[x,y].taskInfoPanel=null;

	
		}


		DetectionPanel.GetComponent<MouseUI>().clearStructureSelectedIcon(x,y);

		// update the total column after delete
		updateTaskPanelTotals();


		
		// Update panel height if its nolonger On screen
		Manager.GetComponent<MouseUI>().updateTaskPanelHeight("On clear task panel");
		
	}






	/// <summary>
	/// Refreshes or creates a row for every job in the first structure's job list, going from last
	/// to first. TileMap is passed as the ship.
	/// </summary>
	public void createTaskInfoPanels(){
		
		for(int i = TileMap.GetComponent<Structures>().structure[0].jobList.Count-1; i>=0; i--){
			updateTaskPanel((int) TileMap.GetComponent<Structures>().structure[0].jobList[i].x, (int) TileMap.GetComponent<Structures>().structure[0].jobList[i].y, TileMap);
		}
		
	}



	/// <summary>
	/// Uses the coordinates stored by setXYZ in each row's PanelInfo. Only rows currently under the
	/// container are visited.
	/// </summary>
	public void updateAllTaskInfoPanelColors(){

		if(taskPanel==null){
		taskPanel = GameObject.Find ("Task panel");
		}
		
		foreach (Transform child in taskPanel.transform.GetChild(1).GetChild(0).GetChild(0)){
		
			setTaskInfoPanelColors(child.GetComponent<PanelInfo>().getX(), child.GetComponent<PanelInfo>().getY(),child.GetComponent<PanelInfo>().type);
		}
		
	}




	/// <summary>
	/// The coordinates (0,0) are treated as "no tile", so a row at that tile is never colored.
	/// Child 0 is the type icon, child 2 is the priority icon and child 3 is the secondary icon.
	/// </summary>
	void setTaskInfoPanelColors(int x, int y, string type){
		
		if(x==0 && y==0){
			return;
		}
		
		// adjustColorBrightness multiplies RGB. For example, (0.4, 0.6, 0.8) at 1.25 gives (0.5,
		// 0.75, 1.0) with alpha set to 1.
		tiles[x,y].taskInfoPanel.transform.GetChild(2).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].prioritizeIconColor,1.25f);
		
		if(type=="Remove"){
		tiles[x,y].taskInfoPanel.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].removeIconColor;
		tiles[x,y].taskInfoPanel.transform.GetChild(3).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].removeIconColor,1.35f);
		}	else if (type=="Build"){
		tiles[x,y].taskInfoPanel.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureConstructionColor;
		tiles[x,y].taskInfoPanel.transform.GetChild(3).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].removeIconColor,1.35f);
		}	else if (type=="Repair"){
		tiles[x,y].taskInfoPanel.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].workIconColor;
		tiles[x,y].taskInfoPanel.transform.GetChild(3).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().disabledColor;
		}
		
		// For Build, each resource slot (child 4, 0, n) turns black when the target cannot be
		// afforded, and its inner icon takes the resource color. All other types grey out both
		// layers with the disabled color.
		if(type=="Build"){
		updateTaskPanelResourceMetal(x,y);
		updateTaskPanelResourceSilicon(x,y);
		updateTaskPanelResourceGold(x,y);

		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerResources>().resourceMetal;
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerResources>().resourceSilicon;
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerResources>().resourceGold;
		} else {
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().disabledColor;
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(1).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().disabledColor;
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(2).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().disabledColor;

		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().disabledColor;
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().disabledColor;
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().disabledColor;
		}
		
	}


	/// <summary>
	/// tiles[x,y].toBecome is the build target checked against stock. The metal slot turns black
	/// when the target cannot be afforded. Silicon and gold below follow the same rule in slots 1
	/// and 2.
	/// </summary>
	void updateTaskPanelResourceMetal(int x, int y){
		
		if(Manager.GetComponent<ManagerResources>().haveEnoughMetal(tiles[x,y].toBecome,TileMap)){
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color =  Manager.GetComponent<ManagerResources>().resourceMetal;
		} else {
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = Color.black;
		}
				
	}

	void updateTaskPanelResourceSilicon(int x, int y){
		
		if(Manager.GetComponent<ManagerResources>().haveEnoughSilicon(tiles[x,y].toBecome,TileMap)){
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(1).GetComponent<Image>().color =  Manager.GetComponent<ManagerResources>().resourceSilicon;
		} else {
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(1).GetComponent<Image>().color = Color.black;
		}
				
	}

	void updateTaskPanelResourceGold(int x, int y){
		
		if(Manager.GetComponent<ManagerResources>().haveEnoughGold(tiles[x,y].toBecome,TileMap)){
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(2).GetComponent<Image>().color =  Manager.GetComponent<ManagerResources>().resourceGold;
		} else {
		tiles[x,y].taskInfoPanel.transform.GetChild(4).transform.GetChild(0).transform.GetChild(2).GetComponent<Image>().color = Color.black;
		}
				
	}
	

	/// <summary>
	/// Only Build rows are rechecked, and only for the one resource named. A type other than
	/// "Metal", "Silicon" or "Gold" changes nothing.
	/// </summary>
	public void updateAllTaskPanelResourceChecks(string type){
		
		if(taskPanel==null){
		taskPanel = GameObject.Find ("Task panel");
		}
		
		foreach (Transform child in taskPanel.transform.GetChild(1).GetChild(0).GetChild(0)){
			
			if(child.GetComponent<PanelInfo>().type == "Build"){ 
				if(type=="Metal"){
				
				updateTaskPanelResourceMetal(child.GetComponent<PanelInfo>().getX(), child.GetComponent<PanelInfo>().getY());
				
				} else if (type == "Silicon"){
				
				updateTaskPanelResourceSilicon(child.GetComponent<PanelInfo>().getX(), child.GetComponent<PanelInfo>().getY());
				
				} else if (type == "Gold"){
				
				updateTaskPanelResourceGold(child.GetComponent<PanelInfo>().getX(), child.GetComponent<PanelInfo>().getY());
				
				}
			}
						
		}
		
	}





	/// <summary>
	/// Duplicates are allowed. Nothing happens until processTaskInfoPanelCreateList is called.
	/// </summary>
	public void addJobToTaskPanelCreateList (int x, int y)
	{
		taskInfoPanelsToCreate.Add (new Vector2(x,y));
	}

	/// <summary>
	/// The flag keeps a single create coroutine running. Calls made while it runs only rely on
	/// entries already added to the list.
	/// </summary>
	public void processTaskInfoPanelCreateList ()
	{
		if (runThroughTaskInfoPanelsToCreate == false) {
			runThroughTaskInfoPanelsToCreate = true;
			StartCoroutine (processTaskInfoPanelCreateListCR ());
		}
	}

	/// <summary>
	/// Handles one queued row per frame, newest first, so that large job batches are spread across
	/// frames. Entries added after the start index is read are handled when processing starts
	/// again.
	/// </summary>
	IEnumerator processTaskInfoPanelCreateListCR ()
	{
		
		// Waits one frame before reading Count, so entries added later in the same frame are
		// picked up in this pass.
		yield return 0;

		int i = taskInfoPanelsToCreate.Count - 1;

		while (i >= 0) {
			
			updateTaskPanel((int) taskInfoPanelsToCreate[i].x, (int) taskInfoPanelsToCreate[i].y, this.gameObject);
			
			// Removing at index i is safe while going downward. New entries are only appended
			// above the start index, so the lower indices never shift.
			taskInfoPanelsToCreate.RemoveAt (i);
			
			updateTaskPanelTotals();
			
			yield return 0;
			i--;
		}

		// The flag is cleared before the recheck, so the call below can start a new coroutine for
		// entries added during the pass.
		runThroughTaskInfoPanelsToCreate = false;

		if(taskInfoPanelsToCreate.Count>0){
			processTaskInfoPanelCreateList();
		}
		
	}
	
	
	
	public void addJobToTaskPanelRemoveList (int x, int y)
	{
		taskInfoPanelsToRemove.Add (new Vector2(x,y));
	}
	
	public void processTaskInfoPanelRemoveList ()
	{
		
		
		
		if (runThroughTaskInfoPanelsToRemove == false) {
			runThroughTaskInfoPanelsToRemove = true;
			
			StartCoroutine (processTaskInfoPanelRemoveListCR ());
		}
		
		
	}
	
	/// <summary>
	/// Same scheme as the create coroutine, but calls clearTaskPanel for each queued coordinate,
	/// newest first, one per frame.
	/// </summary>
	IEnumerator processTaskInfoPanelRemoveListCR ()
	{
		
		yield return 0;

		int i = taskInfoPanelsToRemove.Count - 1;

		while (i >= 0) {
			
			clearTaskPanel((int) taskInfoPanelsToRemove[i].x, (int) taskInfoPanelsToRemove[i].y, this.gameObject, "on remove CR");
			
			taskInfoPanelsToRemove.RemoveAt (i);
			
			updateTaskPanelTotals();
			
			yield return 0;
			i--;
		}
		
		runThroughTaskInfoPanelsToRemove = false;
		
		if(taskInfoPanelsToRemove.Count>0){
			processTaskInfoPanelRemoveList();
		}

	}


	/// <summary>
	/// taskPanel must already have been found, for example by updateTaskPanel, since it is not
	/// looked up here. Only Build rows count. The three sums are written to the Text objects at
	/// child 2, children 2, 3 and 4.
	/// </summary>
	public void updateTaskPanelTotals(){
		
		taskTotalMetal = 0;
		taskTotalSilicon = 0;
		taskTotalGold = 0;
		
		foreach (Transform child in taskPanel.transform.GetChild(1).GetChild(0).GetChild(0)){
			
			if(child.GetComponent<PanelInfo>().type == "Build"){ 
				
				taskTotalMetal += Manager.GetComponent<ManagerResources>().getResourcesRequirement(tiles[child.GetComponent<PanelInfo>().getX(), child.GetComponent<PanelInfo>().getY()].toBecome, "Metal");
				
				taskTotalSilicon += Manager.GetComponent<ManagerResources>().getResourcesRequirement(tiles[child.GetComponent<PanelInfo>().getX(), child.GetComponent<PanelInfo>().getY()].toBecome, "Silicon");
				
				taskTotalGold += Manager.GetComponent<ManagerResources>().getResourcesRequirement(tiles[child.GetComponent<PanelInfo>().getX(), child.GetComponent<PanelInfo>().getY()].toBecome, "Gold");
				
			}
		}
		
		taskPanel.transform.GetChild(2).transform.GetChild(2).transform.GetChild(1).GetComponent<Text>().text = taskTotalMetal.ToString();
		taskPanel.transform.GetChild(2).transform.GetChild(3).transform.GetChild(1).GetComponent<Text>().text = taskTotalSilicon.ToString();
		taskPanel.transform.GetChild(2).transform.GetChild(4).transform.GetChild(1).GetComponent<Text>().text = taskTotalGold.ToString();
		

	}







	/// <summary>
	/// Sizes blocks to size_x by size_y and sets every cell to 1. buildMesh relies on these
	/// dimensions.
	/// </summary>
	void genTerrain ()
	{
		blocks = new int[size_x, size_y];
		for (int x = 0; x < blocks.GetLength (0); x++) {
			for (int y = 0; y < blocks.GetLength (1); y++) {
				blocks [x, y] = 1;
			}
		}
	}

	/// <summary>
	/// Emits one quad per block with texture (0,0). calculateTextureVectors must run first, because
	/// the UVs depend on its values.
	/// </summary>
	void buildMesh ()
	{
		for (int x = 0; x < blocks.GetLength (0); x++) {
			for (int y = 0; y < blocks.GetLength (1); y++) {
				genSquare (x, y, new Vector2 (0f, 0f));
			}
		}
	}

	/// <summary>
	/// squareCount * 4 must equal newVertices.Count on entry, or the triangle indices point at the
	/// wrong vertices. The quad spans from (x, y) down to (x+1, y-1). Its triangles are (0,1,3) and
	/// (1,2,3). For example, with squareCount at 2 the indices are 8, 9, 11, 9, 10, 11.
	/// </summary>
	void genSquare (int x, int y, Vector2 texture)
	{
		
		newVertices.Add (new Vector3 (x, y,0));
		newVertices.Add (new Vector3 (x + 1, y,0));
		newVertices.Add (new Vector3 (x + 1, y - 1,0));
		newVertices.Add (new Vector3 (x, y - 1,0));

		newTriangles.Add (squareCount * 4);
		newTriangles.Add (squareCount * 4 + 1);
		newTriangles.Add (squareCount * 4 + 3);
		newTriangles.Add (squareCount * 4 + 1);
		newTriangles.Add (squareCount * 4 + 2);
		newTriangles.Add (squareCount * 4 + 3);

		// The origin of tile n sits n tile widths plus (2n+1) texels into the texture. The four
		// UVs run top-left, top-right, bottom-right, bottom-left, matching the vertex order above.
		newUV.Add (new Vector2(texLocX*texture.x+(2*texture.x)*offsetx+offsetx, texLocY*texture.y+(2*texture.y)*offsety+offsety+texLocY));
		newUV.Add (new Vector2(texLocX*texture.x+(2*texture.x)*offsetx+offsetx+texLocX,texLocY*texture.y+(2*texture.y)*offsety+offsety+texLocY)) ;
		newUV.Add (new Vector2(texLocX*texture.x+(2*texture.x)*offsetx+offsetx+texLocX,texLocY*texture.y+(2*texture.y)*offsety+offsety));
		newUV.Add (new Vector2(texLocX*texture.x+(2*texture.x)*offsetx+offsetx,texLocY*texture.y+(2*texture.y)*offsety+offsety));
		
		squareCount++;
	}

	/// <summary>
	/// Vertices are set before triangles on each cleared mesh. Unity rejects triangle indices that
	/// exceed the current vertex count.
	/// </summary>
	public void updateMesh ()
	{
		mesh = GetComponent<MeshFilter>().mesh;
		mesh.Clear ();
		mesh.vertices = newVertices.ToArray ();
		mesh.triangles = newTriangles.ToArray ();
		mesh.uv = newUV.ToArray ();
		
		mesh.Optimize ();
		
		
		mesh.RecalculateNormals ();
		GetComponent<MeshCollider>().sharedMesh = mesh;

		// Each layer gets its own copy of the UV list, so changing one list does not change the
		// others.
		newUVEnvironment = new List<Vector2>(newUV);
		newUVStructures = new List<Vector2>(newUV);
		newUVStructuresMode = new List<Vector2>(newUV);
		newUVExterior = new List<Vector2>(newUV);

		meshEnvironment = TileMapEnvironment.GetComponent<MeshFilter>().mesh;
		meshEnvironment.Clear ();
		meshEnvironment.vertices = newVertices.ToArray ();
		meshEnvironment.triangles = newTriangles.ToArray ();
		meshEnvironment.uv = newUVStructures.ToArray ();
		meshEnvironment.Optimize ();
		meshEnvironment.RecalculateNormals ();
	
		meshStructure = TileMapStructure.GetComponent<MeshFilter>().mesh;
		meshStructure.Clear ();
		meshStructure.vertices = newVertices.ToArray ();
		meshStructure.triangles = newTriangles.ToArray ();
		
		meshStructure.uv = newUVStructures.ToArray ();
		meshStructure.Optimize ();
		meshStructure.RecalculateNormals ();

		meshStructureMode = TileMapStructureMode.GetComponent<MeshFilter>().mesh;
		meshStructureMode.Clear ();
		meshStructureMode.vertices = newVertices.ToArray ();
		meshStructureMode.triangles = newTriangles.ToArray ();
		
		meshStructureMode.uv = newUVStructures.ToArray ();
		meshStructureMode.Optimize ();
		meshStructureMode.RecalculateNormals ();

		meshExterior = TileMapExterior.GetComponent<MeshFilter>().mesh;
		meshExterior.Clear ();
		meshExterior.vertices = newVertices.ToArray ();
		meshExterior.triangles = newTriangles.ToArray ();
		
		
		meshExterior.uv = newUVStructures.ToArray ();
		meshExterior.Optimize ();
		meshExterior.RecalculateNormals ();

		// The color arrays are sized from the main mesh's vertex count, and every vertex starts as
		// spaceColor on all five layers.
		colorsTiles = new Color[mesh.vertices.Length];
		colorsEnvironment = new Color[mesh.vertices.Length];
		colorsStructures = new Color[mesh.vertices.Length];
		colorsStructuresMode = new Color[mesh.vertices.Length];
		colorsExterior = new Color[mesh.vertices.Length];

		for (int i = 0; i < colorsTiles.Length; i++) {
			colorsTiles [i] = spaceColor;
			colorsEnvironment [i] = spaceColor;
			colorsStructures [i] = spaceColor;
			colorsStructuresMode [i] = spaceColor;
			colorsExterior [i] = spaceColor;
		}

		mesh.colors = colorsTiles;
		meshEnvironment.colors =  colorsEnvironment;
		meshStructure.colors = colorsStructures;
		meshStructureMode.colors = colorsStructuresMode;
		meshExterior.colors = colorsExterior;

	}

	/// <summary>
	/// Gives every cell an empty structureParts list, which the Count checks in updateTaskPanel
	/// rely on. It also sets three random values from 0 to 3, since the int Range excludes its
	/// maximum.
	/// </summary>
	public void buildTileDataArray ()
	{
		tiles = new TileInfo[size_x,size_y];
		for (int x = 0; x < size_x; x++) {
			for (int y = 0; y < size_y; y++) {
				tiles[x,y]= new TileInfo();
				tiles[x,y].structureParts = new List<Vector3>();

				tiles[x,y].randomValue1 = Random.Range(0,4);
				tiles[x,y].randomValue2 = Random.Range(0,4);
				tiles[x,y].randomValue3 = Random.Range(0,4);
			}
		}
	}



	/// <summary>
	/// texLocX is the fraction of the texture width taken by one tile. For example, a width of 512
	/// with a tileResolution of 32 gives 1/16. offsetx is one texel, here 1/512.
	/// </summary>
	void calculateTextureVectors()
	{
		texLocX = 1f/(GetComponent<Renderer>().sharedMaterial.mainTexture.width/tileResolution);
		
		texLocY = 1f/(GetComponent<Renderer>().sharedMaterial.mainTexture.height/tileResolution);
		
		offsetx = 1f/GetComponent<Renderer>().sharedMaterial.mainTexture.width;
		
		offsety = 1f/GetComponent<Renderer>().sharedMaterial.mainTexture.height;
	}

	/// <summary>
	/// True when there is no job, or when a Remove job's tile is inside the current remove drag
	/// selection.
	/// </summary>
	bool checkToBecomeIsNull(int x, int y){
		
		if (GetComponent<Tiles>().tiles[x,y].toBecome == null || (GetComponent<Tiles>().tiles[x,y].toBecome == "Remove" && GetComponent<Tiles>().tiles[x,y].inDragSelectionRemove)){
			return true;
		} 
		
		return false;
	}
	
	/// <summary>
	/// Keeps RGB and replaces only the alpha.
	/// </summary>
	public Color adjustColorTransparency(Color color, float trans)
	{
		return new Color(color.r,color.g,color.b,trans);
	}
	
	/// <summary>
	/// Scales RGB by the factor without clamping and sets alpha to 1.
	/// </summary>
	public Color adjustColorBrightness(Color color, float brightness)
	{
		return new Color(color.r*brightness,color.g*brightness,color.b*brightness,1f);
	}
}
