/*
 * Plain data holder for one asteroid's position, scale, type string and direction.
 */
using UnityEngine;

public class AsteroidInfo
{
    public Vector3 location;
    public float scale;
    public string type;
    public Vector3 direction;
}
