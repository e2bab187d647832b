using UnityEngine;
using System.Collections;

/// <summary>
/// A star passing the ship in the background: drifts along -forward at velocity units per second
/// unless paused, carries its looping sound on speaker, and hands itself back to the pool through
/// destroyStar once it leaves the play box. The stars' counterpart of PlanetParent.
/// </summary>
public class StarParent : MonoBehaviour
{
    public int type; // 0 yellow, 1 red, 2 blue
    public bool paused;
    public float velocity;
    // The pooled AudioSource playing this star's loop; ManagerAudio sets and clears it.
    public GameObject speaker;
    private GameObject Manager;

    /// <summary>
    /// Call once per activation, as PlanetParent.startPlanetMovement.
    /// </summary>
    public void startStarMovement()
    {
        StartCoroutine(moveStar(0.0166f)); //updates 60 times per second
    }

    IEnumerator moveStar(float delay)
    {
        while (this.gameObject.activeSelf)
        {
            if (!paused)
            {
                // Scaled by deltaTime, so drift stays at velocity units per second whatever the
                // delay is. The speaker is a child and moves along.
                this.transform.position -= this.transform.forward * Time.deltaTime * velocity;
            }
            // The same box as the planets: leaving it ends the star, even while paused.
            if (this.transform.position.x > 260 || this.transform.position.x < -150 || this.transform.position.z > 550 || this.transform.position.z < -150)
            {
                destroyStar();
            }
            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Stops the star's sound if it still has one, then returns the star to the pool. Safe on a
    /// star that is already back in the pool.
    /// </summary>
    public void destroyStar()
    {
        if (speaker != null)
        {
            if (Manager == null)
            {
                Manager = GameObject.Find("Manager");
            }
            Manager.GetComponent<ManagerAudio>().stopStarSound(gameObject);
        }
        gameObject.DestroyAPS();
    }
}
