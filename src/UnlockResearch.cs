using UnityEngine;

/// <summary>
/// Sits on the research overlay of a locked build button. researchItem is the structure type it
/// unlocks and researchClass the research field that pays for it, e.g. "engineer".
/// </summary>
public class UnlockResearch : MonoBehaviour {

	public string researchClass;
	public string researchItem;
}
