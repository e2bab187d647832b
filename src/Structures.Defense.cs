/*
 * Keeps a ship's defence and resource pools on structure[0] in step with its tiles: shield, armor,
 * structure, heat, power, CPU and air leaks. Damage enters through the update*HP methods. Armor
 * damage beyond zero spills into structure HP, and structure HP reaching zero calls selfDestruct.
 * Any negative shield or armor change wakes per-tile booster or repairer coroutines. These charge
 * the tile's structureMode up to 3 and then restore HP until the pool is full. Max values are
 * rebuilt by summing the tiles in structure[0]'s lists. When power or CPU use exceeds the new
 * maximum, a single rebalance coroutine calls powerStructure on entries from the end of
 * allPoweredStructuresList until use fits again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Pathfinding;

public partial class Structures : MonoBehaviour {
	
	/// <summary>
	/// Clamps shield HP, refreshes the label, then spawns or removes the pooled shield object. A
	/// shield is spawned only when none exists and a powered shield tile exists while HP is above
	/// zero. It is removed when no such tile exists or HP is zero. Spawning forces updateSize to
	/// true, so a fresh shield is always sized and placed even when the caller asked for no resize.
	/// </summary>
	public void updateShield (string source, bool updateSize) {
		if(structure[0].shieldHP > structure[0].shieldHPMax){
			structure[0].shieldHP = structure[0].shieldHPMax;
		}
		
		shieldText.GetComponent<UnityEngine.UI.Text>().text = structure[0].shieldHP.ToString() + " / " + structure[0].shieldHPMax.ToString();

		if(updateSize){
			getShipCenter();
		}
		
		if(Shield == null && atLeastOnePoweredShield(true)){
			updateSize = true;
			PoolingSystem poolingSystemInstance = PoolingSystem.Instance;
			// The pooled object is parented to this ship and anchored at the ship centre computed
			// just above.
			Shield = poolingSystemInstance.InstantiateAPS("Shield", structure[0].shipCenter, Quaternion.Euler(0, 0, 0), gameObject);
			Shield.GetComponent<ShieldEffect>().shieldAnchor = structure[0].shipCenter;
			
			Shield.name = gameObject.name +  "Shield";
			// The layer depends only on the GameObject name: "EnemyShip" gets one layer, and every
			// other name gets the other.
			if(gameObject.name == "EnemyShip"){
				Shield.layer = 15;
				Shield.transform.GetChild(0).gameObject.layer = 15;
			} else {
				Shield.layer = 13;
				Shield.transform.GetChild(0).gameObject.layer = 13;
			}
			Manager.GetComponent<ManagerAudio>().playSoundShieldUp(structure[0].shipCenter);
		} else if (!atLeastOnePoweredShield(true) && Shield != null){
			despawnShield(true);
		}
		
		if(updateSize){
			updateShieldSize("update shield method");
		}
		
		if(Shield != null){
			colorShield(gameObject.name + " update - normal..");
		}
		
	}
	 /// <summary>
	 /// Lerps scale from source to target over overTime on the level clock. For example, with
	 /// overTime 0.5, the scale is halfway at 0.25 s. The final assignment snaps to target, because
	 /// the loop stops before t reaches 1.
	 /// </summary>
	 IEnumerator scaleShield(GameObject theShield, Vector3 source, Vector3 target, float overTime, string sourcestring) {
	
		Shield.GetComponent<MeshRenderer>().enabled = true; 

		float startTime = Time.timeSinceLevelLoad;
		while (Time.timeSinceLevelLoad < startTime + overTime){
			theShield.transform.localScale = Vector3.Lerp(source, target, (Time.timeSinceLevelLoad - startTime)/overTime);
			
			yield return null;
		}
		
		theShield.transform.localScale = target;
		// The collider is turned on only after growth finishes and only for a non-zero target, so
		// a shrinking or zero-size shield never gets collision.
		if(Shield != null && target.x != 0 && !theShield.GetComponent<MeshCollider>().enabled){
			theShield.GetComponent<MeshCollider>().enabled = true;
		}
	}
	
	/// <summary>
	/// Hides and disables the shield and parks it far away at zero scale, then hands it to the
	/// particle manager. Clearing the Shield reference lets updateShield spawn a new one later.
	/// </summary>
	public void despawnShield(bool sound) {
	
		if(Shield == null){
			return;
		}
		Shield.GetComponent<MeshCollider>().enabled = false;
		Shield.GetComponent<MeshRenderer>().enabled = false; 
		Shield.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
		
		Shield.transform.localScale = Vector3.zero;	
		Shield.transform.position = new Vector3(-1000, -1000, -1000);
		
		Manager.GetComponent<ManagerParticles>().stopParticleRemotely(Shield, 5);
		
		Shield = null;
		if(sound){
			Manager.GetComponent<ManagerAudio>().playSoundShieldDown(structure[0].shipCenter);
		}
		
		
		
	}
	
	/// <summary>
	/// Re-centres the ship, then tweens the shield to the centre and to a diameter of twice the
	/// radius from returnShieldRadiusDistance, with a fixed height of 8. A ship with no hull tiles
	/// loses its shield instead.
	/// </summary>
	public void updateShieldSize(string source){
		
		getShipCenter();
		
		if(structure[0].hullList.Count > 0){
		
			if(Shield != null){
				Manager.GetComponent<ManagerParticles>().moveShieldRemotely(Shield, Shield.transform.position, structure[0].shipCenter, 0.5f);
				float targetX1 = 2*returnShieldRadiusDistance();
				StartCoroutine(scaleShield(Shield, Shield.transform.localScale, new Vector3 (targetX1, 8, targetX1), 0.5f, "update shield size (looks like grow)"));
				// Rim power falls as the shield grows. For example, a diameter of 16 gives (2.5 /
				// 4) * 2.45 = 1.53125.
				Shield.GetComponent<Renderer>().material.SetFloat("_RimPower", (2.5f/Mathf.Sqrt(targetX1)) * 2.45f);
			}
		} else {
			if(Shield != null){
				despawnShield(true);
			}
		}
	}
	
	/// <summary>
	/// Returns the distance from shipCenter to the farthest corner of the tile bounding box, plus a
	/// margin of 2. Corners use tile centres (+0.5) and the same z - 1 world offset used elsewhere.
	/// The distance fields are overwritten on each call. For example, a farthest corner 3 units
	/// away in x and 4 in z gives 5 + 2 = 7.
	/// </summary>
	public float returnShieldRadiusDistance(){
		distance = 0;
		distanceTopLeft =  Vector3.Distance(structure[0].shipCenter, new Vector3(structure[0].maxLeft + 0.5f + gameObject.transform.position.x, shieldHeight, structure[0].maxUp + 0.5f + (gameObject.transform.position.z - 1)));
		distanceTopRight = Vector3.Distance(structure[0].shipCenter, new Vector3(structure[0].maxRight + 0.5f + gameObject.transform.position.x, shieldHeight, structure[0].maxUp + 0.5f + (gameObject.transform.position.z - 1)));
		distanceBottomLeft =  Vector3.Distance(structure[0].shipCenter, new Vector3(structure[0].maxLeft + 0.5f + gameObject.transform.position.x, shieldHeight, structure[0].maxDown + 0.5f + (gameObject.transform.position.z - 1)));
		distanceBottomRight  = Vector3.Distance(structure[0].shipCenter, new Vector3(structure[0].maxRight + 0.5f + gameObject.transform.position.x, shieldHeight, structure[0].maxDown + 0.5f + (gameObject.transform.position.z - 1)));
		
		if(distanceTopLeft > distance){
			distance = distanceTopLeft;
		}
		if(distanceTopRight > distance){
			distance = distanceTopRight;
		}
		if(distanceBottomLeft > distance){
			distance = distanceBottomLeft;
		}
		if( distanceBottomRight > distance){
			distance = distanceBottomRight;
		}

		return distance + 2;
	}
	
	public float returnShieldWidth(){
		// This is the index span, so a box from 2 to 6 gives 4, not the 5 tiles covered.
		return structure[0].maxRight - structure[0].maxLeft + 0;
	}
	
	/// <summary>
	/// Both alphas track the HP fraction. For example, 50 of 100 HP gives the rim alpha 0.5 + 0.2 =
	/// 0.7 and the inner child alpha 0.5 * 0.75 = 0.375.
	/// </summary>
	public void colorShield(string source){
		if(Shield != null){
			Shield.GetComponent<Renderer>().material.SetColor("_RimColor", new Color(structure[0].structureShieldModeColor.r, structure[0].structureShieldModeColor.g, structure[0].structureShieldModeColor.b, structure[0].shieldHP/structure[0].shieldHPMax + 0.2f));
			Shield.transform.GetChild(0).GetComponent<Renderer>().material.SetColor("_Color", new Color(structure[0].structureShieldModeColor.r, structure[0].structureShieldModeColor.g, structure[0].structureShieldModeColor.b, structure[0].shieldHP/structure[0].shieldHPMax * 0.75f));
		}
	}
	
	/////
	
	public void updateShieldHP (float value) {
		// Adds the change, clamps the result to the range 0 to max, and only then checks for
		// damage. As a result, boosters see the clamped HP when they test whether the shield is
		// below max.
		structure[0].shieldHP += value;
		
		if(structure[0].shieldHP <= 0){	
			structure[0].shieldHP = 0;
		}
		if(structure[0].shieldHP > structure[0].shieldHPMax){	
			structure[0].shieldHP = structure[0].shieldHPMax;
		}
		if(value < 0){
			activateShieldBoosters();
		}
		// Passes false for resize, so damage or a boost only recolours the shield and updates its
		// label, unless this call spawns or removes the shield.
		updateShield ("Damage shield", false);
		updateShieldSlider = true;
		
	}
	
	public void updateShieldMaxHP (){
	
		// The maximum is the number of powered shield tiles times the per-cell HP. For example, 3
		// powered cells at 20 HP give 60. Current HP is cut down to fit.
		structure[0].shieldHPMax = numberOfPoweredActiveShieldCells() * shieldHPperCell;
	
		if(structure[0].shieldHP > structure[0].shieldHPMax){	
			structure[0].shieldHP = structure[0].shieldHPMax;
		}
		updateShieldSlider = true;
	}
	
	public void updateArmorHP (float value) {
		// When damage exceeds the armor, the negative remainder goes to structure HP. For example,
		// 10 armor hit for 25 becomes -15, updateStructureHP(-15) is called, and the armor is
		// reset to 0.
		if(structure[0].armorHP + value < 0){
			structure[0].armorHP += value;
			updateStructureHP(structure[0].armorHP);
			structure[0].armorHP = 0;
		} else {
			structure[0].armorHP += value;
		}
		
		if(structure[0].armorHP > structure[0].armorHPMax){	
			structure[0].armorHP = structure[0].armorHPMax;
		}
		// Only negative changes start repairers. Repair ticks call this method with positive
		// values, so they do not re-trigger it.
		if(value < 0){
			activateArmorRepairers();
		}
		updateArmorText();
		updateArmorSlider = true;
	}
	
	/// <summary>
	/// Heat has a floor of 0 but no upper clamp. Going over max on the "TileMap" ship sends at most
	/// one crew notification per 30 seconds, gated by heatNotificationSent.
	/// </summary>
	public void updateHeatHP (float value) {
		structure[0].heatPoints += value;
		
		if(structure[0].heatPoints <= 0){
			structure[0].heatPoints = 0;
		}
		
		if(structure[0].heatPoints > structure[0].heatPointsMax && gameObject.name == "TileMap" && heatNotificationSent == false){
			Manager.GetComponent<ManagerParticles>().createCrewNotification("Heat");
			heatNotificationSent = true;
			StartCoroutine(resetHeatNotification());
		}
		updateHeatText();
		updateHeatSlider = true;
	}
	
	IEnumerator resetHeatNotification(){
		yield return new WaitForSeconds (30);
		heatNotificationSent = false;
	}
	
	public void updateShipName () {
		shipNameText.GetComponent<UnityEngine.UI.Text>().text = structure[0].shipName.ToUpper();
	}
	
	public void updateArmorMaxHP () {
		
		// Unlike shields, every listed armor plate counts toward the maximum whether or not it is
		// powered.
		structure[0].armorHPMax = baseArmorHP + structure[0].LarmorList.Count * armorPointsLarge + structure[0].MarmorList.Count * armorPointsMedium + structure[0].SarmorList.Count * armorPointsSmall;
		
		if(structure[0].armorHP > structure[0].armorHPMax){	
			structure[0].armorHP = structure[0].armorHPMax;
		}
		updateArmorText();
		updateArmorSlider = true;
	}
	
	public void updateArmorText(){
		armorText.GetComponent<UnityEngine.UI.Text>().text = ((int)structure[0].armorHP).ToString() + " / " + ((int)structure[0].armorHPMax).ToString();
	}
	
	public void updateStructureHP (float value) {
		structure[0].structureHP += value;
		
		// Reaching zero calls selfDestruct only while selfDestructCheck is false.
		if(structure[0].structureHP <= 0){
			structure[0].structureHP = 0;
			if(!selfDestructCheck){
				selfDestruct(true, "structure HP", true);
			}
		}
		if(structure[0].structureHP > structure[0].structureHPMax){	
			structure[0].structureHP = structure[0].structureHPMax;
		}
		updateStructureText();
		updateStructureSlider = true;
	}
	
	public void updateStructureMaxHP () {
		float newStructure = baseStructureHP;
		
		// Each brace adds structureHPperBrace only when checkToBecomeIsNull is true for its tile.
		foreach(Vector2 i in structure[0].hullBraceList){
			
			if(checkToBecomeIsNull((int)i.x, (int)i.y)){
				newStructure += structureHPperBrace;
			}
		}
		structure[0].structureHPMax = newStructure;
		
		if(structure[0].structureHP > structure[0].structureHPMax){	
			structure[0].structureHP = structure[0].structureHPMax;
		}
		updateStructureText();
		updateStructureSlider = true;
	}
	
	public float returnBaseStructureHP(){
		return baseStructureHP;
	}
	
	/// <summary>
	/// Only powered vents add capacity. Current heat is not clamped here, so it can stay above a
	/// reduced max.
	/// </summary>
	public void updateHeatMaxHP () {
		
		int newHeatPoints = 0;
		foreach(Vector2 i in structure[0].SheatVentList){
			if(GetComponent<Tiles> ().tiles [(int)i.x, (int)i.y].isPowered){
				newHeatPoints += heatCapacitySmall;
			}
		}
		foreach(Vector2 i in structure[0].MheatVentList){
			if(GetComponent<Tiles> ().tiles [(int)i.x, (int)i.y].isPowered){
				newHeatPoints += heatCapacityMedium;
			}
		}
		
		structure[0].heatPointsMax = newHeatPoints;
		
		updateHeatText();
		updateHeatSlider = true;
	}
	
	public void updateStructureText(){
		structureText.GetComponent<UnityEngine.UI.Text>().text = ((int)structure[0].structureHP).ToString() + " / " + ((int)structure[0].structureHPMax).ToString();
	}
	public void updatePowerText(){
		// Abs makes an overspend read the same as a surplus. For example, a max of 10 with 13 in
		// use shows 3.
		powerRemainingText.GetComponent<UnityEngine.UI.Text>().text = Mathf.Abs(structure[0].powerPointsMax - structure[0].powerPoints).ToString();
		
		powerText.GetComponent<UnityEngine.UI.Text>().text = ((int)structure[0].powerPoints).ToString() + " / " + ((int)structure[0].powerPointsMax).ToString();
	}
	public void updateCPUText(){
		cpuRemainingText.GetComponent<UnityEngine.UI.Text>().text = Mathf.Abs(structure[0].cpuPointsMax - structure[0].cpuPoints).ToString();
		cpuText.GetComponent<UnityEngine.UI.Text>().text = ((int)structure[0].cpuPoints).ToString() + " / " + ((int)structure[0].cpuPointsMax).ToString();
	}
	public void updateCargoText(){
		// There is no Abs here, so overfilled cargo shows a negative remainder.
		cargoRemainingText.GetComponent<UnityEngine.UI.Text>().text = (structure[0].cargoMax - structure[0].cargoCurrent).ToString();
		cargoText.GetComponent<UnityEngine.UI.Text>().text = structure[0].cargoCurrent.ToString() + " / " + structure[0].cargoMax.ToString();
	}
	
	public void updateHeatText(){
		heatText.GetComponent<UnityEngine.UI.Text>().text = ((int)structure[0].heatPoints).ToString() + " / " + ((int)structure[0].heatPointsMax).ToString();
		heatBoostText.GetComponent<UnityEngine.UI.Text>().text = amountOfHeatToVent.ToString();
	}
	
	/// <summary>
	/// Each call adds to the shown boost and schedules its own removal 3 s later, so calls overlap.
	/// For example, +5 then +3 shows 8, then 3, then 0.
	/// </summary>
	public void updateStructureBoostText(int amount){
		currentStructureBoost += amount;
		structureBoostText.GetComponent<UnityEngine.UI.Text>().text = currentStructureBoost.ToString();
		StartCoroutine(resetStructureText(amount));
	}
	
	IEnumerator resetStructureText(int amount){
		yield return new WaitForSeconds(3);
		currentStructureBoost -= amount;
		structureBoostText.GetComponent<UnityEngine.UI.Text>().text = currentStructureBoost.ToString();
	}
	
	/////
	
	private int numberOfPoweredActiveShieldCells(){
		// Counts shield tiles that are only powered. Unlike atLeastOnePoweredShield, it does not
		// check toBecome.
		int numberOfCells = 0;
		foreach(Vector2 i in structure[0].shieldList){
			if(isGoodStructure((int)i.x, (int)i.y)){
				numberOfCells += 1;
			}
		}
		return numberOfCells;
		
	}
	
	private void activateShieldBoosters() {
		foreach(Vector2 i in structure[0].shieldBoostList){
			int x = (int)i.x;
			int y = (int)i.y;
			// A booster loop starts only if none is running on that tile, the tile passes
			// checkToBecomeIsNull, the tile is powered, and the shield is below max.
			if(!GetComponent<Tiles>().tiles[x, y].shieldBoostCoroutineRunning && checkToBecomeIsNull(x, y) && GetComponent<Tiles>().tiles[x, y].isPowered && structure[0].shieldHP < structure[0].shieldHPMax){
				activateShieldBoostLoop(x, y);
			}
					
		}
	}
	
	/// <summary>
	/// Returns true on the first powered shield tile whose toBecome is null. With withHP set, it
	/// also needs shield HP above zero.
	/// </summary>
	private bool atLeastOnePoweredShield(bool withHP){
		
		foreach (Vector2 i in structure[0].shieldList){
			if(GetComponent<Tiles>().tiles[(int)i.x, (int)i.y].isPowered && GetComponent<Tiles>().tiles[(int)i.x, (int)i.y].toBecome == null){
				if((withHP && GetComponent<Structures>().structure[0].shieldHP > 0) || !withHP){
					return true;
				}
			}
		}
		return false;
	}

	public void activateShieldBoostLoop(int x, int y){
		if(!GetComponent<Tiles>().tiles[x, y].shieldBoostCoroutineRunning){
			// The flag is set before starting the coroutine so repeated damage cannot start a
			// second loop on the same tile. The coroutine clears the flag whenever it exits.
			GetComponent<Tiles>().tiles[x, y].shieldBoostCoroutineRunning = true;
			StartCoroutine(activateShieldBoostCoroutine(x, y, shieldBoostRepeat, shieldBoostRepeat));
		}
	}

	/// <summary>
	/// After an initial delay, each tick raises the tile's structureMode as a charge counter. At 3,
	/// the tick fires one boost and resets the counter to 0. Starting from mode 0 with repeat 1 s,
	/// the mode goes 1, 2, 3 at 1 s, 2 s and 3 s, and the boost fires at 4 s.
	/// </summary>
	IEnumerator activateShieldBoostCoroutine(int x, int y, float repeat, float delay){
		yield return new WaitForSeconds(delay);	
		while(true){
			if(checkToBecomeIsNull(x, y) && GetComponent<Tiles>().tiles[x, y].isPowered && GetComponent<Tiles>().tiles[x, y].structureType == "SShieldBoost"){
				
				if(GetComponent<Tiles>().tiles[x, y].structureMode < 3) {
					GetComponent<Tiles>().tiles[x, y].structureMode += 1;
				} else {
					// A fully charged booster that finds the shield full stops its loop instead of
					// waiting. Later damage restarts it through activateShieldBoosters.
					if(structure[0].shieldHP < structure[0].shieldHPMax){
						GetComponent<Tiles>().tiles[x, y].structureMode = 0;
						updateShieldHP(returnShieldBoosterValue (x, y) + crewSkillPerShieldBooster);
						Manager.GetComponent<ManagerAudio>().playSoundShieldBoost(new Vector3 (x + 0.5f + transform.position.x, 0, y + 0.5f + (transform.position.z - 1)));
						playBoosterParticle(x, y, "Shield");
					} else {
						GetComponent<Tiles>().tiles[x, y].shieldBoostCoroutineRunning = false;
						yield break;
					}
				}
				// Redraws the tile each tick so the mode counter is visible as it charges.
				if(GetComponent<Tiles>().tiles[x, y].toBecome == null){
					GetComponent<Tiles>().updateSingleTileModeOnly(x, y, "Shield");
					GetComponent<Tiles>().updateTileMesh("Structures");
				}
			} else {
				GetComponent<Tiles>().tiles[x, y].shieldBoostCoroutineRunning = false;
				yield break;
				
			}
			yield return new WaitForSeconds(repeat);
		}
	}
	
	private bool isGoodStructure (int x, int y){
		if(GetComponent<Tiles>().tiles[x, y].isPowered){
			return true;
		} else {
			return false;
		}
	}
	
	private void activateArmorRepairers() {
		foreach(Vector2 i in structure[0].armorRepairerList){
			int x = (int)i.x;
			int y = (int)i.y;
			// Same start conditions as the shield boosters, but it tests toBecome directly instead
			// of calling checkToBecomeIsNull.
			if(!GetComponent<Tiles>().tiles[x, y].armorRepairerCoroutineRunning && GetComponent<Tiles>().tiles[x, y].toBecome == null  && GetComponent<Tiles>().tiles[x, y].isPowered && structure[0].armorHP < structure[0].armorHPMax){
				activateArmorRepairerLoop(x, y);
					
			}	
		}
	}
	
	public void activateArmorRepairerLoop(int x, int y) {
		if(!GetComponent<Tiles>().tiles[x, y].armorRepairerCoroutineRunning){
			GetComponent<Tiles>().tiles[x, y].armorRepairerCoroutineRunning = true;
			float delay = armorBoostRepeat;
			StartCoroutine(activateArmorRepairerCoroutine(x, y, armorBoostRepeat, delay));
		}
	}
	
	/// <summary>
	/// Mirrors the shield booster loop: it charges structureMode to 3, repairs once, and resets. It
	/// exits when the tile is lost, unpowered, or changed type, or when the armor is full at charge
	/// time.
	/// </summary>
	IEnumerator activateArmorRepairerCoroutine(int x, int y, float repeat, float delay){
		yield return new WaitForSeconds(delay);
		while(true){
			if(checkToBecomeIsNull(x, y) && GetComponent<Tiles>().tiles[x, y].isPowered  && GetComponent<Tiles>().tiles[x, y].structureType == "SArmorRepairer"){
				
				if(GetComponent<Tiles>().tiles[x, y].structureMode < 3) {
					GetComponent<Tiles>().tiles[x, y].structureMode += 1;
				} else {
					if(structure[0].armorHP < structure[0].armorHPMax){
						GetComponent<Tiles>().tiles[x, y].structureMode = 0;
						updateArmorHP(returnArmorBoosterValue (x, y) + crewSkillPerArmorBooster);
						Manager.GetComponent<ManagerAudio>().playSoundArmorBoost(new Vector3 (x + 0.5f + transform.position.x, 0, y + 0.5f + (transform.position.z - 1)));
						playBoosterParticle (x, y, "Armor");
					} else {
						GetComponent<Tiles>().tiles[x, y].armorRepairerCoroutineRunning = false;
						yield break;
					}
						
						
					
				}
				if(GetComponent<Tiles>().tiles[x, y].toBecome == null){
					GetComponent<Tiles>().updateSingleTileModeOnly(x, y, "Armor");
					GetComponent<Tiles>().updateTileMesh("Structures");
				}
			} else {
				GetComponent<Tiles>().tiles[x, y].armorRepairerCoroutineRunning = false;
				yield break;
			}
			yield return new WaitForSeconds(repeat);
		}
	}
	
	private void playBoosterParticle (int x, int y, string type){
		PoolingSystem poolingSystemInstance = PoolingSystem.Instance;
		if(type == "Shield") {
			// The effect is placed at the tile centre, raised to height 7, rotated 90 degrees on z
			// and parented to MiscParticles.
			boostParticle = poolingSystemInstance.InstantiateAPS("BoostEffectShield", new Vector3 (x + transform.position.x + 0.5f, 7, y + 0.6f + (transform.position.z - 1)), Quaternion.Euler(0, 0, 90), MiscParticles); //trail effect
			// The colour is the tile's mode colour dimmed to 70 % with alpha 0.7.
			boostParticle.GetComponent<ParticleSystem>().startColor = adjustColorTransparency (adjustColorBrightness(GetComponent<Tiles>().getModeColor("SShieldBoost"), 0.7f), 0.7f);
		}
		if(type == "Armor") {
			boostParticle = poolingSystemInstance.InstantiateAPS("BoostEffectArmor", new Vector3 (x + transform.position.x + 0.5f, 7, y + 0.5f + (transform.position.z - 1)), Quaternion.Euler(0, 0, 90), MiscParticles); //trail effect
			boostParticle.GetComponent<ParticleSystem>().startColor = adjustColorTransparency (adjustColorBrightness(GetComponent<Tiles>().getModeColor("SArmorRepairer"), 0.7f), 0.7f);
		}
		if(gameObject.name == "EnemyShip"){
			boostParticle.layer = 15;
		} else {
			boostParticle.layer = 13;
		}
		// The effect is handed to the particle manager right after spawning.
		Manager.GetComponent<ManagerParticles>().stopParticleRemotely(boostParticle, 50);
	}
	
	public Color adjustColorTransparency(Color color, float trans){
		return new Color (color.r, color.g, color.b, trans);
	}
	
	public Color adjustColorBrightness(Color color, float brightness){
		// Scales RGB and forces alpha to 1. For example, (1, 0.5, 0) becomes (0.7, 0.35, 0, 1),
		// and adjustColorTransparency then replaces the alpha.
		return new Color (color.r * brightness, color.g * brightness, color.b * brightness, 1);
	}
	private void updatePowerPointsMax (string source) {
		// The power maximum is the default plus each powered reactor and solar tile's rating. Text
		// and slider refresh only on the "TileMap" ship.
		int newPowerPoints = powerDefault;
		foreach(Vector2 i in structure[0].LreactorList){
			
			if(isGoodStructure((int)i.x, (int)i.y)){
				newPowerPoints += powerPointsLarge;
			}
		}
		foreach(Vector2 i in structure[0].MreactorList){
			
			if(isGoodStructure((int)i.x, (int)i.y)){
				newPowerPoints += powerPointsMedium;
			}
		}
		foreach(Vector2 i in structure[0].SreactorList){
			if(isGoodStructure((int)i.x, (int)i.y)){
				newPowerPoints += powerPointsSmall;
			}
		}
		foreach(Vector2 i in structure[0].SsolarList){
			if(isGoodStructure((int)i.x, (int)i.y)){
				newPowerPoints += powerPointsSmallSolar;
			}
		}
		foreach(Vector2 i in structure[0].MsolarList){
			if(isGoodStructure((int)i.x, (int)i.y)){
				newPowerPoints += powerPointsMediumSolar;
			}
		}
		structure[0].powerPointsMax = newPowerPoints;
		// When current use is over the new maximum, rebalancing starts.
		if(structure[0].powerPoints > structure[0].powerPointsMax){
			rebalancePower();
		}
		if(gameObject.name == "TileMap"){
			updatePowerText();
			updatePowerSlider = true;
		}
	}
	
	///////CPU POINTS
	
	private void updateCPUPointsMax () {
		int newCPUPoints = cpuDefault;
		foreach(Vector2 i in structure[0].cpuList){
			if(isGoodStructure((int)i.x, (int)i.y)){
				newCPUPoints += cpuPointPerCPU;
			}
		}
		foreach(Vector2 i in structure[0].cpuPanelList){
			if(isGoodStructure((int)i.x, (int)i.y)){
				newCPUPoints += cpuPointPerCPUPanel;
			}
		}
		structure[0].cpuPointsMax = newCPUPoints;
		if(structure[0].cpuPoints > structure[0].cpuPointsMax){
			rebalanceCPU();
		}
		if(gameObject.name == "TileMap"){
			updateCPUText();
			updateCPUSlider = true;
		}
	}
	
	private void rebalancePower () {
			
			print ("rebalancePower " + gameObject.name);
			print ("allPoweredStructuresList count " + structure[0].allPoweredStructuresList.Count);
		
			print ("rebalacePowerCheck " +  rebalacePowerCheck);
	 	// rebalacePowerCheck keeps a second rebalance from running while one is already in
	 	// progress.
	 	if(!rebalacePowerCheck && structure[0].powerPoints > structure[0].powerPointsMax){

			rebalacePowerCheck = true;
			StartCoroutine(rebalancePowerCoroutine());
			
			
		}
	
	}
	 /// <summary>
	 /// Walks allPoweredStructuresList from the last entry backwards. It calls powerStructure with
	 /// false on powered non-reactor tiles and pauses in real time after each in-range entry. It
	 /// re-checks the totals on every step and stops as soon as use fits.
	 /// </summary>
	 IEnumerator rebalancePowerCoroutine() {
		int x = 0;
		int y = 0;
		for (int i = structure[0].allPoweredStructuresList.Count - 1; i >= 0; i--){
			// powerStructure can shrink the list during a pause, so stale indices are skipped.
			if(i >= structure[0].allPoweredStructuresList.Count){
				continue;
			}
			if(structure[0].powerPoints <= structure[0].powerPointsMax){
				print("Breaking: power should be ok: " + structure[0].powerPoints + "/" + structure[0].powerPointsMax);
				rebalacePowerCheck = false;
				yield break;
				
			}
			x = (int)structure[0].allPoweredStructuresList[i].x;
			y = (int)structure[0].allPoweredStructuresList[i].y;
			// Coordinates outside the fixed bounds are logged and skipped without a pause.
			if(x < 0 || x > 117 || y < 0 || y > 140){
				print("ERROR " + structure[0].allPoweredStructuresList[i]);
					
			} else {
			
				if(GetComponent<Tiles>().tiles[x, y].structureType != null && GetComponent<Tiles>().tiles[x, y].isPowered && GetComponent<Tiles>().tiles[x, y].structureType != "SReactor" && GetComponent<Tiles>().tiles[x, y].structureType != "MReactor" && GetComponent<Tiles>().tiles[x, y].structureType != "LReactor"){
					powerStructure(x, y, GetComponent<Tiles>().tiles[x, y].structureType, false, "power rebalance");
						
				}
					
				yield return StartCoroutine(WaitForRealSeconds(rebalanceRepeat));
			}
		}
		rebalacePowerCheck = false;
	}
	
	private void rebalanceCPU () {
		if(!rebalaceCPUCheck && structure[0].cpuPoints > structure[0].cpuPointsMax){
			rebalaceCPUCheck = true;
			StartCoroutine(rebalanceCPUCoroutine());
		}
	}
	
	 /// <summary>
	 /// Same walk as the power rebalance, but it targets only structures whose CPU requirement in
	 /// ManagerResources is above 0, and never the CPU providers. It has no bounds check and pauses
	 /// after every index, including skipped ones.
	 /// </summary>
	 IEnumerator rebalanceCPUCoroutine() {
		
		int x = 0;
		int y = 0;
		for (int i = structure[0].allPoweredStructuresList.Count - 1; i >= 0; i--){
			if(i >= structure[0].allPoweredStructuresList.Count){
				continue;
			}
			if(structure[0].cpuPoints <= structure[0].cpuPointsMax){
				
				rebalaceCPUCheck = false;
				yield break;
			}
			x = (int)structure[0].allPoweredStructuresList[i].x;
			y = (int)structure[0].allPoweredStructuresList[i].y;
			if(GetComponent<Tiles>().tiles[x, y].structureType != null && GetComponent<Tiles>().tiles[x, y].isPowered && Manager.GetComponent<ManagerResources>().getResourcesRequirement(GetComponent<Tiles>().tiles[x, y].structureType, "CPU") > 0 && GetComponent<Tiles>().tiles[x, y].structureType != "CPU" && GetComponent<Tiles>().tiles[x, y].structureType != "CPUPanel"){
				powerStructure(x, y, GetComponent<Tiles>().tiles[x, y].structureType, false, "cpu rebalance");
			}
			yield return StartCoroutine(WaitForRealSeconds(rebalanceRepeat));
		}
		rebalaceCPUCheck = false;
	}
	
	/// <summary>
	/// Polls every frame against realtimeSinceStartup, which is unaffected by Time.timeScale, so
	/// rebalancing still advances while game time is scaled or paused.
	/// </summary>
	IEnumerator WaitForRealSeconds(float time){
		float start = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < start + time){
			yield return null;
		}
	}
	
	public void addLeakSource(int x, int y, string source){
		// The isLeakSource flag keeps a tile from being added to leaks twice. Nothing is recorded
		// while checkForLeaks is false.
		if(checkForLeaks && !GetComponent<Tiles>().tiles[x, y].isLeakSource){
			GetComponent<Tiles>().tiles[x, y].isLeakSource = true;
			structure[0].leaks.Add(new Vector2(x, y));
		}
	}
	
	public void stopLeakSource(int x, int y){
		GetComponent<Tiles>().tiles[x, y].isLeakSource = false;
		// Walks backwards so RemoveAt does not skip entries, and removes every copy of this
		// coordinate.
		for (int i = structure[0].leaks.Count - 1; i >= 0; i--) {
			if(structure[0].leaks[i].x == x){
				if(structure[0].leaks[i].y == y){
					structure[0].leaks.RemoveAt(i);
				}
			}
		}
	}
	
	private void addVentingOxygenNode(int x, int y){
		// Finds the pathfinding node nearest the tile centre at height 10, then collects every
		// node reachable from it with PathUtilities.GetReachableNodes. No duplicate check is made
		// against positions already in allLeakNodes.
		NNInfo nearestNode = AstarPath.active.GetNearest (new Vector3(x + 0.5f + transform.position.x, 10, y + 0.5f + (transform.position.z - 1)), NNConstraint.Default);
		if(nearestNode.node != null){
			var nodes = PathUtilities.GetReachableNodes(nearestNode.node, -1);
			foreach(GraphNode n in nodes){
				allLeakNodes.Add((Vector3)n.position);
			}
		}
	}
	
	private void incrementLeaks(){
		if(allLeakNodes.Count > 0){
			// Leaks spread only on the "TileMap" ship, or on "EnemyShip" while ManagerEncounters
			// reports an active enemy.
			if(gameObject.name == "TileMap" || (gameObject.name == "EnemyShip" && Manager.GetComponent<ManagerEncounters>().enemyShipActive)){

				StartCoroutine(incrementLeaksCR());
			}
		}
	}
	
	IEnumerator incrementLeaksCR(){
		
		// Takes a snapshot so later changes to allLeakNodes do not affect this pass.
		List<Vector3> leakReference = new List<Vector3>();
		for(int i = 0; i <= allLeakNodes.Count - 1; i += 1){
			leakReference.Add(allLeakNodes[i]);
		}
		int count = leakReference.Count;
        int last = count - 1;
        // Fisher–Yates shuffle. The integer Random.Range excludes its max, so r falls in the range
        // i to count - 1.
        for (int i = 0; i < last; ++i) {
            int r = UnityEngine.Random.Range(i, count);
            Vector3 tmp = leakReference[i];
            leakReference[i] = leakReference[r];
            leakReference[r] = tmp;
        }
		
		for (int i = leakReference.Count - 1; i >= 0; i -= 1) {
			// Converts world positions back to tile indices, reversing the +transform.position and
			// z - 1 offset. The int cast truncates, so a node at a tile's +0.5 centre maps to that
			// tile.
			int x = (int)(leakReference[i].x - transform.position.x);
			int y = (int)(leakReference[i].z - (transform.position.z - 1));
			// Leak level is capped at 8, and a tile already at 8 is left unchanged.
			if(GetComponent<Tiles>().tiles[x, y].leakValue < 8){
				GetComponent<Tiles>().tiles[x, y].leakValue += 1;
				GetComponent<Tiles>().updateLeakVisual(x, y);
				GetComponent<Tiles>().updateTileMesh("Environment");
		
			}
			// Spaces the steps so a pass lasts about 2 seconds in total. For example, 40 nodes
			// wait 0.05 s each. An empty list never enters the loop, so the division is never by
			// zero.
			yield return new WaitForSeconds(2f/leakReference.Count);
		}
		
		yield return null;
	}
	
}
