using UnityEngine;
using System.Collections;

// stationary / moving object that checks for collision with enemy ships or asteroids

public class Projectile : MonoBehaviour {

	// external
	public GameObject Manager;
	public GameObject TileMap;
	public GameObject EnemyShip;
	public GameObject shipSource;
	private GameObject MiscParticles;
	public LayerMask maskRailRay = -1;
	public LayerMask maskHitCrewRay = -1;

	// flags
	public bool isBullet;
	public bool isMissile;
	public bool isRocket;
	public bool isRail;
	public bool isPlasma;
	public bool isEMP;
	public bool isMiningLaser;

	public string type;
	public bool headingToTarget;
	public bool headingToPreTarget;

	// shield impact
	private float intensity;
	private float radius;
	private float lifetime;
	private float impactSize;
	private float impactVolume;
	private float shieldSize;

	// mining impact
	private int miningCounterToPlayShieldImpact;

	// missiles
	public float fuseTime;

	// hit calcs
	private float distanceToTarget;
	public float timeToTarget;
	private float shotSpeed;

	private bool isColliding;

	// mining laser
	private Color hitOreHolder;
	private Color hitOreHolderSecondary;
	private float miningRepeat = 0.5f;

	// information holders
	public float timer;
	public float velocity;
	public Vector3 target;
	public Vector3 targetCache;
	public Vector3 spawnLocation;
	private Vector3 step;

	// rail
	private Color c1;
	private Color c2;

	public Color miningLaserColor;

	// mining
	private Vector3 start;
	private Vector3 end;
	private Vector3 mousePosMining;

	// miningLaser
	private GameObject miningMuzzle;
	private GameObject miningImpact;

	// tile coordinates
	private int x;
	private int y;

	// mining
	private Color hitResourceMetalColor;
	private Color hitResourceGoldColor;
	private Color hitResourceSiliconColor;
	private Color hitResourceIceColor;
	private Color hitResourceAsteroidColor;

	private string miningLaserIsCurrentlyHitting;
	private Transform ore;
	private IEnumerator mining;

	// hit calculation
	private int random1;
	private int random2;
	private float accuracy;
	private int evade;

	// record hit crew
	private GameObject hitCrewCache;

	private float miningDamage;

	void Start () {
		Manager = GameObject.Find ("Manager");
		TileMap = GameObject.Find ("TileMap");
		EnemyShip = GameObject.Find ("EnemyShip");
		MiscParticles = GameObject.Find ("MiscParticles");
	}

	void OnEnable() {
		timer = 0;
		headingToTarget = true;
		spawnLocation = transform.position;
		// Arrival radius: a moving shot counts as reaching its target inside 0.5 units.
		distanceToTarget = 0.5f;
		headingToPreTarget = true;

		// Stores the spawn time in fixed time; the give-up check in Update measures from it.
		fuseTime = Time.fixedTime;

		isColliding = false;

		miningLaserIsCurrentlyHitting = string.Empty;

		Manager = GameObject.Find ("Manager");

		miningCounterToPlayShieldImpact = 0;
	}


	void Update () {

		// projectile movement
		if (isMissile || isRocket) {

			if(headingToTarget) {
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target - transform.position), Time.deltaTime * 2.5f);
			}
			//just a interpolation
			step = transform.forward  * Time.deltaTime * velocity;

