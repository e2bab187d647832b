/*
 * Resets this AI's crew panel colours, parents the panel under the pooling system, releases it
 * through DestroyAPS and then refreshes the crew panel height.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class AI : MonoBehaviour {

    void clearCrewPanel(string source)
    {
        // A ship named EnemyShip returns at once, which also skips the height update at the end.
        if (myShip.name == "EnemyShip")
        {
            return;
        }

        if (myCrewPanel != null)
        {
            Manager.GetComponent<MouseUI>().clearAllChildrenToolTip(myCrewPanel);
            //clear old cue
            foreach (Transform child in myCrewPanel.transform.GetChild(1))
            {
                // Every child under index 1 needs an Image component, or this line throws.
                child.GetComponent<Image>().color = Color.clear;
            }
            //clear current
            myCrewPanel.transform.GetChild(2).GetComponent<Image>().color = detectionPanel.GetComponent<MouseUI>().menuPrimary;
            //get out
            myCrewPanel.transform.SetParent(advancedPoolingSystem.transform);
            PoolingSystemExtensions.DestroyAPS(myCrewPanel);
            // Nulling the reference makes later calls skip the teardown block and only refresh the
            // height.
            myCrewPanel = null;
        }

        Manager.GetComponent<MouseUI>().updateCrewPanelHeight("On clear crew panel");
    }
}
