/*
 * Runs one burning tile at (x, y) on a ship. Two coroutines start whenever the object is enabled.
 * One increments the tile's fire every 8 s after a random 2–8 s delay. The other tries to spread
 * it every 6 s.
 */
using UnityEngine;
using System.Collections;

public class Fire : MonoBehaviour {

    public int x;
    public int y;
    public GameObject ship;
    
    int position;


    void OnEnable () {
    	StartCoroutine(updateFire(Random.Range(2f, 8f), 8));
    	StartCoroutine(chanceToSpread(4.5f, 6));
    }
    
    IEnumerator updateFire(float delay, float repeat) {
    	yield return new WaitForSeconds(delay);
		while (gameObject.activeSelf) {
	        // Fire only grows while the tile's fireValue is positive.
	        if (ship.GetComponent<Tiles>().tiles[x,y].fireValue > 0) {
	                ship.GetComponent<Tiles>().incrementFire(x,y);
	        }
			yield return new WaitForSeconds(repeat);
		}
    }
    
    IEnumerator chanceToSpread(float delay, float repeat) {
    	yield return new WaitForSeconds(delay);
		while (gameObject.activeSelf) {
	        position = -1;
	        // The scan runs from the end, so position ends as the lowest index whose x and y match
	        // this fire, or -1 if none match.
	        for (int i = ship.GetComponent<Structures>().structure[0].fires.Count - 1; i >= 0; i--) {
	            if (ship.GetComponent<Structures>().structure[0].fires[i].x == x) {
	                if (ship.GetComponent<Structures>().structure[0].fires[i].y == y) {
	                    position = i;
	                }
	            }
	        }
	
	        // Only fires among the last four entries spread; with 10 fires, position must be above
	        // 5, so indices 6–9 qualify.
	        if (position >= 0 && position > ship.GetComponent<Structures>().structure[0].fires.Count - 5) {
	            ship.GetComponent<Tiles>().spreadFire(x, y);
	        }
			yield return new WaitForSeconds(repeat);
		}
    }
}
