/*
 * Holds a reference from a crew UI panel to its crew GameObject.
 */
using UnityEngine;

public class CrewPanelInfo : MonoBehaviour {

	public GameObject crew;
}
