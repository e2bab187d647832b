/*
 * Plain data holder for one projectile: position, three rotation floats, source ship name, type
 * string, heading flags, timing values and target vectors.
 */
using UnityEngine;

public class ProjectileInfo
{
    public Vector3 location;
    public float rotationX;
    public float rotationY;
    public float rotationZ;
    public string shipSource;
    public string type;
    public bool headingToTarget;
    public bool headingToPreTarget;
    public float fuseTime;
    public float timeToTarget;
    public float timer;
    public Vector3 target;
    public Vector3 targetCache;
    public Vector3 spawnLocation;
}
