using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public partial class MouseUI: MonoBehaviour, IPointerDownHandler, IPointerUpHandler 
{
    /// <summary>
    /// Unlike WaitForSeconds, this wait counts real time, so it still finishes when Time.timeScale
    /// is 0 or scaled.
    /// </summary>
    private IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Returns true only when the tile can be chosen in the current mode. Beds need selectingBed.
    /// Work stations need selectingWork and a station that fits the first selected crew member's
    /// aiType. Ghost tiles and the crew member's current station never qualify.
    /// </summary>
    private bool mouseOverStructureOfInterest (int x, int y)
    {
        if (TileMap.GetComponent<Tiles>().tiles[x, y].toBecome != null)  // This is actually a ghost tile so ignore it
            return false;


        if ((this.selectingBed) && (TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "Bed"))
        {
            return true;
        }



        // The work branch reads selectedCrew[0], so it expects at least one selected crew member
        // with an AI component.
        if (this.selectingWork)
        {


            print("Assign work stations here");

            // First, is this the multi-tile structure I already have been assigned? 
            if (TileMap.GetComponent<Tiles>().tiles[x, y].structureParts.Count > 0)
            {
                // For a multi-tile structure, the first entry in structureParts is compared with
                // the assigned workstation, so any tile of the crew member's current station
                // returns false.
                if (TileMap.GetComponent<Tiles>().tiles[x, y].structureParts[0].x == selectedCrew[0].GetComponent<AI>().myAssignedWorkstation.x)
                {
                    if (TileMap.GetComponent<Tiles>().tiles[x, y].structureParts[0].y == selectedCrew[0].GetComponent<AI>().myAssignedWorkstation.y)
                    {
                        return false;
                    }
                }
            }

            // This handles single tile structures, sort of like the bed
            else
            {
                // A single-tile structure has no parts, so its own coordinates are compared with
                // the assigned workstation.
                if ((x == selectedCrew[0].GetComponent<AI>().myAssignedWorkstation.x) && (y == selectedCrew[0].GetComponent<AI>().myAssignedWorkstation.y))
                {
                    return false;
                }

            }








            // New idea is if the ai is untrained, then they can not select their tasks
            if (selectedCrew[0].GetComponent<AI>().aiType == "Untrained")
                return false;



            // Now just handle the work stations for different AI types
            if (selectedCrew[0].GetComponent<AI>().aiType == "Science")
            {
                if ((TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "SPlant") ||
                    (TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "MPlant") ||
                     (TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "LPlant") ||
                     (TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "ResearchConsole"))
                {



                    return true;
                }
            }

            // The role checks are separate ifs, and each one returns true only on a matching
            // structureType. Any other role, or any other structure, falls through to false.
            if (selectedCrew[0].GetComponent<AI>().aiType == "Captain")
            {
                if (TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "CaptainsChair")
                {


                    return true;
                }
            }


            if (selectedCrew[0].GetComponent<AI>().aiType == "Systems")
            {
                if ((TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "NavigationConsole") ||
                    (TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "HeatConsole") ||
                     (TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "RadarConsole") ||
                     (TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "CommunicationsConsole"))
                {

                    return true;
                }
            }


            if (selectedCrew[0].GetComponent<AI>().aiType == "Military")
            {
                if ((TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "TargetingConsole") ||
                    (TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "ShieldConsole") ||
                     (TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "ArmorConsole") ||
                     (TileMap.GetComponent<Tiles>().tiles[x, y].structureType == "MiningConsole"))
                {

                    return true;
                }
            }


        }

        return false;
    }


public void setSingleLetterText()
    {
        print("setSingleLetterText "+mainInputFieldLetter.GetComponent<InputField>().text);
        if (mainInputFieldLetter.GetComponent<InputField>().text != string.Empty)
        {
            // Only the first selected structure gets the letter, even when several are selected.
            int x = (int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].x;
            int y = (int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].y;
            TileMap.GetComponent<Tiles>().tiles[x, y].letterValue = mainInputFieldLetter.GetComponent<InputField>().text;

            // This is the display for letter values
            TileMap.GetComponent<Tiles>().updateTexture(x, y, false, "letter update");
            // The tile texture is updated first, and then the Structures mesh is rebuilt so the
            // new letter is shown.
            TileMap.GetComponent<Tiles>().updateTileMesh("Structures");
        }

        // The field reference is cleared even when the text was empty, so an empty entry leaves
        // letterValue unchanged and still ends editing.
        mainInputFieldLetter = null;
        endEdit();
    }

    /// <summary>
    /// Debug: opens the next (previous when true) saved enemy template of ShipData for editing, the
    /// counterpart of saving the player's ship into an enemy slot. It waits one frame so the key
    /// press is over before the board is reset and the scene reloads.
    /// </summary>
    private IEnumerator loadEnemySlot(bool previous)
    {
        yield return null;
        if (previous)
        {
            Manager.GetComponent<ManagerOptions>().loadPreviousEnemySlotForEditing();
        }
        else
        {
            Manager.GetComponent<ManagerOptions>().loadNextEnemySlotForEditing();
        }
    }

    /// <summary>
    /// Ends the build value test: Tiles calls it at the first texture combination it has no entry
    /// for, so the test printing stops there.
    /// </summary>
    public void stopTest()
    {
        runTest = false;
        shitTestPrint = false;
    }
}
