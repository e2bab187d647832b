/*
 * Spawns, places, tints and removes the pooled particle effects an AI character shows while it
 * works. It uses two slots: particle1/particleEffect for work activities and
 * particle2/particleEffect2 for EVA. loadParticle takes an effect from PoolingSystem under
 * visualChild, colours it from the ship's first structure entry, offsets it for the facing
 * direction, plays it and sets its layer by ship. updateCurrentParticlePosition later reapplies
 * offsets and rotations for each facing. stopParticles detaches, stops and hands off a slot. The
 * name strings in particle1 and particle2 link these methods, and "Empty" marks a cleared slot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public partial class AI : MonoBehaviour {

    /// <summary>
    /// Each known type writes exactly one slot: every type except EVA fills slot 1, and EVA fills
    /// slot 2. The layer argument then picks which slot is positioned and played, so callers must
    /// pass 2 for "EVA" and 1 for the others. With any other layer value the effect is spawned and
    /// layered but not positioned or played here. An unrecognised type spawns nothing, but the
    /// selected slot is still repositioned using whatever object it already holds.
    /// </summary>
    void loadParticle (string type, int layer, string source) {

        PoolingSystem poolingSystem = PoolingSystem.Instance;

		// The offsets default to the parent's origin. The Y value of 0.001 lifts the effect
		// slightly, and only the Eat branch overrides it. Types that set no X/Z, such as Radar or
		// Navigation, are placed at the origin here. For most of them,
		// updateCurrentParticlePosition holds the per-direction offsets.
		float tempLocationX = 0;
		float tempLocationY = 0.001f;
		float tempLocationZ = 0;


        // Each branch records the type name in the slot before spawning.
        // updateCurrentParticlePosition and stopParticles later dispatch on that stored name, not
        // on the object itself.
        if (type == "Weld") {

            particle1 = "Weld";
			// The effect is parented to visualChild, so it follows the character's visual
			// transform. That is why all later positions are set as localPosition.
			particleEffect = poolingSystem.InstantiateAPS ("ParticleWeld", transform.position, Quaternion.Euler(270,0,0), visualChild.gameObject);
			tempLocationX = 0.4f;
			tempLocationZ = -0.09f;

        } else if (type == "CleanDirt") {

            particle1 = "CleanDirt";
			particleEffect = poolingSystem.InstantiateAPS ("ParticleCleanDirt", transform.position, Quaternion.Euler(90,75,0), visualChild.gameObject);
            // CleanDirt takes the dirt tile colour from the TileMap's Tiles component, so the
            // spray matches the floor being cleaned.
            particleEffect.GetComponent <ParticleSystem> ().startColor = TileMap.GetComponent <Tiles> ().dirtTileColor;
			tempLocationX = 0.27f;
			tempLocationZ = -0.27f;

        } else if (type == "FireFight") {

            particle1 = "FireFight";
            particleEffect = poolingSystem.InstantiateAPS ("ParticleFireFight", transform.position, Quaternion.Euler (90, 75, 0), visualChild.gameObject);
            tempLocationX = 0.27f;
			tempLocationZ = -0.27f;

        } else if (type == "WaterCan") {

            particle1 = "WaterCan";
            particleEffect = poolingSystem.InstantiateAPS ("ParticleWaterCan", transform.position, Quaternion.Euler (90, 75, 0), visualChild.gameObject);
            // Console and station effects read their tint from element 0 of the ship's
            // Structures.structure list. That list must have at least one entry when any of these
            // branches runs.
            particleEffect.GetComponent <ParticleSystem> ().startColor = myShip.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor;
            tempLocationX = 0.27f;
			tempLocationZ = -0.27f;

		} else if (type == "Tablet") {

            particle1 = "Tablet";
            particleEffect = poolingSystem.InstantiateAPS ("ParticleTablet", transform.position, Quaternion.Euler (270, 95, 0), visualChild.gameObject);
            particleEffect.GetComponent <ParticleSystem> ().startColor = bodyColorAI;
			tempLocationX = 0.3f;
            tempLocationZ = -0.313f;

        } else if (type == "Radar") {

            // Radar, Communications, Heat, Navigation, Targeting, Shield, Armor and Mining set no
            // offsets here, so they start at the parent's origin.
            particle1 = "Radar";
			particleEffect = poolingSystem.InstantiateAPS ("ParticleRadar", transform.position, Quaternion.Euler (270, 90, 0), visualChild.gameObject);
            particleEffect.GetComponent <ParticleSystem> ().startColor = myShip.GetComponent<Structures>().structure[0].structureRadarConsoleModeColor;

		} else if (type == "Communications") {

            particle1 = "Communications";
            particleEffect = poolingSystem.InstantiateAPS ("ParticleCommunications", transform.position, Quaternion.Euler (270, 90, 0), visualChild.gameObject);
            particleEffect.GetComponent <ParticleSystem> ().startColor = myShip.GetComponent<Structures>().structure[0].structureCommunicationsConsoleModeColor;

        } else if (type == "Heat") {

            particle1 = "Heat";
            particleEffect = poolingSystem.InstantiateAPS ("ParticleHeat", transform.position, Quaternion.Euler (270, 90, 0), visualChild.gameObject);
            particleEffect.GetComponent <ParticleSystem> ().startColor = myShip.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor;

        } else if (type == "Navigation") {

            particle1 = "Navigation";
            particleEffect = poolingSystem.InstantiateAPS ("ParticleNavigation", transform.position, Quaternion.Euler (0, 90, 0), visualChild.gameObject);
            particleEffect.GetComponent <ParticleSystem> ().startColor = myShip.GetComponent<Structures>().structure[0].structureNavConsoleModeColor;

        } else if (type == "Targeting") {

            particle1 = "Targeting";
            particleEffect = poolingSystem.InstantiateAPS ("ParticleTargeting", transform.position, Quaternion.Euler (0, 90, 0), visualChild.gameObject);
            particleEffect.GetComponent <ParticleSystem> ().startColor = myShip.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor;

        } else if (type == "Shield") {

            particle1 = "Shield";
            particleEffect = poolingSystem.InstantiateAPS ("ParticleShield", transform.position, Quaternion.Euler (0, 90, 0), visualChild.gameObject);
            particleEffect.GetComponent <ParticleSystem> ().startColor = myShip.GetComponent<Structures>().structure[0].structureShieldConsoleModeColor;

        } else if (type == "Armor") {

            particle1 = "Armor";
            particleEffect = poolingSystem.InstantiateAPS ("ParticleArmor", transform.position, Quaternion.Euler (270, 90, 0), visualChild.gameObject);
            particleEffect.GetComponent <ParticleSystem> ().startColor = myShip.GetComponent<Structures>().structure[0].structureHullArmorColor;

        } else if (type == "Mining") {

            particle1 = "Mining";
            particleEffect = poolingSystem.InstantiateAPS ("ParticleMining", transform.position, Quaternion.Euler (270, 90, 0), visualChild.gameObject);
            particleEffect.GetComponent <ParticleSystem> ().startColor = myShip.GetComponent<Structures>().structure[0].structureMiningConsoleModeColor;

        } else if (type == "Research") {

            particle1 = "Research";
			particleEffect = poolingSystem.InstantiateAPS ("ParticleResearch", transform.position, Quaternion.Euler (0, 0, 0), visualChild.gameObject);
            particleEffect.GetComponent <ParticleSystem> ().startColor = myShip.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;

		} else if (type == "Sleep") {

			particle1 = "Sleep";
			particleEffect = poolingSystem.InstantiateAPS ("ParticleSleep", transform.position, Quaternion.Euler (0, 0, 0), visualChild.gameObject);

		} else if (type == "Heal") {

			particle1 = "Heal";
            particleEffect = poolingSystem.InstantiateAPS("ParticleHeal", transform.position, Quaternion.Euler(90, 0, 0), visualChild.gameObject);
            // The health-pad colour is passed through adjustColorTransparency with 0.7f before it
            // is used as the start colour.
            particleEffect.GetComponent<ParticleSystem>().startColor = adjustColorTransparency(myShip.GetComponent<Structures>().structure[0].structureHealthPadModeColor, 0.7f);

        } else if (type == "Eat") {

            particle1 = "Eat";
            particleEffect = poolingSystem.InstantiateAPS ("ParticleEat", transform.position, Quaternion.Euler (90, 0, 0), visualChild.gameObject);
            particleEffect.GetComponent <ParticleSystem> ().startColor = myShip.GetComponent<Structures>().structure[0].structurePlantColor;
			tempLocationX = 0.19f;
			tempLocationZ = -0.2f;

			// The Y adjustment applies only when myUtilityReference.x differs from the
			// null-location sentinel's x, that is, when a utility target has been recorded.
			if (myUtilityReference.x != myNullLocation.x) {
				// The tile index is the target's position relative to the ship. X is target.x
				// minus ship.x, and Z is target.z minus (ship.z minus 1). For example, a target at
				// (5, 0, 3) on a ship at (2, 0, 1) gives tiles[3, 3]. The int casts truncate
				// toward zero, so fractional positions fall to the lower index for positive
				// offsets.
				if (myShip.GetComponent<Tiles> ().tiles [(int)(myCurrentTarget.x - myShip.transform.position.x), (int)(myCurrentTarget.z - (myShip.transform.position.z - 1f))].structureParts.Count > 0) {
					// When the first structure part on that tile has z equal to 0, the eat effect
					// is dropped to Y -0.89 instead of sitting just above the parent.
					if (myShip.GetComponent<Tiles> ().tiles [(int)(myCurrentTarget.x - myShip.transform.position.x), (int)(myCurrentTarget.z - (myShip.transform.position.z - 1f))].structureParts [0].z	 == 0) {
						tempLocationY = -0.89f;
					}
				}
			}
				
        } else if (type == "Drink") {

            particle1 = "Drink";
            particleEffect = poolingSystem.InstantiateAPS ("ParticleDrink", transform.position, Quaternion.Euler(90,0,0), visualChild.gameObject);
            particleEffect.GetComponent <ParticleSystem> ().startColor = myShip.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor;
			tempLocationX = 0.17f;
			tempLocationZ = -0.17f;

        } else if (type == "EVA") {

			// EVA is the only type that writes slot 2, so it can run alongside an activity effect
			// in slot 1.
			particle2 = "EVA";
			particleEffect2 = poolingSystem.InstantiateAPS ("ParticleEVA", transform.position, Quaternion.Euler (0, 0, 0), visualChild.gameObject);

		}

		// Facing left mirrors the effect across the character by negating X. For example, Weld's
		// 0.4 becomes -0.4, and CleanDirt's 0.27 becomes -0.27. Z and Y are left unchanged.
		if (moveDirection == "Left") {
			tempLocationX = -tempLocationX;
		}

        // Positioning happens after the direction check so the mirrored X is used. Play is called
        // explicitly because the pooled object is reused.
        if (layer == 1) {
			particleEffect.transform.localPosition = new Vector3 (tempLocationX, tempLocationY, tempLocationZ);
			particleEffect.GetComponent<ParticleSystem> ().Play ();
		} else if (layer == 2) {
			particleEffect2.transform.localPosition = new Vector3 (tempLocationX, tempLocationY, tempLocationZ);
			particleEffect2.GetComponent<ParticleSystem> ().Play ();
		}

		//Own layer (so that they don't interfere with targeting raycasts
		if (myShip.name == "EnemyShip") {
			// Both slots are checked for null because the call may have filled only one of them.
			// Any existing object in the other slot gets the same layer. Effects on the EnemyShip
			// get layer 18, and all other ships get layer 11.
			if (particleEffect != null) {
				particleEffect.layer = 18;
			}
			if (particleEffect2 != null) {
				particleEffect2.layer = 18;
			}
		} else {
			if (particleEffect != null) {
				particleEffect.layer = 11;
			}
			if (particleEffect2 != null) {
				particleEffect2.layer = 11;
			}
        }

    }

    /// <summary>
    /// Reapplies local position and rotation for the effect named in each slot according to
    /// moveDirection. It is meant to be called again when the character turns. If moveDirection is
    /// neither "Left" nor "Right", nothing changes. Types with no branch here, such as Weld, Sleep,
    /// Eat and Drink, keep the placement set by loadParticle.
    /// </summary>
    void updateCurrentParticlePosition() {

        // Each branch assumes the matching effect object is still stored. stopParticles resets the
        // name to "Empty" whenever it clears the object, so the name and object stay in step.
        if (particle1 == "Tablet") {
            if (moveDirection == "Left") {
                particleEffect.transform.localPosition = new Vector3(-0.3f, 0.0001f, -0.313f);
                particleEffect.transform.localEulerAngles = new Vector3(270, 265, 0);
            } if (moveDirection == "Right") {
                particleEffect.transform.localPosition = new Vector3(0.3f, 0.0001f, -0.313f);
                particleEffect.transform.localEulerAngles = new Vector3(270, 95, 0);
            }
        } else if (particle1 == "CleanDirt") {
            if (moveDirection == "Left") {
				particleEffect.transform.localPosition = new Vector3(-0.27f, 0.001f, -0.27f);
                particleEffect.transform.localEulerAngles = new Vector3(270, 75, 0);
			}
			if (moveDirection == "Right") {
				particleEffect.transform.localPosition = new Vector3(0.27f, 0.001f, -0.27f);
                particleEffect.transform.localEulerAngles = new Vector3(270, 105, 0);
			}
        } else if (particle1 == "FireFight") {
            if (moveDirection == "Left") {
                particleEffect.transform.localPosition = new Vector3(-0.27f, 0.001f, -0.27f);
                particleEffect.transform.localEulerAngles = new Vector3(270, 75, 0);
            }
            if (moveDirection == "Right") {
                particleEffect.transform.localPosition = new Vector3(0.27f, 0.001f, -0.27f);
                particleEffect.transform.localEulerAngles = new Vector3(90, 105, 0);
            }
        } else if (particle1 == "WaterCan") {
            if (moveDirection == "Left") {
                particleEffect.transform.localPosition = new Vector3(-0.12f, 0.001f, -0.25f);
                particleEffect.transform.localEulerAngles = new Vector3(270, 140, 0);
            }
            if (moveDirection == "Right") {
                particleEffect.transform.localPosition = new Vector3(0.12f, 0.001f, -0.25f);
                particleEffect.transform.localEulerAngles = new Vector3(90, 40, 0);
            }
        } else if (particle1 == "Shield") {
			if (moveDirection == "Left") {
				particleEffect.transform.localPosition = new Vector3(-0.18f, 0.001f, 0.105f);
				particleEffect.transform.localEulerAngles = new Vector3(270, 270, 0);
			}
			if (moveDirection == "Right") {
				particleEffect.transform.localPosition = new Vector3(0.205f, 0.001f, 0.105f);
				particleEffect.transform.localEulerAngles = new Vector3(270, 90, 0);
			}
        } else if (particle1 == "Armor") {
			if (moveDirection == "Left") {
				// Armor, Communications, Heat, Targeting and Radar use positive X for Left and
				// negative X for Right. This is the reverse of the other types, so the models they
				// attach to face differently.
				particleEffect.transform.localPosition = new Vector3(0.11f, 0.001f, 0.137f);
				particleEffect.transform.localEulerAngles = new Vector3(270, 270, 0);
			}
			if (moveDirection == "Right") {
				particleEffect.transform.localPosition = new Vector3(-0.11f, 0.001f, 0.137f);
				particleEffect.transform.localEulerAngles = new Vector3(270, 90, 0);
			}
        } else if (particle1 == "Mining") {
            if (moveDirection == "Left") {
                particleEffect.transform.localPosition = new Vector3(-0.08f, 0.001f, 0.123f);
                particleEffect.transform.localEulerAngles = new Vector3(270, 270, 0);
            }
            if (moveDirection == "Right") {
                particleEffect.transform.localPosition = new Vector3(0.08f, 0.001f, 0.123f);
                particleEffect.transform.localEulerAngles = new Vector3(270, 90, 0);
            }
        } else if (particle1 == "Communications") {
            if (moveDirection == "Left") {
                particleEffect.transform.localPosition = new Vector3(0.11f, 0.001f, 0.137f);
                particleEffect.transform.localEulerAngles = new Vector3(270, 270, 0);
            }
            if (moveDirection == "Right") {
                particleEffect.transform.localPosition = new Vector3(-0.11f, 0.001f, 0.137f);
                particleEffect.transform.localEulerAngles = new Vector3(270, 90, 0);
            }
        } else if (particle1 == "Heat") {
			if (moveDirection == "Left") {
				particleEffect.transform.localPosition = new Vector3(0.1f, 0.001f, 0.175f);
				particleEffect.transform.localEulerAngles = new Vector3(270, 270, 0);
			}
			if (moveDirection == "Right") {
				particleEffect.transform.localPosition = new Vector3(-0.1f, 0.001f, 0.175f);
				particleEffect.transform.localEulerAngles = new Vector3(270, 90, 0);
			}
        } else if (particle1 == "Navigation") {
			if (moveDirection == "Left") {
				particleEffect.transform.localPosition = new Vector3(-0.316f, 0.001f, 0.126f);
				particleEffect.transform.localEulerAngles = new Vector3(0, 90, 0);
			}
			if (moveDirection == "Right") {
				particleEffect.transform.localPosition = new Vector3(0.316f, 0.001f, 0.126f);
				particleEffect.transform.localEulerAngles = new Vector3(0, 270, 0);
			}
        } else if (particle1 == "Research") {
            if (moveDirection == "Left") {
                particleEffect.transform.localPosition = new Vector3(-0.2f, 0.001f, 0.17f);
                particleEffect.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            if (moveDirection == "Right") {
                particleEffect.transform.localPosition = new Vector3(0.20f, 0.001f, 0.17f);
                particleEffect.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
		} else if (particle1 == "Targeting") {
			if (moveDirection == "Left") {
				particleEffect.transform.localPosition = new Vector3(0.08f, 0.001f, 0.11f);
				particleEffect.transform.localEulerAngles = new Vector3(0, 90, 0);
			}
			if (moveDirection == "Right") {
				particleEffect.transform.localPosition = new Vector3(-0.08f, 0.001f, 0.11f);
				particleEffect.transform.localEulerAngles = new Vector3(0, 270, 0);
			}
		} else if (particle1 == "Radar") {
			if (moveDirection == "Left") {
				particleEffect.transform.localPosition = new Vector3(0.092f, 0.001f, 0.11f);
				// Radar's left rotation also rolls the effect 180 degrees on Z, while its right
				// rotation only turns -15 degrees on Y.
				particleEffect.transform.localEulerAngles = new Vector3(0, 15, 180);
			}
			if (moveDirection == "Right") {
				particleEffect.transform.localPosition = new Vector3(-0.092f, 0.001f, 0.11f);
                particleEffect.transform.localEulerAngles = new Vector3(0, -15, 0);
			}
        } else if (particle1 == "Heal") {
            // Heal uses one fixed position for both directions and leaves its rotation as spawned.
            particleEffect.transform.localPosition = new Vector3(0, 0.001f, -0.7f);
        }


		//layer 2
		if (particle2 == "EVA") {
			// Slot 2 is positioned independently of slot 1, so an EVA effect is corrected even
			// while an activity effect is active.
			if (moveDirection == "Left") {
				particleEffect2.transform.localPosition = new Vector3(0.18f, -0.001f, -0.05f);
				particleEffect2.transform.localEulerAngles = new Vector3(90, 90, 0);
			}
			if (moveDirection == "Right") {
				particleEffect2.transform.localPosition = new Vector3(-0.18f, -0.001f, -0.05f);
				particleEffect2.transform.localEulerAngles = new Vector3(90, 270, 0);
			}
		}
	}

	/// <summary>
	/// layer1 and layer2 choose which slots to clear. A slot whose object is already null is
	/// skipped, so repeated calls do nothing.
	/// </summary>
	void stopParticles (bool layer1, bool layer2, string source) {

		// The delay is decided from particle1 alone. A weld in slot 1 therefore also schedules a
		// delayed stop for slot 2 when both slots are cleared together.
		float delayBeforeRetract = 0f;

		if (particle1 == "Weld") {
			delayBeforeRetract = 0.5f;
		}

		if (layer1 == true && particleEffect != null) {
			// The effect is moved under MiscParticles before stopping, so particles still alive
			// stay in place instead of following the character.
			particleEffect.transform.parent = MiscParticles.transform;
			particleEffect.GetComponent<ParticleSystem> ().Stop ();
			// For welds, delayStopParticle calls Stop again 0.5 seconds later on the same object.
			if (delayBeforeRetract > 0) {
				StartCoroutine (delayStopParticle (particleEffect, delayBeforeRetract, "2"));
			}
			// Ownership passes to ManagerParticles with a value of 2.0f. The slot is then cleared,
			// and the AI keeps no reference to the object.
			Manager.GetComponent<ManagerParticles> ().stopParticleRemotely (particleEffect, 2.0f);
			particleEffect = null;
			particle1 = "Empty";
		}
		// Slot 2 is torn down in the same order as slot 1: reparent, stop, optional delayed stop,
		// hand off, then clear the object and reset the name to "Empty".
		if (layer2 == true && particleEffect2 != null) {
			particleEffect2.transform.parent = MiscParticles.transform;
			particleEffect2.GetComponent<ParticleSystem> ().Stop ();
			if (delayBeforeRetract > 0) {
				StartCoroutine (delayStopParticle (particleEffect2, delayBeforeRetract, "2"));
			}
			Manager.GetComponent<ManagerParticles> ().stopParticleRemotely (particleEffect2, 2.0f);
			particleEffect2 = null;
			particle2 = "Empty";
		}

	}

	/// <summary>
	/// The coroutine holds its own reference to the object because the slot field has already been
	/// set to null by the time it resumes.
	/// </summary>
	IEnumerator delayStopParticle (GameObject part, float delay, string source) {
		yield return new WaitForSeconds (delay);
		// The null check covers the object having been destroyed during the wait. Unity's
		// overloaded null comparison reports destroyed objects as null.
		if (part != null) {
			part.GetComponent<ParticleSystem> ().Stop ();
			part.transform.parent = MiscParticles.transform;
		}
	}
}
