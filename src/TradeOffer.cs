using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// One trade offer row of the target panel. ManagerEncounters fills in the deal and calls
/// updateValues; MouseUI reads it back when the row is pressed. tradeBuy true means the player
/// buys and pays tradeTotalPrice, false means the player sells and receives it. A crew sale also
/// names the crew member on offer, who can be cycled through with the row's SellCrewNext button.
/// Child 0 holds the icon, child 1 the amount (or the crew member's name), child 2 the credits.
/// </summary>
public class TradeOffer : MonoBehaviour {

	GameObject TileMap;

	public bool tradeBuy;
	public string tradeResourceType;
	public int number;
	public int tradeAmount;
	public int tradeTotalPrice;

	int sellCrewIndex;
	string sellCrewUID;

	public void updateValues() {
		// Credits are shown from the player's side: paid on a buy, received on a sale.
		if (tradeBuy) {
			transform.GetChild(2).GetComponent<Text>().text = "- " + tradeTotalPrice.ToString();
		} else {
			transform.GetChild(2).GetComponent<Text>().text = "+ " + tradeTotalPrice.ToString();
		}

		if (tradeResourceType == "Crew" && !tradeBuy) {
			setRandomCrewToSell();
		} else {
			transform.GetChild(1).GetComponent<Text>().text = "x " + tradeAmount.ToString();
		}
	}

	public string returnSellCrewUID() {
		return sellCrewUID;
	}

	public void setRandomCrewToSell() {
		if (TileMap == null) {
			TileMap = GameObject.Find("TileMap");
		}
		pickCrewToSell(Random.Range(0, TileMap.GetComponent<Crew>().crewList.Count));
	}

	public void nextCrewToSell() {
		// The highlight moves from the crew member shown so far to the next one.
		GetComponent<MouseUI>().onExitTradeOfferCrew();
		pickCrewToSell(sellCrewIndex + 1);
		GetComponent<MouseUI>().onEnterTradeOfferCrew();
	}

	/// <summary>
	/// Takes the first living crew member from index start on, wrapping round the crew list. With
	/// nobody alive the offer names no one, and a sale is refused.
	/// </summary>
	void pickCrewToSell(int start) {
		if (TileMap == null) {
			TileMap = GameObject.Find("TileMap");
		}
		List<GameObject> crewList = TileMap.GetComponent<Crew>().crewList;
		sellCrewUID = null;
		transform.GetChild(1).GetComponent<Text>().text = "";
		for (int i = 0; i < crewList.Count; i++) {
			int index = (start + i) % crewList.Count;
			if (!crewList[index].GetComponent<AI>().isDead) {
				sellCrewIndex = index;
				sellCrewUID = crewList[index].GetComponent<AI>().uniqueID;
				transform.GetChild(1).GetComponent<Text>().text = crewList[index].GetComponent<AI>().aiName;
				break;
			}
		}
	}
}
