/*
 * Plain data holder for a star's integer type, velocity, size and position.
 */
using UnityEngine;

public class StarInfo
{
    public int type;
    public float velocity;
    public float size;
    public Vector3 position;
}
