/*
 * Plain data holder for a planet's settings: spawn position, colour index, cloud and body motion
 * values, land mass percentage, atmosphere and cloud colours, the gck colour fields, the perlin_
 * noise values and the cloud and city toggles.
 */
using UnityEngine;

public class PlanetInfo
{
    public Vector3 spawnPosition;
    public int RPColor;
    public float CloudMovementSpeed;
    public float CloudRotationSpeed;
    public float PlanetParentRadius;
    public float PlanetVelocity;
    public float RotationSpeed;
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
}
