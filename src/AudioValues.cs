/*
 * Holds a volume percentage and integer x, y coordinates.
 */
using UnityEngine;

public class AudioValues : MonoBehaviour
{
    public float volumePercentage;
    public int x;
    public int y;

}
