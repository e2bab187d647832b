/*
 * Data holder with no logic: an index plus twenty separate lists of Vector3 positions, each
 * presumably an asteroid field layout. Other components read and write them directly as public
 * fields, and any list can be left empty. The component does no validation, so listIndex is not
 * checked against the lists here.
 */
using System.Collections.Generic;
using UnityEngine;

public class AsteroidFieldLists : MonoBehaviour
{
    /// <summary>
    /// Plain public int; nothing in this class reads it or ties it to a particular list.
    /// </summary>
    public int listIndex;
    public List<Vector3> asteroidField1 = new List<Vector3>();
    public List<Vector3> asteroidField2 = new List<Vector3>();
    public List<Vector3> asteroidField3 = new List<Vector3>();
    public List<Vector3> asteroidField4 = new List<Vector3>();
    public List<Vector3> asteroidField5 = new List<Vector3>();
    public List<Vector3> asteroidField6 = new List<Vector3>();
    public List<Vector3> asteroidField7 = new List<Vector3>();
    public List<Vector3> asteroidField8 = new List<Vector3>();
    public List<Vector3> asteroidField9 = new List<Vector3>();
    public List<Vector3> asteroidField10 = new List<Vector3>();
    public List<Vector3> asteroidField11 = new List<Vector3>();
    public List<Vector3> asteroidField12 = new List<Vector3>();
    public List<Vector3> asteroidField13 = new List<Vector3>();
    public List<Vector3> asteroidField14 = new List<Vector3>();
    public List<Vector3> asteroidField15 = new List<Vector3>();
    public List<Vector3> asteroidField16 = new List<Vector3>();
    public List<Vector3> asteroidField17 = new List<Vector3>();
    public List<Vector3> asteroidField18 = new List<Vector3>();
    public List<Vector3> asteroidField19 = new List<Vector3>();
    public List<Vector3> asteroidField20 = new List<Vector3>();
}
