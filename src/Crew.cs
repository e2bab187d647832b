using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Crew : MonoBehaviour
{
	private GameObject Manager;

	private int foodRequirement = 1;
	private int waterRequirement = 1;

	//spawning AIs:
	private float pathFindingHeight;

    public CrewInfo[] crewSaveData;
	public List<GameObject> crewList ;
	public GameObject aiParent;
	private Vector2 aiSpawnLocation;

	//FoodWater Supply
	public bool foodNotificationSent;
	public bool waterNotificationSent;

	private bool aliveCrew;
	
    void Start()
    {
        Manager = GameObject.Find("Manager");

        crewList = new List<GameObject>();
		
		pathFindingHeight = 0;
		// The enemy ship's crew are spawned at height 15 instead of 0, which keeps their
		// pathfinding apart from the player's ship.
		if (gameObject.name == "EnemyShip") {
			pathFindingHeight = 15;
		}
    }
	
	public void resetFoodNotification() {
		StartCoroutine(resetFoodNotificationCR());
	}
	
	public void resetWaterNotification() {
		StartCoroutine(resetWaterNotificationCR());
	}
	
	IEnumerator resetFoodNotificationCR() {
		// Int Random.Range gives a whole number of seconds from 30 to 39, so a notice can be sent
		// again only after that delay.
		yield return new WaitForSeconds(Random.Range(30, 40));
		foodNotificationSent = false;
	}
	
	IEnumerator resetWaterNotificationCR() {
		yield return new WaitForSeconds(Random.Range(30, 40));
		waterNotificationSent = false;
	}
	
	//method for spawning a new ai at a given pos of a given type
	public void spawnAI(bool randomLocation, Vector2 location, string aiType) {
		PoolingSystem PS = PoolingSystem.Instance;
		//spawn ai
		
		if (GetComponent<Structures>().structure[0].floorList.Count > 0) {
			//if just creating normal crew:
			if (randomLocation) {
				//create list of empty valid floors:
				List<Vector3> emptyFloors = new List<Vector3>();
				foreach(Vector2 floorVector in GetComponent<Structures>().structure[0].floorList) {
					// Floors are tried in three passes of looser rules: walkable with no leak,
					// then walkable with leak below 8, then any walkable floor. A later pass runs
					// only when the earlier one found nothing.
					if (GetComponent<Tiles>().tiles[(int)floorVector.x,(int)floorVector.y].isWalkable == true && GetComponent<Tiles>().tiles[(int)floorVector.x,(int)floorVector.y].leakValue == 0) {
						emptyFloors.Add(floorVector);
					}
				}
				
				//if there was no empty non leaking floors, search for an valid but leaking floor:
				if (emptyFloors.Count == 0) {
					foreach(Vector2 floorVector in GetComponent<Structures>().structure[0].floorList) {
						if (GetComponent<Tiles>().tiles[(int)floorVector.x,(int)floorVector.y].isWalkable == true && GetComponent<Tiles>().tiles[(int)floorVector.x,(int)floorVector.y].leakValue < 8) {
							emptyFloors.Add(floorVector);
						}
					}
				}
				
				//if there was no empty, non leaking, or just leaking floors, find any remaining valid floor to spawn on:
				if (emptyFloors.Count == 0) {
					foreach(Vector2 floorVector in GetComponent<Structures>().structure[0].floorList) {
						if (GetComponent<Tiles>().tiles[(int)floorVector.x,(int)floorVector.y].isWalkable == true) {
							emptyFloors.Add(floorVector);
						}
					}
				}
				
				//pick a random floor to spawn on:
				if (emptyFloors.Count > 0) {
					// Random.Range with int arguments excludes the upper bound, so the index
					// always falls in the list.
					aiSpawnLocation = emptyFloors[UnityEngine.Random.Range(0, emptyFloors.Count)];
				} else {
					Debug.Log("No where to spawn AI: break");
					return;
				}
			} else {
				aiSpawnLocation = location;
			}
			

			// Tile indices become world space by adding the ship's position; the 0.3 to 0.7 jitter
			// keeps the crew member inside its tile while stopping crew on one tile from stacking
			// exactly. Z is also shifted down by one from the ship's z.
			GameObject temp = PS.InstantiateAPS("CrewPrefab", new Vector3(((float)aiSpawnLocation.x + Random.Range(0.3f, 0.7f)) + gameObject.transform.position.x ,pathFindingHeight, ((float)aiSpawnLocation.y + Random.Range(0.3f, 0.7f) + (gameObject.transform.position.z - 1))), Quaternion.identity, aiParent);
			GetComponent<Structures>().structure[0].crewUniqueValueTotal += 1;
			// The ID is the first character of the ship's name followed by a counter raised before
			// use, so the first crew member on a ship named "TileMap" is "T1". The counter is
			// never lowered, so IDs are not reused after removals.
			temp.GetComponent<AI>().uniqueID = gameObject.name[0] + GetComponent<Structures>().structure[0].crewUniqueValueTotal.ToString();
			temp.GetComponent<AI>().setupCharacter(gameObject);
			
			// An unrecognised type is only logged; it is still passed on to changeType.
			if (aiType != "Untrained" && aiType != "Engineer" && aiType != "Science" && aiType != "Captain" && aiType != "Military" && aiType != "Systems") {
			    Debug.Log("ERROR: ATTEMPING TO CREATE UNRECOGNISED AITYPE");
			}
			// The type change waits 0.1 seconds of real time rather than game time, so it still
			// happens while the game is paused or slowed.
			StartCoroutine(changeTypeCoroutine(0.1f, temp, aiType));
			crewList.Add(temp);
		
			temp.GetComponent<AI>().aiTask = "Idle";
			Manager.GetComponent<MouseUI>().updateJobsPanel();
		} else {
			Debug.Log("no ship to spawn AI for");
		}

	}
	
	//method for spawning a new ai at a given pos of a given type
	public void spawnAISpace(Vector2 location) {
		PoolingSystem PS = PoolingSystem.Instance;

		
		//spawn ai

		GameObject temp = PS.InstantiateAPS("CrewPrefab", new Vector3(((float)location.x + Random.Range(0.3f, 0.7f)), 10, (float)location.y), Quaternion.identity, aiParent);
		GetComponent<Structures>().structure[0].crewUniqueValueTotal += 1;
		temp.GetComponent<AI>().uniqueID = gameObject.name[0] + GetComponent<Structures>().structure[0].crewUniqueValueTotal.ToString();
		temp.GetComponent<AI>().setupCharacter(gameObject);
		temp.GetComponent<AI>().inSpace = true;
		//start changing ai so that they dont try and grab a mission on the same frame 
		StartCoroutine(changeTypeCoroutine(0.1f, temp, "Untrained"));
		crewList.Add(temp);

		temp.GetComponent<AI>().aiTask = "Idle";
		temp.GetComponent<AI>().createNotificationIcon(Manager.GetComponent<ManagerOptions>().languageList[101],0,5);
		Manager.GetComponent<MouseUI>().updateJobsPanel();

	}
	
	IEnumerator changeTypeCoroutine(float delay, GameObject ai, string aiType) {
			yield return StartCoroutine(WaitForRealSeconds(delay));
	    	ai.GetComponent<AI>().changeType(aiType);
			ai.GetComponent<AI>().updateCharacterTexture();
			ai.GetComponent<AI>().walkIdle();
	}
	
	IEnumerator WaitForRealSeconds(float time) {
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time) {
			yield return null;
		}
	}
	
	//function for removing crewmember from list
	public void removeAI (GameObject crew) {
		//loop backwards because we are removing items - list order is not important
		for (int i = crewList.Count - 1; i >= 0; i--) {
			// Every matching entry is removed, not just the first.
			if (crewList[i] == crew) {
				crewList.RemoveAt(i);
			}
		}
		Manager.GetComponent<MouseUI>().updateJobsPanel();
	}
	
	public void updateCrewColors () {
		foreach (GameObject crewMember in crewList) {
			crewMember.GetComponent<AI>().updateCharacterTexture();
			crewMember.GetComponent<AI>().updateSelectionIconColors();
		}
	}
	
	public int returnWaterRequirement() {
		return waterRequirement;
	}
	
	public int returnFoodRequirement() {
		return foodRequirement;
	}

	//generate random color
	public Color returnRandomHairColor () {
		float temp;
		temp = Random.Range(0.1f,3.5f);
		int randomID = Random.Range(1, 101);
		// randomID is 1 to 100. Values 1 to 84 give scaled brown shades; with temp up to 3.5 a
		// channel may exceed 1. Values 85 to 94 give red to orange, and 95 to 100 give a random
		// grey-range colour.
		if (randomID < 85){
			return new Color(Random.Range(0.6f, 0.7f) * temp, Random.Range(0.4f, 0.55f) * temp, Random.Range(0.2f, 0.3f) * temp);
		}
		if (randomID >= 85 && randomID < 95) {
			return new Color(Random.Range(0.9f, 1f), Random.Range(0.1f, 0.5f), 0);
		}
		return new Color(Random.Range(0.3f, 0.9f), Random.Range(0.3f, 0.9f), Random.Range(0.3f, 0.9f));
	}
	
	public Color returnRandomHeadColor () {
		float temp;
		
		//Brown female coloring
		int randomHeadID = Random.Range(1, 101);
		// Bands over 1 to 100 are 19%, 65% and 13%, leaving 3% for robot colouring. Scaled
		// channels can go above 1.
		if (randomHeadID < 20){
			temp = Random.Range(0.9f, 1.5f);
			return new Color(0.3f * temp, 0.22f * temp, 0.1f * temp);
		}
		
		//human coloring - more variation
		if (randomHeadID >= 20 && randomHeadID < 85) {
			temp = Random.Range(1f, 2f);
			return new Color(0.8f * temp, 0.65f * temp, 0.5f * temp);
		}
		
		//blonde/pale
		if (randomHeadID >= 85 && randomHeadID < 98) {
			temp = Random.Range(1f, 2f);
			return new Color(0.9f * temp, 0.8f * temp, 0.4f * temp);
		}
		
		//robot head coloring
		return new Color(Random.Range(0.6f,0.85f), Random.Range(0.6f,0.85f), Random.Range(0.6f,0.85f));
	}
	
	public GameObject returnCrewMemberByUniqueID (string ID) {
		foreach (GameObject crewMember in crewList) {
			if (crewMember.GetComponent<AI>().uniqueID == ID) {
				return crewMember;
			}
		}
		// Returns null when nothing matches, so callers must check for it.
		Debug.Log("Error returning AI by ID: " + ID);
		return null;
	}
	
	//function for checking for living crew
	public void checkForAliveCrew () {
		//only act of we are destroying tilemap (to avoid multiple crew checks)
		if (gameObject.name != "TileMap" || Manager.GetComponent<ManagerOptions>().deadCrewEndGame == false) {
			return;
		}
		
		//check for a valid crew list:
		if (crewList.Count <= 0) {
			//destroy player
			GetComponent<Structures>().selfDestruct(true, "no crew", false);
			return;
		}
		
		aliveCrew = false;
		// Only living crew count, so a list holding only dead crew also destroys the ship.
		for (int i = crewList.Count - 1; i >= 0; i--) {
			if (crewList[i].GetComponent<AI>().isDead == false) {
				aliveCrew = true;
			} 
		}

		if (aliveCrew == false) {
			//destroy player
			GetComponent<Structures>().selfDestruct(true, "no crew", false);
			return;
		}
		
	}
	
	//function for appling a base morale chance to all crewmembers
	public void updateAllCrewMorale(int amount) {
		for (int i = crewList.Count - 1; i >= 0; i--) {
			if (crewList[i].GetComponent<AI>().isDead == false) {
				crewList[i].GetComponent<AI>().updateMoral(amount);
			} 
		}
	}
	
}
