/*
 * Moves and animates a planet object once startPlanetMovement is called. Three coroutines run
 * while the GameObject is active: one slides it backwards along its forward axis and spins its
 * first child, one spins that child again, and one writes cloud and city settings into the
 * material of that child's first child. All three read the shared paused flag, so setting it halts
 * spinning, drift and material updates without ending the loops. Drift is paced in scaled time,
 * while the spin and material loops wait on real time and keep ticking when Time.timeScale
 * changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
public class PlanetParent : MonoBehaviour
{
    //Variables
	public bool paused;
    public float CloudMovementSpeed;
    public float CloudRotationSpeed;
    public float PlanetParentRadius;
    public Vector3 spawnPosition;
    public int RPColor;
    /// <summary>
    /// Degrees about the Y axis added to child 0 each time a spin step runs; it is zero until
    /// startPlanetMovement sets it.
    /// </summary>
    private float RotationSpeed; //developer adjust this to change the planet rotation speed
    private float PlanetVelocity = 0.5f; //developer adjust this to change the planet vertical (or horizontal :P) movement speed
	
    //Planet Generator Variables
	
	//Variables for Parenting
	public float LandMassPercentage;
	public Color AtmoColor;
	public Color CloudColor;
	public Color gck1_0;
	public Color gck1_1;
	public Color gck1_2;
	public Color gck1_3;
	public Color gck2_0;
	public Color gck2_1;
	public float perlin_frequency;
	public float perlin_lacunarity;
	public float perlin_gain;
	public bool GenerateClouds;
	public bool GenerateCities;

    /// <summary>
    /// Direction of the cloud frequency sweep: true while rising, false while falling.
    /// </summary>
    private bool CloudMorph = true;
    private float tempFrequency;
    private float tempRotation;
 
    /// <summary>
    /// Has to be called before the planet moves, since nothing here starts the coroutines.
    /// </summary>
    public void startPlanetMovement()
    {
        StartCoroutine(movePlanet(0.0166f)); //medm value. updates 60 times per second. syncs with Update()
        StartCoroutine(rotatePlanet(0.01f)); //high value
        StartCoroutine(animatePlanet(0.033f)); //low value.
        // Rounds to three decimals, e.g. 0.01537 * 1000 = 15.37, rounds to 15, then / 1000 gives
        // 0.015.
        RotationSpeed = Mathf.Round(Random.Range(0.01f, 0.02f) * 1000f) / 1000f;
    }


    IEnumerator movePlanet(float delay)
    {
        while (this.gameObject.activeSelf)
        {
            if (!paused)
            {
                // Skips the Rotate call when the speed is exactly zero, as it is before
                // startPlanetMovement assigns it.
                if (RotationSpeed > 0f || RotationSpeed < 0f)
                {
                    gameObject.transform.GetChild(0).transform.Rotate(0, RotationSpeed, 0);
                }
                // Moves against the forward axis at PlanetVelocity units per second, scaled by
                // deltaTime.
                this.transform.position -= this.transform.forward * Time.deltaTime * PlanetVelocity;
            }
            // Runs even while paused, so a planet already outside the x range -150 to 260 or the z
            // range -150 to 550 still has DestroyAPS called on it.
            if (this.transform.position.x > 260 || this.transform.position.x < -150 || this.transform.position.z > 550 || this.transform.position.z < -150)
            {
                gameObject.DestroyAPS();
            }
            // WaitForSeconds follows scaled time, unlike the real-time waits in the other loops.
            yield return new WaitForSeconds(delay);
        }
    }

    IEnumerator rotatePlanet(float delay)
    {
        while (this.gameObject.activeSelf)
        {
            if (!paused)
            {
                if (RotationSpeed > 0f || RotationSpeed < 0f)
                {
                    gameObject.transform.GetChild(0).transform.Rotate(0, RotationSpeed, 0);
                }
            }

            // Yielding a nested coroutine resumes this loop only after the real-time wait
            // finishes.
            yield return StartCoroutine(WaitForRealSeconds(delay));
        }
    }

    IEnumerator animatePlanet(float delay)
    {
    	while (this.gameObject.activeSelf)
    	{
            if (!paused)
            {
                if (GenerateClouds)
                {
                    // Every GetChild(0).GetChild(0) lookup expects that hierarchy with a Renderer
                    // on it.
                    gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_isClouds", 1f);
                    //Move Texture Position of the Clouds
                    tempFrequency = gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material.GetFloat("_CloudFrequency");
                    tempRotation = gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material.GetFloat("_CloudRotation");

                    // The material value grows by CloudRotationSpeed / 1000 per tick, e.g. 5 gives
                    // 0.005 every 0.033 s.
                    tempRotation += (CloudRotationSpeed / 1000);
                    gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_CloudRotation", tempRotation);

                    // The frequency ping-pongs: it rises until it passes 5.0, then falls until it
                    // drops below 2.0, and the 5.5 and 1.5 limits stop it moving further.
                    if (tempFrequency < 5.5f && CloudMorph == true)
                    {
                        if (!paused)
                        {
                            tempFrequency += (CloudMovementSpeed / 1000);
                            gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_CloudFrequency", tempFrequency);
                        }

                        // With CloudMovementSpeed 10, each step is 0.01, so a sweep from 2.0 to
                        // 5.0 takes about 300 ticks.
                        if (tempFrequency > 5.0f)
                        {
                            CloudMorph = false;
                        }
                    }
                    else if (tempFrequency > 1.5f && CloudMorph == false)
                    {
                        if (!paused)
                        {
                            tempFrequency -= (CloudMovementSpeed / 1000);
                            gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_CloudFrequency", tempFrequency);
                        }

                        if (tempFrequency < 2.0f)
                        {
                            CloudMorph = true;
                        }

                    }

                }
                else
                {
                    gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_isClouds", 0f);
                }

                // The city flag is written on every tick, so changing GenerateCities takes effect
                // on the next tick.
                if (GenerateCities)
                {
                    gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_isCities", 1f);
                }
                else
                {
                    gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_isCities", 0f);
                }
            }



            yield return StartCoroutine(WaitForRealSeconds(delay));
    	}
    }

    /// <summary>
    /// Uses realtimeSinceStartup so the wait ignores Time.timeScale, and it yields at least one
    /// frame per call.
    /// </summary>
    IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }
    
}
