/*
 * Turns a turret tile's fire order into pooled projectiles and effects, and rates how much damage
 * each weapon deals. Each fire method converts the tile index to world space and measures the
 * bearing to the target. It then calls setAngleOrigin to snap that bearing to one of eight
 * sectors, which sets the shared angleMode and barrel origin fields that the spawn code,
 * coroutines and sound calls read afterwards. When the sector changes, the tile is retextured and
 * the structure mesh rebuilt. getWeaponDamage combines a base table with a bonus from powered
 * neighbouring tiles, and getShipCenter derives the hull's midpoint from its bounding box.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Structures : MonoBehaviour {

	//for weapon damage
	public int getWeaponDamage(string structure, string type, int x, int y) {
		// Base damage comes from the weapon and type table below. It then gains 1 for each of the
		// four orthogonal neighbours that is powered, has no pending toBecome and has a
		// structureType equal to the weapon's penetration category. Example: SRocket against Heat
		// is 5, and with powered ExplosivePenetration tiles to its left and above it returns 7.
		// The result is held in the returnWeaponDamage field, which is reset here so no earlier
		// call leaks into this one.
		returnWeaponDamage = 0;

		if (structure == "SLaser") {
			if (type == "Shield") {
				//shields=weak
				returnWeaponDamage = 1;
			} else if (type == "Hull") {
				//hull=medium
				returnWeaponDamage = 1;
			} else if (type == "Heat") {
				//heat=very high
				returnWeaponDamage = 2;
			} else if (type == "Crew") {
				//crew=low
				returnWeaponDamage = 1;
			} else {
				// For SLaser an unknown type does not return early: it falls through with 0 and
				// can still gain the neighbour bonus.
				print(structure+" type of damage not specified correctly");
				returnWeaponDamage = 0;
			}
		} else if (structure == "SPlasma") {
			if (type == "Shield") {
				//shields=very high
				returnWeaponDamage = 3;
			} else if (type == "Hull") {
				//hull=very high
				returnWeaponDamage = 3;
			} else if (type == "Heat") {
				//heat=very high
				returnWeaponDamage = 3;
			} else if (type == "Crew") {
				//crew=very high
				returnWeaponDamage = 3;
			} else {
				print(structure+" type of damage not specified correctly");
				// This weapon and every one after it returns 0 at once for an unknown type, which
				// skips the neighbour bonus.
				return 0;
			}
		} else if (structure == "SEMP") {
			if (type == "Shield") {
				returnWeaponDamage = 6;
			} else if (type == "Hull") {
				returnWeaponDamage = 2;
			} else if (type == "Heat") {
				returnWeaponDamage = 4;
			} else if (type == "Crew") {
				returnWeaponDamage = 2;
			} else {
				print(structure+" type of damage not specified correctly");
				return 0;
			}
		} else if (structure == "SChaingun") {
			if (type == "Shield") {
				//shields=weak
				returnWeaponDamage = 1;
			} else if (type == "Hull") {
				//hull=medium
				returnWeaponDamage = 1;
			} else if (type == "Heat") {
				returnWeaponDamage = 6;
			} else if (type == "Crew") {
				//crew=low
				returnWeaponDamage = 1;

			} else {
				print(structure+" type of damage not specified correctly");
				return 0;
			}
		} else if (structure == "SRocket") {
			if (type == "Shield") {
				returnWeaponDamage = 2;
			} else if (type == "Hull") {
				//hull=medium
				returnWeaponDamage = 2;
			} else if (type == "Heat") {
				//heat=very high
				returnWeaponDamage = 5;
			} else if (type == "Crew") {
				returnWeaponDamage = 2;

			} else {
				print(structure+" type of damage not specified correctly");
				return 0;
			}
		} else if (structure == "STorpedo") {
			if (type == "Shield") {
				returnWeaponDamage = 12;
			} else if (type == "Hull") {
				returnWeaponDamage = 12;
			} else if (type == "Heat") {
				returnWeaponDamage = 15;
			} else if (type == "Crew") {
				returnWeaponDamage = 10;

			} else {
				print(structure+" type of damage not specified correctly");
				return 0;
			}
		} else if (structure == "SRailgun") {
			if (type == "Shield") {
				returnWeaponDamage = 20;
			} else if (type == "Hull") {
				returnWeaponDamage = 20;
			} else if (type == "Heat") {
				returnWeaponDamage = 25;
			} else if (type == "Crew") {
				returnWeaponDamage = 20;

			} else {
				print(structure+" type of damage not specified correctly");
				return 0;
			}
		} else if (structure == "SMiningLaser") {
			// Both branches give 0, so the mining laser's base damage is 0 for every type.
			if (type == "Heat") {
				returnWeaponDamage = 0;
			} else {
				returnWeaponDamage = 0;
			}
		} else {
			// An unknown weapon keeps the base of 0 and still reaches the neighbour check, using
			// whatever penetration category an earlier call left in the field.
			print("Damage error: unrecognised type: "+type+", "+structure);
		}
		
		if (structure != "SminingLaser") {
			// Maps each weapon to the structure type that boosts it: energy for laser, plasma and
			// EMP, projectile for chaingun and railgun, and explosive for rocket and torpedo. Any
			// other name leaves weaponDamagePenetrationCheck as it was.
			if (structure == "SLaser" || structure == "SPlasma" || structure == "SEMP") {
				weaponDamagePenetrationCheck = "EnergyPenetration";
			} else if (structure == "SChaingun" || structure == "SRailgun") {
				weaponDamagePenetrationCheck = "ProjectilePenetration";
			} else if (structure =="SRocket" || structure == "STorpedo") {
				weaponDamagePenetrationCheck = "ExplosivePenetration";
			}
		}
			
		// Neighbours are read only when both indices are above 0, which keeps x-1 and y-1 inside
		// the array, so tiles in row or column 0 never get a bonus. Callers must also keep x+1 and
		// y+1 within the grid.
		if (x > 0 && y > 0) {
			if (GetComponent<Tiles>().tiles[x+1, y].structureType == weaponDamagePenetrationCheck && 
			    GetComponent<Tiles>().tiles[x+1, y].isPowered == true && 
			    GetComponent<Tiles>().tiles[x+1, y].toBecome == null) {
				returnWeaponDamage++;
			}
			if (GetComponent<Tiles>().tiles[x-1, y].structureType == weaponDamagePenetrationCheck && 
			    GetComponent<Tiles>().tiles[x-1, y].isPowered == true && 
			    GetComponent<Tiles>().tiles[x-1, y].toBecome == null) {
				returnWeaponDamage++;
			}
			if (GetComponent<Tiles>().tiles[x, y-1].structureType == weaponDamagePenetrationCheck && 
			    GetComponent<Tiles>().tiles[x, y-1].isPowered == true && 
			    GetComponent<Tiles>().tiles[x, y-1].toBecome == null) {
				returnWeaponDamage++;
			}
			if (GetComponent<Tiles>().tiles[x, y+1].structureType == weaponDamagePenetrationCheck && 
			    GetComponent<Tiles>().tiles[x, y+1].isPowered == true && 
			    GetComponent<Tiles>().tiles[x, y+1].toBecome == null) {
				returnWeaponDamage++;
			}
		}
		
		return returnWeaponDamage;
	}

	//industry weapons

	private void fireLaser(int x, int y, Vector3 targetV3) {
		PoolingSystem pS = PoolingSystem.Instance;
		
		// The target is flattened onto projectileHeight so the bearing is measured in the
		// horizontal plane only.
		target = new Vector3(targetV3.x, projectileHeight, targetV3.z);
		
		// Tile (x, y) maps to world x = x + ship x and world z = y + ship z - 1, which is its
		// lower-left corner; adding 0.5 gives the tile centre. Example: a ship at x 10, z 20 and
		// tile (3, 4) give a centre of (13.5, 23.5).
		float floatX = x + gameObject.transform.position.x;
		float floatY = y + (gameObject.transform.position.z-1);
		
		Vector3 temp = new Vector3(floatX+0.5f, projectileHeight, floatY+0.5f);
		
		// Vector3.Angle is unsigned (0 to 180) and is measured between Vector3.back and the vector
		// from target to turret. A target straight ahead on +z therefore reads 0 and one to the
		// right reads 90. A target to the left also reads 90, so it is mirrored to 270, giving a
		// clockwise bearing from +z over the full circle.
		angle = Vector3.Angle(Vector3.back, temp-target);
		if (target.x < temp.x) {
			angle = 360f-angle;
		}
		
		// Sets angleMode and the origin fields used below. tweakAngle then re-measures from the
		// chosen barrel origin, so the beam is rotated from the point where it actually spawns.
		setAngleOrigin(angle, floatX, floatY);
		tweakAngle(floatX);
		
		// The tile is retextured and the structure mesh rebuilt only when the turret moves into a
		// different sector, so repeated shots in the same direction skip the rebuild.
		if (GetComponent<Tiles>().tiles[x, y].structureMode != angleMode) {
			GetComponent<Tiles>().tiles[x, y].structureMode = angleMode;
			GetComponent<Tiles>().updateTexture(x, y, false, "turret angle");
			GetComponent<Tiles>().updateTileMesh("Structure");
		}
		
		// Muzzle flashes are turned 180 degrees from their projectiles (270 versus 90 plus the
		// bearing) and sit at the fixed height stored in originLocationMuzzle.
		GameObject temp2 = pS.InstantiateAPS("SmallLaserMuzzle", originLocationMuzzle, 
		                                Quaternion.Euler(90, 270+angle, 0), MiscParticles);
		
		// The muzzle prefab may carry its ParticleSystem on the root or on its first child; either
		// one is tinted with the laser mode colour.
		if (temp2.GetComponent<ParticleSystem>() != null) {
			temp2.GetComponent<ParticleSystem>().startColor = structure[0].structureLaserModeColor;
		} else {
			temp2.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = structure[0].structureLaserModeColor;
		}
		
		// Hands the flash to the particle manager, which stops it after 1.1 seconds.
		Manager.GetComponent<ManagerParticles>().stopParticleRemotely(temp2, 1.1f);
		
		//shoot using a pool
		temp2 = pS.InstantiateAPS("SmallLaserBeam", originLocation, 
		                          Quaternion.Euler(90, 90+angle, 0), ProjectileParticles);
		
		// The name is the same key getWeaponDamage uses for this weapon, while type names the
		// prefab. shipSource and setXY record which ship and tile fired.
		temp2.name = "SLaser";
		temp2.GetComponent<Projectile>().type = "SmallLaserBeam";
		temp2.GetComponent<Projectile>().shipSource = gameObject;
		temp2.GetComponent<Projectile>().setXY(x, y);
		
		// The beam is an untextured quad, so its colour comes from its vertex colours.
		colorSingleQuadMesh(temp2.transform, structure[0].structureLaserModeColor);
		
		temp2.GetComponent<Projectile>().target = target;
		
		Manager.GetComponent<ManagerAudio>().playSoundFireWeapon("SLaser", originLocation);
	}

	private void fireTorpedo(int x, int y, Vector3 targetV3) {
		PoolingSystem pS = PoolingSystem.Instance;
		
		target = new Vector3(targetV3.x, projectileHeight, targetV3.z);
		
		float floatX = x + gameObject.transform.position.x;
		float floatY = y + (gameObject.transform.position.z-1);

		// No bearing or sector is computed for the torpedo: it spawns facing +z just above the
		// tile's top edge, and the launch ring sits at a fixed height of 150.
		GameObject temp2 = pS.InstantiateAPS("SmallTorpedo", new Vector3(floatX+0.5f, projectileHeight, floatY+1f), Quaternion.Euler(0, 0, 0), ProjectileParticles);
		Manager.GetComponent<ManagerParticles>().startParticleRemotely("MissileLaunchRing", new Vector3(floatX+0.52f, 150, floatY+0.67f), 0, Color.clear, 1f, MiscParticles);
		
		temp2.name = "STorpedo";
		temp2.GetComponent<Projectile>().type = "SmallTorpedo";
		
		colorMissile(temp2.transform, structure[0].structureTorpedoColor, structure[0].structureTorpedoModeColor);
		
		temp2.GetComponent<Projectile>().shipSource = gameObject;
		temp2.GetComponent<Projectile>().setXY(x, y);
		
		// The projectile is first given a point 5 tiles straight ahead on +z, while the real aim
		// point goes to targetCache. timeToTarget is the straight-line distance from spawn to that
		// real point divided by velocity. Example: a target 12 units away at velocity 4 gives 3.
		temp2.GetComponent<Projectile>().target = new Vector3(floatX+0.5f, projectileHeight, floatY+5.5f);
		temp2.GetComponent<Projectile>().targetCache = target;
		temp2.GetComponent<Projectile>().timeToTarget = Vector3.Distance(temp2.transform.position, target)/temp2.GetComponent<Projectile>().velocity;

		Manager.GetComponent<ManagerAudio>().playSoundFireWeapon("STorpedo", originLocation);
	}

	private void fireRocket(int x, int y, Vector3 targetV3) {
		target = new Vector3(targetV3.x, projectileHeight, targetV3.z);
		
		float floatX = x + gameObject.transform.position.x;
		float floatY = y + (gameObject.transform.position.z-1);
		
		Vector3 temp = new Vector3(floatX+0.5f, projectileHeight, floatY+0.5f);
		
		angle = Vector3.Angle(Vector3.back, temp-target);
		if (target.x < floatX) {
			angle = 360f-angle;
		}
		
		// There is no tweakAngle call here, because each rocket's rotation comes from angleMode
		// alone.
		setAngleOrigin(angle, floatX, floatY);

		if (GetComponent<Tiles>().tiles[x, y].structureMode != angleMode) {
			GetComponent<Tiles>().tiles[x, y].structureMode = angleMode;
			GetComponent<Tiles>().updateTexture(x, y, false, "turret angle");
			GetComponent<Tiles>().updateTileMesh("Structure");
		}
		
		// Four rockets launch 0.25 seconds apart, alternating left and right launch points. The
		// points are passed by value now, so later aim calls do not move them.
		StartCoroutine(fireRocketMissile(target, originLocationLeft, 0, x, y));
		StartCoroutine(fireRocketMissile(target, originLocationRight, 0.25f, x, y));
		StartCoroutine(fireRocketMissile(target, originLocationLeft, 0.5f, x, y));
		StartCoroutine(fireRocketMissile(target, originLocationRight, 0.75f, x, y));
	}

	/// <summary>
	/// Coroutine for one rocket: it waits for its delay, scatters the aim point, then spawns and
	/// configures the pooled rocket.
	/// </summary>
	IEnumerator fireRocketMissile(Vector3 target, Vector3 oLoc, float delay, int x, int y) {
		yield return new WaitForSeconds(delay);

		int random = 4;
		// Random.Range with int arguments excludes the maximum, so with random at 4 each axis
		// shifts by a whole number from -4 to 4.
		target = new Vector3(target.x+Random.Range(-random, random+1), projectileHeight, target.z+Random.Range(-random, random+1));

		PoolingSystem pS = PoolingSystem.Instance;
		// Rotation snaps to the sector as angleMode times 45 degrees; for example, sector 2 gives
		// 90. angleMode is read from the shared field when the delay ends, not when the burst was
		// ordered.
		GameObject rocket = pS.InstantiateAPS("SmallRocket", oLoc, 
		                                      Quaternion.Euler(0, angleMode * 45, 0), ProjectileParticles);
		
		rocket.name = "SRocket";
		rocket.GetComponent<Projectile>().type = "SmallRocket";
		rocket.GetComponent<Projectile>().shipSource = gameObject;
		rocket.GetComponent<Projectile>().setXY(x, y);
		rocket.GetComponent<Projectile>().target = target;
		// Flight time is the distance from the launch point to the scattered target divided by the
		// rocket's velocity.
		rocket.GetComponent<Projectile>().timeToTarget = Vector3.Distance(rocket.transform.position, target)/rocket.GetComponent<Projectile>().velocity;

		// Child 0 takes the rocket colour and child 1 the mode colour.
		colorMissile(rocket.transform, structure[0].structureRocketColor, structure[0].structureRocketModeColor);
		
		Manager.GetComponent<ManagerAudio>().playSoundFireWeapon("SRocket", originLocation);
	}

	private void fireChaingun(int x, int y, Vector3 targetV3) {
		target = new Vector3(targetV3.x, projectileHeight, targetV3.z);
		
		float floatX = x + gameObject.transform.position.x;
		float floatY = y + (gameObject.transform.position.z-1);
		
		Vector3 temp = new Vector3(floatX+0.5f, projectileHeight, floatY+0.5f);
		
		angle = Vector3.Angle(Vector3.back, temp-target);
		if (target.x < floatX) {
			angle = 360f-angle;
		}

		setAngleOrigin(angle, floatX, floatY);
		tweakAngle(floatX);

		if (GetComponent<Tiles>().tiles[x, y].structureMode != angleMode) {
			GetComponent<Tiles>().tiles[x, y].structureMode = angleMode;
			GetComponent<Tiles>().updateTexture(x, y, false, "turret angle");
			GetComponent<Tiles>().updateTileMesh("Structure");
		}

		// Fires five bullets 0.15 seconds apart, alternating barrels starting on the left, so the
		// burst spans 0.6 seconds. The bearing is passed in, so every bullet keeps the angle from
		// this call.
		StartCoroutine(fireChaingunBullet(target, originLocationLeft, 0, angle, x, y));
		StartCoroutine(fireChaingunBullet(target, originLocationRight, 0.15f, angle, x, y));
		StartCoroutine(fireChaingunBullet(target, originLocationLeft, 0.3f, angle, x, y));
		StartCoroutine(fireChaingunBullet(target, originLocationRight, 0.45f, angle, x, y));
		StartCoroutine(fireChaingunBullet(target, originLocationLeft, 0.6f, angle, x, y));
	}

	IEnumerator fireChaingunBullet(Vector3 target, Vector3 oLoc, float delay, float angle, int x, int y) {
		yield return new WaitForSeconds(delay);

		PoolingSystem pS = PoolingSystem.Instance;
		// The muzzle flash is placed 80 units below the barrel origin and stopped after 0.2
		// seconds.
		GameObject bullet = pS.InstantiateAPS("SmallChaingunMuzzle", new Vector3(oLoc.x, oLoc.y-80, oLoc.z), 
		                                      Quaternion.Euler(90, 270+angle, 0), MiscParticles);
		
		Manager.GetComponent<ManagerParticles>().stopParticleRemotely(bullet, 0.2f);
		
		bullet = pS.InstantiateAPS("SmallChaingunBullet", oLoc, 
		                           Quaternion.Euler(90, 90+angle, 0), ProjectileParticles);
		
		bullet.name = "SChaingun";
		bullet.GetComponent<Projectile>().type = "SmallChaingunBullet";
		bullet.GetComponent<Projectile>().shipSource = gameObject;
		bullet.GetComponent<Projectile>().setXY(x, y);
		bullet.GetComponent<Projectile>().target = target;

		Manager.GetComponent<ManagerAudio>().playSoundFireWeapon("SChaingun", originLocation);
	}

	private void fireRailgun(int x, int y, Vector3 targetV3) {
		PoolingSystem pS = PoolingSystem.Instance;
		
		target = new Vector3(targetV3.x, projectileHeight, targetV3.z);
		
		float floatX = x + gameObject.transform.position.x;
		float floatY = y + (gameObject.transform.position.z-1);
		
		// The railgun measures its bearing from 0.7 up the tile rather than from the tile centre,
		// and it mirrors around the tile's centre line.
		Vector3 temp = new Vector3(floatX+0.5f, projectileHeight, floatY+0.7f);
		
		angle = Vector3.Angle(Vector3.back, temp-target);
		if (target.x < floatX+0.5f) {
			angle = 360f-angle;
		}
		
		setAngleOrigin(angle, floatX, floatY);
		
		if (GetComponent<Tiles>().tiles[x, y].structureMode != angleMode) {
			GetComponent<Tiles>().tiles[x, y].structureMode = angleMode;
			GetComponent<Tiles>().updateTexture(x, y, false, "turret angle");
			GetComponent<Tiles>().updateTileMesh("Structure");
		}
		
		GameObject rail = pS.InstantiateAPS("SmallRail", new Vector3(x+0.5f, projectileHeight, y+0.7f), 
		                                          Quaternion.Euler(90, 90+angle, 0), MiscParticles);
		
		rail.name = "SRailgun";
		rail.GetComponent<Projectile>().shipSource = gameObject;
		rail.GetComponent<Projectile>().setXY(x, y);
		rail.GetComponent<Projectile>().target = target;
		
		// The rail is fully configured before fireRailBullet triggers its shot.
		StartCoroutine(fireRailBullet(rail));
	}

	/// <summary>
	/// fireRail runs only after the coroutine resumes from its zero-length wait, not within the
	/// call that spawned the rail.
	/// </summary>
	IEnumerator fireRailBullet(GameObject rail) {
		
		yield return new WaitForSeconds(0);
		
		rail.GetComponent<Projectile>().fireRail();
		
		Manager.GetComponent<ManagerAudio>().playSoundFireWeapon("SRail", originLocation);
	}

	/// <summary>
	/// Aims at the mouse rather than at a passed target. Every call re-aims the turret, and only a
	/// call with firstTime set and no existing beam spawns a new beam.
	/// </summary>
	public void fireMiningLaser(int x, int y, bool firstTime) {
		
		// An unpowered tile or a paused game leaves the beam and the turret's facing untouched.
		if (GetComponent<Tiles>().tiles[x, y].isPowered == false || ManagerOptions.paused) {
			return;	
		}

		// The cursor's world x and z are taken, and the height is replaced with projectileHeight.
		target = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, projectileHeight, Camera.main.ScreenToWorldPoint(Input.mousePosition).z);
		
		float floatX = x + gameObject.transform.position.x;
		float floatY = y + (gameObject.transform.position.z-1);
		
		Vector3 temp = new Vector3(floatX+0.5f, projectileHeight, floatY+0.7f);
		
		angle = Vector3.Angle(Vector3.back, temp-target);
		if (target.x < floatX+0.5f) {
			angle = 360f-angle;
		}
		
		setAngleOrigin(angle, floatX, floatY);
		
		if (GetComponent<Tiles>().tiles[x, y].structureMode != angleMode) {
			GetComponent<Tiles>().tiles[x, y].structureMode = angleMode;
			GetComponent<Tiles>().updateTexture(x, y, false, "turret angle");
			GetComponent<Tiles>().updateTileMesh("Structure");
		}
		
		// The tile's poweredIcon slot holds the live beam object, so an existing beam is moved to
		// the new barrel origin on every call.
		if (GetComponent<Tiles>().tiles[x, y].poweredIcon != null) {
			GetComponent<Tiles>().tiles[x, y].poweredIcon.transform.position = originLocation;
		}
		
		// A beam is spawned only when this is a first call and the slot is empty. This spawn also
		// marks the tile as shooting and starts the looping sound, so repeated first calls do not
		// stack beams.
		if (firstTime == true && GetComponent<Tiles>().tiles[x, y].poweredIcon == null) {
			PoolingSystem pS = PoolingSystem.Instance;

			GetComponent<Tiles>().tiles[x, y].isShooting = true;
			GetComponent<Tiles>().tiles[x, y].poweredIcon = pS.InstantiateAPS("SmallMiningLaser", 
			                                                                originLocation, 
			                                                                Quaternion.Euler(90, 90+angle, 0), MiscParticles);

			GetComponent<Tiles>().tiles[x, y].poweredIcon.name = "SMiningLaser";
			GetComponent<Tiles>().tiles[x, y].poweredIcon.GetComponent<Projectile>().shipSource = gameObject;
			GetComponent<Tiles>().tiles[x, y].poweredIcon.GetComponent<Projectile>().setXY(x, y);

			// The beam is started through its Projectile only after its source ship and tile are
			// recorded.
			GetComponent<Tiles>().tiles[x, y].poweredIcon.GetComponent<Projectile>().fireMiningLaser();
			
			Manager.GetComponent<ManagerAudio>().playSoundMiningLaserLoop(gameObject, x, y);
		}
	}
	
	//defence weapons

	private void firePlasma(int x, int y, Vector3 targetV3) {
		PoolingSystem pS = PoolingSystem.Instance;
		
		target = new Vector3(targetV3.x, projectileHeight, targetV3.z);
		
		float floatX = x + gameObject.transform.position.x;
		float floatY = y + (gameObject.transform.position.z-1);
		
		Vector3 temp = new Vector3(floatX+0.5f, projectileHeight, floatY+0.5f);
		
		angle = Vector3.Angle(Vector3.back, temp-target);
		if (target.x < floatX) {
			angle = 360f-angle;
		}
		
		setAngleOrigin(angle, floatX, floatY);
		tweakAngle(floatX);
		
		if (GetComponent<Tiles>().tiles[x, y].structureMode != angleMode) {
			GetComponent<Tiles>().tiles[x, y].structureMode = angleMode;
			GetComponent<Tiles>().updateTexture(x, y, false, "turret angle");
			GetComponent<Tiles>().updateTileMesh("Structure");
		}

		// Unlike the laser, the plasma muzzle expects its ParticleSystem on the root object.
		GameObject temp2 = pS.InstantiateAPS("SmallPlasmaMuzzle", originLocationMuzzle, 
		                                     Quaternion.Euler(90, 270+angle, 0), MiscParticles);
		temp2.GetComponent<ParticleSystem>().startColor = structure[0].structurePlasmaModeColor;

		Manager.GetComponent<ManagerParticles>().stopParticleRemotely(temp2, 1f);
		
		temp2 = pS.InstantiateAPS("SmallPlasma", originLocation, 
		                          Quaternion.Euler(90, 90+angle, 0), ProjectileParticles);
		
		temp2.name = "SPlasma";
		temp2.GetComponent<Projectile>().type = "SmallPlasma";
		temp2.GetComponent<Projectile>().shipSource = gameObject;
		temp2.GetComponent<Projectile>().setXY(x, y);
		
		// The plasma's first two children are quads, and both take the plasma mode colour.
		colorSingleQuadMesh(temp2.transform.GetChild(0).transform, structure[0].structurePlasmaModeColor);
		colorSingleQuadMesh(temp2.transform.GetChild(1).transform, structure[0].structurePlasmaModeColor);
		
		temp2.GetComponent<Projectile>().target = target;

		Manager.GetComponent<ManagerAudio>().playSoundFireWeapon("SPlasma", originLocation);
	}

	private void fireEMP(int x, int y, Vector3 targetV3) {
		PoolingSystem pS = PoolingSystem.Instance;
		
		target = new Vector3(targetV3.x, projectileHeight, targetV3.z);
		
		float floatX = x + gameObject.transform.position.x;
		float floatY = y + (gameObject.transform.position.z-1);
		
		Vector3 temp = new Vector3(floatX+0.5f, projectileHeight, floatY+0.5f);
		
		angle = Vector3.Angle(Vector3.back, temp-target);
		if (target.x < floatX) {
			angle = 360f-angle;
		}
		
		setAngleOrigin(angle, floatX, floatY);
		tweakAngle(floatX);
		
		if (GetComponent<Tiles>().tiles[x, y].structureMode != angleMode) {
			GetComponent<Tiles>().tiles[x, y].structureMode = angleMode;
			GetComponent<Tiles>().updateTexture(x, y, false, "turret angle");
			GetComponent<Tiles>().updateTileMesh("Structure");
		}

		GameObject temp2 = pS.InstantiateAPS("SmallEMPMuzzle", originLocationMuzzle, 
		                                     Quaternion.Euler(90, 270+angle, 0), MiscParticles);
		// The EMP muzzle, like the plasma one, is tinted on the root ParticleSystem.
		temp2.GetComponent<ParticleSystem>().startColor = structure[0].structureEMPModeColor;

		Manager.GetComponent<ManagerParticles>().stopParticleRemotely(temp2, 1f);

		temp2 = pS.InstantiateAPS("SmallEMP", originLocation, 
		                          Quaternion.Euler(90, 90+angle, 0), ProjectileParticles);
		
		temp2.name = "SEMP";
		temp2.GetComponent<Projectile>().type = "SEMP";
		temp2.GetComponent<Projectile>().shipSource = gameObject;
		temp2.GetComponent<Projectile>().setXY(x, y);
		
		colorSingleQuadMesh(temp2.transform.GetChild(0).transform, structure[0].structureEMPModeColor);
		colorSingleQuadMesh(temp2.transform.GetChild(1).transform, structure[0].structureEMPModeColor);

		// Child 2 is a particle system tinted with the same colour as the two quads.
		temp2.transform.GetChild(2).GetComponent<ParticleSystem>().startColor = structure[0].structureEMPModeColor;

		temp2.GetComponent<Projectile>().target = target;

		Manager.GetComponent<ManagerAudio>().playSoundFireWeapon("SEMP", originLocation);
	}
	
	/// <summary>
	/// Splits the clockwise bearing into eight 45-degree sectors, with sector 0 centred on +z. Each
	/// sector's lower bound is exclusive and its upper bound inclusive. It writes angleMode plus
	/// the centre, left and right barrel points for that sector, as offsets from the tile's
	/// lower-left corner. Example: a bearing of 90 falls in sector 2, with the origin at
	/// (floatX+0.9, floatY+0.69).
	/// </summary>
	void setAngleOrigin(float angle, float floatX, float floatY) {
		// A bearing of 360, which comes from mirroring a reading of 0, also lands in sector 0.
		if (angle > (360-22.5f) || angle <= 22.5f) {
			angleMode = 0;
			originLocation = new Vector3(floatX+0.5f, projectileHeight, floatY+0.90f);
			originLocationLeft = new Vector3(floatX+0.35f, projectileHeight, floatY+1f);
			originLocationRight = new Vector3(floatX+0.65f, projectileHeight, floatY+1f);
		} else if (angle > 22.5f && angle <= 67.5f) {
			angleMode = 1;
			originLocation = new Vector3(floatX+0.74f, projectileHeight, floatY+0.93f);
			originLocationLeft = new Vector3(floatX+0.65f, projectileHeight, floatY+0.95f);
			originLocationRight = new Vector3(floatX+0.83f, projectileHeight, floatY+0.83f);
		} else if (angle > 67.5f && angle <= 112.5f) {
			angleMode = 2;
			originLocation = new Vector3(floatX+0.9f, projectileHeight, floatY+0.69f);
			originLocationLeft = new Vector3(floatX+0.85f, projectileHeight, floatY+0.8f);
			originLocationRight = new Vector3(floatX+0.85f, projectileHeight, floatY+0.55f);
		} else if (angle > 112.5 && angle <= 157.5f) {
			angleMode = 3;
			originLocation = new Vector3(floatX+0.7f, projectileHeight, floatY+0.5f);
			originLocationLeft = new Vector3(floatX+0.76f, projectileHeight, floatY+0.57f);
			originLocationRight = new Vector3(floatX+0.59f, projectileHeight, floatY+0.43f);
		} else if (angle > 157.5 && angle <= 202.5f) {
			angleMode = 4;
			originLocation = new Vector3(floatX+0.5f, projectileHeight, floatY+0.37f);
			originLocationLeft = new Vector3(floatX+0.64f, projectileHeight, floatY+0.46f);
			originLocationRight = new Vector3(floatX+0.36f, projectileHeight, floatY+0.46f);
		} else if (angle > 202.5 && angle <= 247.5f) {
			angleMode = 5;
			originLocation = new Vector3(floatX+0.25f, projectileHeight, floatY+0.44f);
			originLocationLeft = new Vector3(floatX+0.42f, projectileHeight, floatY+0.42f);
			originLocationRight = new Vector3(floatX+0.23f, projectileHeight, floatY+0.54f);
		} else if (angle > 247.5 && angle <= 292.5f) {
			angleMode = 6;
			originLocation = new Vector3(floatX+0.05f, projectileHeight, floatY+0.68f);
			originLocationLeft = new Vector3(floatX+0.16f, projectileHeight, floatY+0.54f);
			originLocationRight = new Vector3(floatX+0.16f, projectileHeight, floatY+0.79f);
		} else if (angle > 292.5 && angle <= (360-22.5f)) {
			angleMode = 7;
			originLocation = new Vector3(floatX+0.29f, projectileHeight, floatY+0.90f);
			originLocationLeft = new Vector3(floatX+0.16f, projectileHeight, floatY+0.83f);
			originLocationRight = new Vector3(floatX+0.34f, projectileHeight, floatY+0.96f);
		}

		// Muzzle effects use the barrel's x and z at a fixed height of 150 instead of
		// projectileHeight.
		originLocationMuzzle = new Vector3(originLocation.x, 150, originLocation.z);
	}

	/// <summary>
	/// Needs target and originLocation already set by the caller and setAngleOrigin. It overwrites
	/// the angle field that the caller then uses for projectile rotations, but it leaves angleMode
	/// alone.
	/// </summary>
	void tweakAngle(float floatX) {
		angle = Vector3.Angle(Vector3.back, originLocation-target);
		if (target.x < floatX+0.5f) {
			angle = 360f-angle;
		}
	}

	//used for untextured objects, colored
	public void colorSingleQuadMesh(Transform quad, Color quadColor) {
		// MeshFilter.mesh gives this object its own mesh instance, so the tint does not change the
		// shared asset. Unity needs one colour per vertex, which is why the array is sized to the
		// vertex count.
		Mesh mesh = quad.GetComponent<MeshFilter>().mesh;
		
		Color[] colors = new Color[mesh.vertices.Length];
		
		for (int i = 0; i < colors.Length; i++) {
			colors[i] = quadColor;
		}
		
		mesh.colors = colors;
	}

	/// <summary>
	/// A missile has two child meshes: child 0 takes the first colour and child 1 the second.
	/// </summary>
	public void colorMissile(Transform quad, Color quadColor1, Color quadColor2) {
		Mesh mesh1 = quad.GetChild(0).GetComponent<MeshFilter>().mesh;
		Mesh mesh2 = quad.GetChild(1).GetComponent<MeshFilter>().mesh;
		
		Color[] colors1 = new Color[mesh1.vertices.Length];
		Color[] colors2 = new Color[mesh2.vertices.Length];
		
		for (int i = 0; i < colors1.Length; i++) {
			colors1[i] = quadColor1;
		}
		for (int i = 0; i < colors2.Length; i++) {
			colors2[i] = quadColor2;
		}
		
		mesh1.colors = colors1;
		mesh2.colors = colors2;
	}

	/// <summary>
	/// Finds the bounding box of hullList in tile units and stores its midpoint in
	/// structure[0].shipCenter at shieldHeight. An empty hullList leaves every field unchanged.
	/// </summary>
	private void getShipCenter() {
		
		if (structure[0].hullList.Count > 0) {
			// Minima start at the grid size and maxima at 0, so any hull tile narrows them.
			structure[0].maxLeft = GetComponent<Tiles>().size_x;
			structure[0].maxDown = GetComponent<Tiles>().size_y; 
			structure[0].maxUp = 0;
			structure[0].maxRight = 0;
			
			foreach (Vector2 tileCoord in structure[0].hullList) {
				if (tileCoord.x < structure[0].maxLeft) {
					structure[0].maxLeft = (int)tileCoord.x;
				}
				if (tileCoord.x > structure[0].maxRight) {
					structure[0].maxRight = (int)tileCoord.x;
				}
				if (tileCoord.y < structure[0].maxDown) {
					structure[0].maxDown = (int)tileCoord.y;
				}
				if (tileCoord.y > structure[0].maxUp) {
					structure[0].maxUp = (int)tileCoord.y;
				}
			}
			
			// The midpoint plus 0.5 gives the centre of the middle tile. Example: hull x from 2 to
			// 6 and y from 3 to 5 give tempX 4.5 and tempY 4.5 before the ship offset is added.
			float tempX = structure[0].maxLeft + ((structure[0].maxRight-structure[0].maxLeft) * 0.5f) + 0.5f;
			float tempY = structure[0].maxDown + ((structure[0].maxUp-structure[0].maxDown) * 0.5f) + 0.5f;
			// Uses the same z minus 1 offset as the fire methods' tile-to-world mapping, so the
			// centre lines up with turret positions.
			structure[0].shipCenter = new Vector3(tempX+gameObject.transform.position.x, shieldHeight, tempY+(gameObject.transform.position.z-1));
		}
	}
}