			// delete incoming projectiles when there is no target
			if(headingToTarget && Time.fixedTime > fuseTime + timeToTarget + 3) {
				target = transform.position;
			}

		} 
		else if (isBullet) {
			step = -transform.right * Time.deltaTime * velocity;
		}
		
		// collision detection
		if(!isRail && !isMiningLaser && headingToTarget && Vector3.Distance(transform.position, target) < distanceToTarget) {
			// this actually controls if the projectile really gets to its target
			// no projectile should fly straigth to it. There should always be a miss rule based on / ratio or similar

			if(isMissile && headingToPreTarget) {
				// make target point the actual building
				print ("switching to targetCache");
				headingToPreTarget = false;
				target = targetCache;

			}  else {

				headingToTarget = false;

				// target is hit point (first a crew, then a person, this conditions handling crew hit)
				if(hitCrew() == true) {
					if(passAccuracyCheck("weapon crew check") == true) {
						damageCrew();
						hitObject(target, true);
					} else {
						printMiss();
						timer = Time.fixedTime + 2.0f;
					}
				} else if (hitTileOrStructure() == true) {

					if (passAccuracyCheck ("weapon tile check") == true) {
						hitObject(target, true);
						damageTarget((int)target.x, (int)target.z, shipSource, false);
						damageDirectNeighbours((int)target.x, (int)target.z, shipSource);
					} else {
						printMiss();
						timer = Time.fixedTime + 2.0f;
					}
				} else {
					// A miss on empty space arms the cleanup timer below instead of destroying the
					// shot at once.
					timer = Time.fixedTime + 2.0f;
				}
			}
		}
		
		// destroy move game object after time
		if(!isRail && !isMiningLaser && !headingToTarget && timer > Time.fixedTime) {
			timer = Time.fixedTime + 2.0f;
			if(Vector3.Distance(transform.position, spawnLocation) > 200.0f) {
				PoolingSystemExtensions.DestroyAPS(gameObject); 
			}
			
		}
		
		// move game object
		if(isBullet || isMissile || isRocket) {
			transform.position += step;
			// Note timer also advances with deltaTime here, so the fixedTime comparison above
			// keeps holding while the shot flies on.
			timer += Time.deltaTime;
		}

		// rail
		if(isRail) {
			GetComponent<LineRenderer>().SetColors(c1, c2);
		}

		// plasma
		if(isPlasma || isEMP) {
			transform.GetChild(0).transform.Rotate(0, 0, 200*Time.deltaTime);
			transform.GetChild(1).transform.Rotate(0, 0, -200*Time.deltaTime);
			if(isEMP) {
				transform.GetChild(2).transform.Rotate(0, 0, -200*Time.deltaTime);
			}
		}

	}

	/// <summary>
	/// languageList[619] is the localised miss text, printed at a fixed height of 10.
	/// </summary>
	private void printMiss() {
		Manager.GetComponent<ManagerParticles>().printNotification(0, Manager.GetComponent<ManagerOptions>().languageList[619], new Vector3(transform.position.x, 10, transform.position.z), adjustColorTransparency(Color.white, 0.8f));
	}

	void OnCollisionEnter (Collision collision) {

		// if already in a collision, wait for the other one to be destoryed before updating 
		if(isColliding == true) {
			return;
		}

		// don't interact with your own floor or projection
		if(collision.transform.parent.gameObject != shipSource || collision.transform.name.Substring(0, 8) == "Asteroid") {
			isColliding = true;
		}

		// hit asteroids
		if(collision.transform.name.Substring(0, 8) == "Asteroid") {

			if(collision.contacts.Length > 0) {
				hitObject(collision.contacts[0].point, false);
			}

			// if not mineing laser then you hit the asteroid
			if(isMiningLaser == false && shipSource.GetComponent<Structures>().getWeaponDamage(this.gameObject.name, "Shield", x, y) > 0) {
				collision.transform.GetComponent<Asteroid>().updateAsteroidHP(-shipSource.GetComponent<Structures>().getWeaponDamage(this.gameObject.name, "Hull", x, y));
				Manager.GetComponent<ManagerParticles>().printNotification(0, "- "+shipSource.GetComponent<Structures>().getWeaponDamage(this.gameObject.name, "Hull", x, y).ToString(), new Vector3(collision.contacts[0].point.x, 100, collision.contacts[0].point.z), adjustColorBrightness(Manager.GetComponent<ManagerResources>().asteroidDefaultColor, .7f));
			}
				
		}
		
		// hit ships
		
		// projectiles
		else if(collision.transform.parent.gameObject != shipSource) {

			// needs to before the shield since the projectile is destroyed if the shield isHit function is called before

			// update direct structure
			if(shipSource.GetComponent<Structures>().getWeaponDamage(this.gameObject.name, "Shield", x, y) > 0) {
				collision.transform.parent.GetComponent<Structures>().updateShieldHP(-shipSource.GetComponent<Structures>().getWeaponDamage(this.gameObject.name, "Shield", x, y));
				Manager.GetComponent<ManagerParticles>().printNotification(0, "- "+shipSource.GetComponent<Structures>().getWeaponDamage(this.gameObject.name, "Shield", x, y).ToString(), new Vector3(collision.contacts[0].point.x, 10, collision.contacts[0].point.z), collision.transform.parent.GetComponent<Structures>().structure[0].structureShieldModeColor);

				// set enemy to hostile
				if(collision.transform.parent.name == "EnemyShip" && ManagerEncounters.enemyHostile == false) {
					Manager.GetComponent<ManagerEncounters>().setEnemyToHostile();
				}
			}

			// launch respective effect from shield
			IHittable effect = collision.collider.gameObject.GetComponent(typeof(IHittable)) as IHittable;

			// printing from this position so the effect is triggered
			if(effect != null && gameObject.activeSelf) {

				lifetime = 1.25f;
				shotSpeed = 3.0f;
				impactSize = 1.0f;
				impactVolume = 1.0f;

				if(gameObject.name == "SLaser") {
					impactSize = 1.0f;
					impactVolume = 0.8f;
				} else if(gameObject.name == "STorpedo") {
					impactSize = 1.5f;
					lifetime = 2.0f;
					impactVolume = 1.2f;
				} else if(gameObject.name == "SRocket") {
					impactSize = 1.0f;
				} else if(gameObject.name == "SChaingun") {
					impactSize = 0.75f;
					lifetime = 0.7f;
				} else if(gameObject.name == "SRailgun") {
					impactSize = 2.0f;
					lifetime = 1.75f;
					impactVolume = 1.3f;
				} else if(gameObject.name == "SMiningLaser") {
					impactSize = 0.66f;
					lifetime = 0.66f;
					impactVolume = 0.5f;
				}
				// adjust stuff for shield size
				shieldSize = collision.transform.localScale.x;
				intensity = shieldSize * 4;
				// Impact radius shrinks with a larger shield so the splash looks the same size on
				// screen. Example: scale 2 and size 1 gives 1/4 = 0.25, intensity 8.
				radius = 1/(2*shieldSize) * impactSize;

				effect.Add(collision.contacts[0].point, intensity, radius, lifetime, shotSpeed);
				hitObject(collision.contacts[0].point, true);
				if(gameObject.name == "STorpedo") {
					Manager.GetComponent<ManagerAudio>().playSoundLargeExplosion(collision.contacts[0].point);
				} else if(gameObject.name == "SRocket") {
					Manager.GetComponent<ManagerAudio>().playSoundSmallExplosion(collision.contacts[0].point);
				} else {
					Manager.GetComponent<ManagerAudio>().playSoundShieldImpact(collision.contacts[0].point, impactVolume);
				}

			}  else { 
				print ("null: collider doesn't have shield effect");
			}

		}

	}

	// control the shoot action of the rail gun
	public void fireRail () {
		if(Manager == null) {
			Manager = GameObject.Find ("Manager");
		}

		// start above structure
		start = new Vector3(transform.position.x + shipSource.transform.position.x, 215.0f, transform.position.z + (shipSource.transform.position.z-1));

		// whatever point is the mouse position, will be corrected by raytest
		end = new Vector3(target.x, 215.0f, target.z);

		RaycastHit hit;
		// Any hit on the rail mask moves the shot there; the crew and tile branch below only runs
		// when the line reaches no collider.
		if(Physics.Linecast(start, end, out hit, maskRailRay.value)) {
			target = hit.point;
			transform.position = target;
		}

		// can destroy resources, structures, crew, or nothing

		else if(isRail){

			// target is hit point
			if(hitCrew() == true) {
				if(passAccuracyCheck("rail crew check") == true) {
					damageCrew();
					hitObject(target, true);
				} else {
					printMiss();
				}
			} else if (hitTileOrStructure() == true) {
				if(passAccuracyCheck("rail tile check") == true) {
					hitObject(target, true);
					damageTarget((int)target.x, (int)target.z, shipSource, false);
					damageDirectNeighbours((int)target.x, (int)target.z, shipSource);
				} else {
					printMiss();
				}
			}
		}

		// nothing hit
		else if (isRail) {

			Manager.GetComponent<ManagerParticles>().printNotification(0, Manager.GetComponent<ManagerOptions>().languageList[619], new Vector3(transform.position.x, 10, transform.position.z), Color.white);
	
			// need to get a new end because the mouse position is an actual mouse input on the screen with a z of 0 which can make line super short in most cases
			target = target - (transform.right * 200.0f);
			end = new Vector3(target.x, 215.0f, target.z);
			
			if(Physics.Linecast(start, end, out hit, maskRailRay.value)) {
				target = hit.point;
				transform.position = target;
			} else {
				target = end;

			}
		} 

		GetComponent<LineRenderer>().SetPosition(0, new Vector3(start.x,225, start.z));
		if(isRail) {
			GetComponent<LineRenderer>().SetPosition(1, new Vector3(target.x, 250, target.z));
		}

		// rail color
		if(isRail) {
			c1 = Color.white;
			c2 = shipSource.GetComponent<Structures>().structure[0].structureRailgunModeColor;

			// use fading effect independent of fuel particle animation
			StartCoroutine(lerpRailColor1(0, c1, 1.0f));
			StartCoroutine(lerpRailColor2(0.25f, c2, 1.0f));

			// remote end particle
			Manager.GetComponent<ManagerParticles>().stopParticleRemotely(this.gameObject, 2);
		}


	}

	// control the shoot action of the mining laser (reduced damage rail gun + faster repetition + special target effects)
	public void fireMiningLaser () {

		// mining laser color
		hitResourceMetalColor = Manager.GetComponent<ManagerResources>().resourceMetal;
		hitResourceGoldColor = Manager.GetComponent<ManagerResources>().resourceGold;
		hitResourceSiliconColor = Manager.GetComponent<ManagerResources>().resourceSilicon;
		hitResourceIceColor = Manager.GetComponent<ManagerResources>().resourceWater;
		hitResourceAsteroidColor = Manager.GetComponent<ManagerResources>().asteroidDefaultColor;

		// particles
		PoolingSystem pS = PoolingSystem.Instance;
		miningMuzzle = pS.InstantiateAPS("SmallMiningMuzzle", new Vector3(transform.position.x, 150, transform.position.z), Quaternion.Euler(90,270,0), gameObject);
		miningLaserColor = shipSource.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor;
		miningMuzzle.GetComponent<ParticleSystem>().startColor = miningLaserColor;

		StartCoroutine(updateMiningLaserMode(0.3f));
		StartCoroutine(updateMiningLineRenderer(0.008f));

		mining = startMining(miningRepeat);
		StartCoroutine(mining);
	}

	// start above structure
	IEnumerator updateMiningLineRenderer (float repeat) {

		while(gameObject.activeSelf) {
			
			// update position
			start = new Vector3(transform.position.x + shipSource.transform.position.x, 215.0f, transform.position.z + (shipSource.transform.position.z-1));

			mousePosMining = new Vector3(Camera.main.ScreenToWorldPoint (Input.mousePosition).x, 215.0f, Camera.main.ScreenToWorldPoint (Input.mousePosition).z);
			// The beam is clamped to miningLength. Example: length 10 with the mouse 25 units away
			// gives the unit direction times 10 from the start.
			if(Vector3.Distance(start, mousePosMining) <=  shipSource.GetComponent<Structures>().structure[0].miningLength) {
				end = mousePosMining;
			} else {
				end = shipSource.GetComponent<Structures>().structure[0].miningLength * Vector3.Normalize(mousePosMining - start) + start;
			}
			
			RaycastHit hit;
			if(Physics.Linecast(start, end, out hit, maskRailRay.value)) {

				// get target
				target = hit.point;

				// check if it is the old ore
				if(ore != null && hit.transform != ore.transform) {
					resetOreToNull();
				}
				
				// check if it is an asteroid and if we have fire some stuff there
				if (hit.transform.name.Substring(0, 8) == "Asteroid") {
					ore = hit.transform;
					
					if(miningLaserIsCurrentlyHitting != "Metal" && hit.transform.GetComponent<Asteroid>().isMetal == true) {
						miningLaserIsCurrentlyHitting = "Metal";
						setMiningBeamColor();
					} else if(miningLaserIsCurrentlyHitting != "Gold" && hit.transform.GetComponent<Asteroid>().isGold == true) {
						miningLaserIsCurrentlyHitting = "Gold";
						setMiningBeamColor();
					} else if(miningLaserIsCurrentlyHitting != "Silicon" && hit.transform.GetComponent<Asteroid>().isSilicon == true) {
						miningLaserIsCurrentlyHitting = "Silicon";
						setMiningBeamColor();
					} else if(miningLaserIsCurrentlyHitting != "Ice" && hit.transform.GetComponent<Asteroid>().isIce == true) {
						miningLaserIsCurrentlyHitting = "Ice";
						setMiningBeamColor();
					} else if(!hit.transform.GetComponent<Asteroid>().isMetal && !hit.transform.GetComponent<Asteroid>().isGold && !hit.transform.GetComponent<Asteroid>().isSilicon && !hit.transform.GetComponent<Asteroid>().isIce && miningLaserIsCurrentlyHitting != "PlainAsteroid") {
						miningLaserIsCurrentlyHitting = "PlainAsteroid";
						setMiningBeamColor();
					}

					// make sound
					if(!ManagerOptions.paused) {
						hit.transform.gameObject.GetComponent<Asteroid>().createMiningSound();
					}

				} else if (hit.transform.parent.gameObject != shipSource) {
					
					// shield impact for eyecandy played only once every couple of ticks
					if(miningCounterToPlayShieldImpact == 0) {

						// the mining laser has no projectile collision, so the shield impact is launched here from the raycast hit
						IHittable effect = hit.collider.gameObject.GetComponent(typeof(IHittable)) as IHittable;

						if(effect != null && gameObject.activeSelf) {

							shotSpeed = 1.0f;
							impactSize = 0.2f;
							lifetime = 0.5f;
							
							// adjust stuff for shield size
							shieldSize = hit.transform.localScale.x;
							intensity = shieldSize * 10;
							radius = 1/(2*shieldSize) * impactSize;
							
							effect.Add(hit.point, intensity, radius, lifetime, shotSpeed);

						}  else { 
							print ("null: collider doesn't have shield effect");
						}

						// set ore to null
						if(ore != null) {
							resetOreToNull();
						}

						// reset the mining color to off
						if(miningLaserIsCurrentlyHitting != "Nothing") {
							miningLaserIsCurrentlyHitting = "Nothing";
							setMiningBeamColor();
						}


					}

					// reset counter
					miningCounterToPlayShieldImpact++;
					if(miningCounterToPlayShieldImpact > 5) {
						miningCounterToPlayShieldImpact = 0;
					}

				} else {
					// set ore to null
					if(ore != null) {
						resetOreToNull();
					}

					// reset the mining color to off
					if(miningLaserIsCurrentlyHitting != "Nothing") {
						miningLaserIsCurrentlyHitting = "Nothing";
						setMiningBeamColor();
					}
					miningCounterToPlayShieldImpact = 0;
				}

				// start mining impact
				if(miningImpact == null) {
					PoolingSystem pS = PoolingSystem.Instance;

					// reload misc position in case it does not exist
					if(MiscParticles == null) {
						MiscParticles = GameObject.Find ("MiscParticles");
					}

					miningImpact = pS.InstantiateAPS("SmallMiningLaserImpact", new Vector3(target.x, target.y + 50, target.z), Quaternion.Euler(-90,0,0), MiscParticles);
					miningImpact.GetComponent<ParticleSystem>().startColor = shipSource.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor;

					// secondary particle
					miningImpact.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = shipSource.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor;
					miningImpact.transform.GetChild(1).GetComponent<ParticleSystem>().startColor = shipSource.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor;

					setMiningBeamColor();
				} else if (miningImpact != null) {
					miningImpact.transform.position = new Vector3(target.x, target.y + 50, target.z);	
				}

			} else {

				// set ore to null
				target = end;
				if(ore != null) {
					resetOreToNull();
				}

				// start mining impact
				if(miningImpact == null) {
					PoolingSystem pS = PoolingSystem.Instance;

					// reload misc position in case it does not exist
					if(MiscParticles == null) {
						MiscParticles = GameObject.Find ("MiscParticles");
					}

					miningImpact = pS.InstantiateAPS("SmallMiningLaserImpact", new Vector3(target.x, target.y + 50, target.z), Quaternion.Euler(-90,0,0), MiscParticles);
					miningImpact.GetComponent<ParticleSystem>().startColor = shipSource.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor;

					// secondary particle
					miningImpact.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = shipSource.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor;
					miningImpact.transform.GetChild(1).GetComponent<ParticleSystem>().startColor = shipSource.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor;

					setMiningBeamColor();
				}
				miningImpact.transform.position = new Vector3(target.x, target.y + 50, target.z);
				miningCounterToPlayShieldImpact = 0;

				// reset the mining color to off
				if(miningLaserIsCurrentlyHitting != "Nothing") {
					miningLaserIsCurrentlyHitting = "Nothing";
					setMiningBeamColor();
				}
			}
			
			// update position
			if(!ManagerOptions.paused) {
				GetComponent<LineRenderer>().SetPosition(0, new Vector3(start.x, 225, start.z));
				GetComponent<LineRenderer>().SetPosition(1, new Vector3(target.x, 250, target.z));
			}

				// Ticks every 0.008 s while active; mining, mode and damage run on their own
				// slower coroutines.
				yield return new WaitForSeconds (repeat);

			}

	}

	// reset function
	private void resetOreToNull() {
		miningDamage = 0;
		if(ore != null) {
			// stop asteroid sound
			ore.GetComponent<Asteroid>().stopMiningSound();
			ore = null;
		}
	}

	// control the shoot effect of the mining laser
	IEnumerator updateMiningLaserMode (float repeat) {

		while(gameObject.activeSelf) {
			shipSource.GetComponent<Structures>().fireMiningLaser(x,y,false);
			yield return new WaitForSeconds (repeat);

		}
		
	}

	// control the mining ame
	IEnumerator startMining (float repeat) {
		
		// a bit of offset so mining so not synchonized
		yield return new WaitForSeconds (Random.Range (0.001f, 0.005f));
		
		// do it
		miningDamage = 0;
		while(gameObject.activeSelf) {
			
			// check if currently hit object is an asteroid and not null
			if(ore != null) {
				
				if(!ManagerOptions.paused) {
					ore.GetComponent<Asteroid>().createMiningSound();
				}

				if(miningLaserIsCurrentlyHitting == "Metal") {
					ore.GetComponent<Asteroid>().mineAsteroid ();
					// Ore pays 1 unit every second tick: the counter cycles 0, 1, 0 and pays on 0.
					// miningDamage is reset to 0 whenever the beam leaves the ore.
					if(miningDamage == 0) {
						Manager.GetComponent<ManagerResources>().updateResourceReserves("Metal", 1, shipSource, "mined metal");
						Manager.GetComponent<ManagerParticles>().printNotification(0, "+1", target, Manager.GetComponent<ManagerResources>().resourceMetal);
					} 
					miningDamage+=1;
					if(miningDamage == 2) {
						miningDamage = 0;
					}
					updateHeat(2);
					
				} else if(miningLaserIsCurrentlyHitting == "Gold") {
					ore.GetComponent<Asteroid>().mineAsteroid ();
					if(miningDamage == 0) {
						Manager.GetComponent<ManagerResources>().updateResourceReserves("Gold", 1, shipSource, "mined gold");
						Manager.GetComponent<ManagerParticles>().printNotification(0, "+1", target, Manager.GetComponent<ManagerResources>().resourceGold);
					}
					miningDamage+=1;
					if(miningDamage == 2) {
						miningDamage = 0;
					}
					updateHeat(2);
				} else if(miningLaserIsCurrentlyHitting == "Silicon") {
					ore.GetComponent<Asteroid>().mineAsteroid ();
					if(miningDamage == 0) {
						Manager.GetComponent<ManagerResources>().updateResourceReserves("Silicon", 1, shipSource, "mined silicon");
						Manager.GetComponent<ManagerParticles>().printNotification(0, "+1", target, Manager.GetComponent<ManagerResources>().resourceSilicon);
					}
					miningDamage+=1;
					if(miningDamage == 2) {
						miningDamage = 0;
					}
					updateHeat(2);
					
				} else if(miningLaserIsCurrentlyHitting == "Ice") {
					ore.GetComponent<Asteroid>().mineAsteroid ();
					if(miningDamage == 0) {
						Manager.GetComponent<ManagerResources>().updateResourceReserves("Water", 1, shipSource, "mined ice");
						Manager.GetComponent<ManagerParticles>().printNotification(0, "+1", target, Manager.GetComponent<ManagerResources>().resourceWater);
					}
					miningDamage+=1;
					if(miningDamage == 2) {
						miningDamage = 0;
					}
					updateHeat(2);
				} else {
					miningDamage++;
					// Plain rock loses 1 HP once the counter exceeds scale + 1. Example: scale 2
					// needs 4 ticks, about 2 s at 0.5 s each.
					if(miningDamage > (int)(ore.GetComponent<Asteroid>().returnScale() + 1)) {
						miningDamage = 0;
						if(ore.gameObject.activeSelf) {
							ore.GetComponent<Asteroid>().updateAsteroidHP(-1);
						}
					} 
					updateHeat(1);
				}


			}

			yield return new WaitForSeconds (repeat + Random.Range(0.01f, 0.09f));
			
		}

	}

	private void updateHeat (int amount) {
		// will punish other structures but not heavily, constantly damage tile you shoot you at
		shipSource.GetComponent<Structures>().updateHeatHP(amount);

		// Overheating is read from the player TileMap, and each tick over the limit costs the
		// laser's own tile 1 HP.
		if(TileMap.GetComponent<Structures>().structure[0].heatPoints > TileMap.GetComponent<Structures>().structure[0].heatPointsMax) {
			TileMap.GetComponent<Tiles>().updateTileHP(x,y,-1,true, true);
		}
	}

	public void destoryMiningLaser (string source) {

		if(miningImpact != null) {
			PoolingSystemExtensions.DestroyAPS(miningImpact);
			miningImpact = null;
		}
		if(miningMuzzle != null) {
			PoolingSystemExtensions.DestroyAPS(miningMuzzle);
			miningMuzzle = null;
		}
		if(ore != null) {
			resetOreToNull();
		}

		// end co routine
		StopCoroutine(mining);
		PoolingSystemExtensions.DestroyAPS(this.gameObject); 
	}
	
	public void setXY (int x1, int y1) {
		x = x1;
		y = y1;
	}
	
	private void setMiningBeamColor () {

		if(miningLaserIsCurrentlyHitting == "Metal") {
			hitOreHolder = hitResourceMetalColor;
			hitOreHolderSecondary = hitResourceMetalColor;
		} else if(miningLaserIsCurrentlyHitting == "Gold") {
			hitOreHolder = hitResourceGoldColor;
			hitOreHolderSecondary = hitResourceGoldColor;
		} else if(miningLaserIsCurrentlyHitting == "Silicon") {
			hitOreHolder = hitResourceSiliconColor;
			hitOreHolderSecondary = hitResourceSiliconColor;
		} else if(miningLaserIsCurrentlyHitting == "Ice") {
			hitOreHolder = hitResourceIceColor;
			hitOreHolderSecondary = hitResourceIceColor;
		} else if(miningLaserIsCurrentlyHitting == "PlainAsteroid") {
			hitOreHolder = hitResourceAsteroidColor;
			hitOreHolderSecondary = hitResourceAsteroidColor;
		} else {
			hitOreHolder = miningLaserColor;
			// When nothing is hit the secondary impact particle is cleared so only the laser
			// colour shows.
			hitOreHolderSecondary = Color.clear;
		}


		setColor();
	}
	
	private void setColor () {

		// color the muzzle effect, will mess a bit with color of muzzle flare effect but it's kinda cool
		GetComponent<LineRenderer>().SetColors(hitOreHolder, hitOreHolder);

		// configue particles for color
		if(miningMuzzle != null) {
			miningMuzzle.GetComponent<ParticleSystem>().startColor = hitOreHolder;
		}
		if(miningImpact != null) {
			miningImpact.GetComponent<ParticleSystem>().startColor = hitOreHolder;
			
			// secondary particle
			miningImpact.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = hitOreHolderSecondary;
			miningImpact.transform.GetChild(1).GetComponent<ParticleSystem>().startColor = hitOreHolder;
		}

		
	}

	// rail color 
	IEnumerator lerpRailColor1 (float delay, Color col, float overTime) {
		yield return new WaitForSeconds(delay);
		
		float ElapsedTime= 0;
		while (ElapsedTime < overTime) {
			ElapsedTime += Time.deltaTime;
			
			c1 = Color.Lerp(col, Color.clear, ElapsedTime / overTime);

			yield return null;
		}

	}

	// rail color 
	IEnumerator lerpRailColor2 (float delay, Color col, float overTime) {
		yield return new WaitForSeconds(delay);
		
		float ElapsedTime= 0;
		while (ElapsedTime < overTime) {
			ElapsedTime += Time.deltaTime;
			
			c2 = Color.Lerp(col, Color.clear, ElapsedTime / overTime);
			
			yield return null;
		}
		
	}

	// hit objects
	public void hitObject (Vector3 contact, bool hitShield) {

		// lift non shield impact objects to show they are 3d but not shield impact slides over a flat surface
		if(!hitShield) {
			contact = new Vector3(contact.x, contact.y + 20.0f, contact.z);
		}

		// fix height the same way as misc particles creation above
		if(isRail || isMiningLaser) {
			contact = new Vector3(target.x, target.y + 50, target.z);
		}

		// choose corresponding particle effect
		if(gameObject.name == "SLaser") {
			Manager.GetComponent<ManagerParticles>().startParticleRemotely ("SmallLaserImpactSparks", contact, 0, shipSource.GetComponent<Structures>().structure[0].structureLaserModeColor, 2.0f, MiscParticles);
		} else if(gameObject.name == "STorpedo") {
			Manager.GetComponent<ManagerParticles>().startParticleRemotely ("MediumExplosion", contact, 0, Color.clear, 2.0f, MiscParticles);
			Manager.GetComponent<ManagerAudio>().playSoundLargeExplosion(contact);
		} else if(gameObject.name == "SRocket") {
			Manager.GetComponent<ManagerParticles>().startParticleRemotely ("SmallExplosion", contact, 0, Color.clear, 2.0f, MiscParticles);
			Manager.GetComponent<ManagerAudio>().playSoundSmallExplosion(contact);
		} else if(gameObject.name == "SChaingun") {
			Manager.GetComponent<ManagerParticles>().startParticleRemotelyWithChild ("SmallChaingunImpactSparks", contact, 0, Color.white, 1.0f, 1, MiscParticles);
		} else if(isRail == true) {
			Manager.GetComponent<ManagerParticles>().startParticleRemotelyWithChild ("SmallRailImpact", contact, 0, shipSource.GetComponent<Structures>().structure[0].structureRailgunModeColor, 5.0f, 2, MiscParticles);
			Manager.GetComponent<ManagerAudio>().playSoundImpactWeapon("SRail", contact);
		} else if(isPlasma == true) {
			Manager.GetComponent<ManagerParticles>().startParticleRemotelyWithChild ("SmallPlasmaImpact", contact, 0, shipSource.GetComponent<Structures>().structure[0].structurePlasmaModeColor, 1.0f, 2, MiscParticles);
		} else if(isEMP == true) {
			Manager.GetComponent<ManagerParticles>().startParticleRemotelyWithChild ("SmallPlasmaImpact", contact, 0, shipSource.GetComponent<Structures>().structure[0].structureEMPModeColor, 1.0f, 2, MiscParticles);
		} else if(isMiningLaser) {
			
		} else {
			print ("called hit object but no effect loaded");
		}

		// audio
		if(!isMiningLaser && !isMissile) {
			Manager.GetComponent<ManagerAudio>().playSoundImpactWeapon(this.gameObject.name, contact);
		}
		
		// remove particle remotely
		if(!isRail && !isMiningLaser) {
			Manager.GetComponent<ManagerParticles>().stopParticleRemotely(this.gameObject, 0);
		}

	}

	// calculate if the target is a structure
	public bool hitTileOrStructure () {
		if(shipSource.name == "TileMap") {
			// For player shots, the target is converted to enemy-local coordinates and must fall
			// within 0..117 on both axes before indexing the enemy tile array below.
			if((target.x-EnemyShip.transform.position.x) < 0  || (target.x-EnemyShip.transform.position.x) > 117 || (target.z-(EnemyShip.transform.position.z-1)) < 0 || (target.z-(EnemyShip.transform.position.z-1)) > 117) {
				return false;
			}
		}

		// Enemy shots index the player TileMap directly with world coordinates, so the player grid
		// is assumed to sit at the world origin.
		if((shipSource.name == "EnemyShip" && (TileMap.GetComponent<Tiles>().tiles[(int)target.x,(int)target.z].structureType != null || TileMap.GetComponent<Tiles>().tiles[(int)target.x,(int)target.z].tileType != null))) {
			return true;
		}
		if(shipSource.name == "TileMap" && Manager.GetComponent<ManagerEncounters>().enemyShipActive && (EnemyShip.GetComponent<Tiles>().tiles[(int)(target.x-EnemyShip.transform.position.x),(int)(target.z-(EnemyShip.transform.position.z-1))].structureType != null || EnemyShip.GetComponent<Tiles>().tiles[(int)(target.x-EnemyShip.transform.position.x),(int)(target.z-(EnemyShip.transform.position.z-1))].tileType != null)) {
			// Hitting an enemy tile turns a peaceful encounter hostile, the same as a shield or
			// crew hit.
			if(ManagerEncounters.enemyHostile == false) {
				Manager.GetComponent<ManagerEncounters>().setEnemyToHostile ();
			}
			return true;
		}
		return false;
	}

	// calculate if the target is crew
	public bool hitCrew () {

		// calculate whether crew or structure gets hit
		Vector3 end1 = target;
		Vector3 end2 = new Vector3(target.x, -1, target.z);
		RaycastHit hit;
		// Casts straight down from the target to y = -1 against the crew mask; the first crew hit
		// wins and is cached for damageCrew.
		if(Physics.Linecast(end1, end2, out hit, maskHitCrewRay.value)) {
			// can't hit crew in airlock
			// can't hit dead crew because they are in corpse storage
			if(hit.transform.parent.gameObject.GetComponent<AI>().aiTask != "Airlock") {
				if(hit.transform.parent.gameObject.GetComponent<AI>().isDead == false) {
					hitCrewCache = hit.transform.parent.gameObject;
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		} else {
			return false;
		}

	}

	// damage crew 
	private void damageCrew () {

		// target is person projectile crew 
		hitCrewCache.GetComponent<AI>().updateHealth(-shipSource.GetComponent<Structures>().getWeaponDamage(this.gameObject.name, "Crew", x, y), true, true);

		// indicate damage
		if(shipSource.GetComponent<Structures>().getWeaponDamage(this.gameObject.name, "Crew", x, y) > 0) {
			Manager.GetComponent<ManagerParticles>().printNotification(0, "- "+shipSource.GetComponent<Structures>().getWeaponDamage(this.gameObject.name, "Crew", x, y).ToString(), new Vector3(hitCrewCache.transform.position.x,10,hitCrewCache.transform.position.z), hitCrewCache.GetComponent<AI>().bodyColorAI);
		}

		// set enemy to hostile, might be paralintuitive because it takes the reference to crew but actually crew is indepenent of the ships but they have the reference to the ship in order to know if its hostile or not
		if(hitCrewCache.GetComponent<AI>().myShip.name == "EnemyShip" && ManagerEncounters.enemyHostile == false) {
			Manager.GetComponent<ManagerEncounters>().setEnemyToHostile ();
		}
	}
	
	// damage structures (if crew was not hit)
	private void damageTarget (int x, int y, GameObject ship, bool neighbour) {

		// convert coordinates if needed
		if(neighbour == false && ship.name == "TileMap") {
			ship = EnemyShip;
			x -= (int)EnemyShip.transform.position.x;
			// Enemy tile grid origin is offset by one on z, matching the -1 used in
			// hitTileOrStructure and fireRail.
			y -= (int)EnemyShip.transform.position.z - 1;
		} else if(ship.name == "TileMap") {
			ship = EnemyShip;
		} else {
			ship = TileMap;
		}

		// if it has structure, set coordinates to first structure part to always hit that instead of only one (do it here so neighbours can be hit when part of a structure rather than center coordinates)
		if(ship.GetComponent<Tiles>().tiles[x,y].structureParts.Count > 0) {
			// x is overwritten before y reads tiles[x,y], so y comes from the structureParts list
			// of the new x tile, not the originally hit one.
			x = (int)ship.GetComponent<Tiles>().tiles[x,y].structureParts[0].x;
			y = (int)ship.GetComponent<Tiles>().tiles[x,y].structureParts[0].y;
		}

		if(ship.GetComponent<Tiles>().tiles[x,y].structureType != null || (ship.GetComponent<Tiles>().tiles[x,y].tileType != null && shipSource.GetComponent<Structures>().getWeaponDamage(this.gameObject.name, "Hull", this.x, this.y) > 0)) {

			// damage adjustment for neighbour
			int damageAdjustment = shipSource.GetComponent<Structures>().getWeaponDamage(this.gameObject.name, "Hull", this.x, this.y);
			if(neighbour == true) {
				// Splash damage is a quarter of hull damage rounded up, so any positive damage
				// gives at least 1. Example: 5 becomes ceil(1.25) = 2.
				damageAdjustment = Mathf.CeilToInt(shipSource.GetComponent<Structures>().getWeaponDamage(this.gameObject.name, "Hull", this.x, this.y) * 0.25f);
			}



			// just for indicator
			if(ship.GetComponent<Tiles>().tiles[x,y].structureParts.Count > 0 && ship.GetComponent<Tiles>().tiles[x,y].tileType != "HullCorner") {
				Manager.GetComponent<ManagerParticles>().printNotification(0, "- "+damageAdjustment.ToString(), Manager.GetComponent<ManagerParticles>().getCenterVectorOfStructure(x,y,ship), ship.GetComponent<Tiles>().tiles[x,y].structureColor);
			} else {
				Manager.GetComponent<ManagerParticles>().printNotification(0, "- "+damageAdjustment.ToString(), Manager.GetComponent<ManagerParticles>().getCenterVectorOfStructure(x,y,ship), ship.GetComponent<Tiles>().tiles[x,y].tileColor);
			}

			ship.GetComponent<Tiles>().updateTileHP(x,y,-damageAdjustment, true, true);
		} 

		if(ship.GetComponent<Tiles>().tiles[x,y].tileType == "Floor") {
			// Int Random.Range(1, 101) gives 1..100, so missiles start a fire about 30% of the
			// time and rockets about 50%.
			if(isMissile && Random.Range(1, 101) > 70 || (isRocket && Random.Range(1, 101) > 50)) {
				string particleSize = "Small";
				if(gameObject.name == "STorpedo") {
					particleSize = "Large";
				}

				if(ship.GetComponent<Tiles>().tiles[x,y].structureParts.Count > 1) {
					// The int upper bound is exclusive, so the last structure part is never chosen
					// here.
					Vector2 currentChildItem = (Vector2)ship.GetComponent<Tiles>().tiles[x,y].structureParts[Random.Range(0, ship.GetComponent<Tiles>().tiles[x,y].structureParts.Count-1)];
					ship.GetComponent<Tiles>().startFire((int)currentChildItem.x,(int)currentChildItem.y, particleSize);
				} else {
					ship.GetComponent<Tiles>().startFire((int)x,(int)y, particleSize);
				}
			}
		}

		// camera is only activated on center of structure / tile hit because there is still damage to floor even if structure part is in streamlined part
		if(neighbour == false) {
			Camera.main.GetComponent<ManagerCamera>().shakeCamera(0.05f, 0.5f, ship);
		}

	}

	// if misseles select these for damage
	private void damageDirectNeighbours (int x, int y, GameObject ship) {

		// convert coordinates if needed
		if(ship.name == "TileMap") {
			ship = EnemyShip;
			x -= (int)EnemyShip.transform.position.x;
			y -= (int)EnemyShip.transform.position.z - 1;
		} else {
			ship = TileMap;
		}

		// only torpedo
		if(this.gameObject.name == "STorpedo") {
			// Reads tiles at x-1, x+1, y-1 and y+1 with no bounds check, so a hit on a grid edge
			// indexes outside the array.
			if((ship.GetComponent<Tiles>().tiles[x-1,y].structureType != null || ship.GetComponent<Tiles>().tiles[x-1,y].tileType != null)) {
				damageTarget(x-1,y, shipSource, true);
			}
			if((ship.GetComponent<Tiles>().tiles[x+1,y].structureType != null || ship.GetComponent<Tiles>().tiles[x+1,y].tileType != null)) {
				damageTarget(x+1,y, shipSource, true);
			}
			if((ship.GetComponent<Tiles>().tiles[x,y-1].structureType != null || ship.GetComponent<Tiles>().tiles[x,y-1].tileType != null)) {
				damageTarget(x,y-1, shipSource, true);
			}
			if((ship.GetComponent<Tiles>().tiles[x,y+1].structureType != null || ship.GetComponent<Tiles>().tiles[x,y+1].tileType != null)) {
				damageTarget(x,y+1, shipSource, true);
			}
		}
	}

	private bool passAccuracyCheck (string source) {
		// method to decide if a projectile hits the target or misses
		// accuracy
		random1 = Random.Range(1,11);

		random2 = 0;
		
		// only use bridge
		accuracy = shipSource.GetComponent<Structures>().structure[0].shipAccuracy;
		// Evasion is taken from the opposing ship: player shots use the enemy's, enemy shots the
		// player's.
		if(shipSource.name == "TileMap") {
			evade = EnemyShip.GetComponent<Structures>().structure[0].shipEvade;
		} else {
			evade = TileMap.GetComponent<Structures>().structure[0].shipEvade;
		}
		print (random1 + accuracy + "(" + random1 +  "+" + accuracy + ")" + " vs " +  (random2 + evade) + "(" +  evade + ")");
		
		// hit if the roll plus accuracy reaches the evasion, or on a roll of 10
		if(random1 + accuracy >= random2 + evade || random1 == 10) {
			return true; 
		} else {
			return false;
		}
	}

	public Transform returnOre () {
		return ore;
	}

	private Color adjustColorTransparency (Color color, float trans) {
		return new Color (color.r, color.g, color.b, trans);
	}
	/// <summary>
	/// Scales RGB by the factor and forces full opacity. Example: 0.7 darkens each channel to 70%.
	/// </summary>
	private Color adjustColorBrightness (Color color, float trans) {
		return new Color (color.r * trans, color.g * trans, color.b * trans, 1.0f);
	}

}
