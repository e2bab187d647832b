/*
 * Builds and tears down parts of the build menu UI. createResearchLockedButton puts a pooled
 * overlay on a build button and shows that item's research cost on it. clearBuildSubmenu deselects
 * every submenu entry and can return the entries and their child buttons to the pool.
 * convertButtonNameToBuildType maps a build button's name to the structure type string and, as a
 * side effect, sets the tile selector's starting rotation, so call it before using that rotation
 * for placement.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class MouseUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Covers a button with a pooled "UnlockResearchImage" overlay, filled with the research cost
    /// of the item type and the research class it belongs to.
    /// </summary>
    public void createResearchLockedButton(GameObject theButton, string type, string researchClass)
    {
        PoolingSystem poolingSystem = PoolingSystem.Instance;
        // The overlay comes from the pooling system at the button's position and rotation, with
        // the button itself passed as the last argument.
        GameObject newObject = poolingSystem.InstantiateAPS("UnlockResearchImage", theButton.transform.position, theButton.transform.rotation, theButton);
        newObject.name = "UnlockResearchImage";
        // The overlay always uses the research-console colour of the first entry in the Structures
        // list, whatever the item type is.
        newObject.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;
        // The cost shown on the overlay's first child is the "Research" requirement that
        // ManagerResources reports for this item type.
        newObject.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerResources>().getResourcesRequirement(type, "Research").ToString();
        // Drops the first 6 and the last 5 characters of researchClass. A 20-character value gives
        // the 9 characters starting at index 6. A value shorter than 11 characters makes Substring
        // throw ArgumentOutOfRangeException.
        newObject.GetComponent<UnlockResearch>().researchClass = researchClass.Substring(6, researchClass.Length - 11);
        // The item is stored as the raw type string, unlike researchClass, which is trimmed.
        newObject.GetComponent<UnlockResearch>().researchItem = type;
    }

    public void clearBuildSubmenu (bool delete, string source)
	{
		//reset all of the existing sub menu buttons
		foreach (Transform child in buildMenuSubmenu.transform)
		{
			// Child 0 of each submenu entry is its own button. It goes back to the primary menu
			// colour and is marked as not selected, whether or not delete is set.
			child.transform.GetChild (0).transform.GetComponent<Image>().color = menuPrimary;
			child.transform.GetChild (0).transform.GetComponent<MouseUI> ().isBuildButtonSelected = false;

            // The inner loop runs from the last child down to index 1. Each SetParent moves a
            // child out of this entry, so counting downward keeps the remaining indices valid.
            // Stopping at 1 keeps child 0, the entry's own button, attached to it.
            if (delete)
            {
                //run through and delete the button sub-children of each submenu button, put them back in the object pool
                for (int i = child.childCount - 1; i >= 1; i--)
                {
					// Each sub-button goes back to the pool and is then parented under the reserve
					// object held by DetectionPanel's MouseUI.
					child.GetChild (i).gameObject.DestroyAPS ();
					child.GetChild (i).SetParent (DetectionPanel.GetComponent<MouseUI> ().selectedMenuReserve.transform);
				}
                // Once its sub-buttons have been moved out, the submenu entry itself goes back to
                // the pool.
                child.gameObject.DestroyAPS();
            }
        }
        // The build information panel is cleared through the Manager's MouseUI on every call,
        // including when nothing is deleted.
        Manager.GetComponent<MouseUI> ().clearBuildInformation ();
    }

    //converts the button name to the general build type
    string convertButtonNameToBuildType (string value)
    {
        // The selector rotation is reset to 0 on every call, so a rotation set by an earlier
        // selection does not carry over. Only the MiniEngine and Airlock branches change it
        // afterwards. The match is exact and case-sensitive.
        TileMap.GetComponent<MouseTile>().selectorRotation = 0;
        //Structure Building
        if (value == "ButtonBuildHull")
        {
            // Each branch returns the button name with the "ButtonBuild" prefix removed. For
            // example, "ButtonBuildHull" gives "Hull".
            return "Hull";
        }
        else if (value == "ButtonBuildHullCorner")
        {
            return "HullCorner";
        }
		else if (value == "ButtonBuildFloor")
		{
			return "Floor";
		}
		else if (value == "ButtonBuildSCrate")
		{
			return "SCrate";
		}
		else if (value == "ButtonBuildMCrate")
		{
			return "MCrate";
		}
		else if (value == "ButtonBuildLCrate")
		{
			return "LCrate";
		}
		else if (value == "ButtonBuildSArmorPlate")
		{
			return "SArmorPlate";
		}
		else if (value == "ButtonBuildMArmorPlate")
		{
			return "MArmorPlate";
		}
		else if (value == "ButtonBuildLArmorPlate")
		{
			return "LArmorPlate";
		}
		else if (value == "ButtonBuildMiniEngine")
		{
			// MiniEngine is the only branch besides Airlock that starts the selector at a rotation
			// other than 0. "ButtonBuildMiniEngine" returns "MiniEngine" with selectorRotation set
			// to 2.
			TileMap.GetComponent<MouseTile>().selectorRotation = 2;
			return "MiniEngine";
		}
        else if (value == "ButtonBuildSEngine")
        {
            return "SEngine";
        }
        else if  (value == "ButtonBuildMEngine")
        {
            return "MEngine";
        }
        else if  (value == "ButtonBuildLEngine")
        {
            return "LEngine";
        }
        else if  (value == "ButtonBuildSReactor")
        {
            return "SReactor";
        }
        else if  (value == "ButtonBuildMReactor")
        {
            return "MReactor";
        }
        else if  (value == "ButtonBuildLReactor")
        {
            return "LReactor";
        }
        else if (value == "ButtonBuildSLifeSupport")
        {
            return "SLifeSupport";
        }
        else if (value == "ButtonBuildMLifeSupport")
        {
            return "MLifeSupport";
        }
        else if (value == "ButtonBuildLLifeSupport")
        {
            return "LLifeSupport";
        }
        else if (value == "ButtonBuildBed")
        {
            return "Bed";
        }
        else if (value == "ButtonBuildChair")
        {
            return "Chair";
        }
        else if (value == "ButtonBuildSTable")
        {
            return "STable";
        }
        else if (value == "ButtonBuildMTable")
        {
            return "MTable";
        }
        else if (value == "ButtonBuildLTable")
        {
            return "LTable";
        }
        else if (value == "ButtonBuildNavigationConsole")
        {
            return "NavigationConsole";
        }
        else if (value == "ButtonBuildRadarConsole")
        {
            return "RadarConsole";
        }
        else if (value == "ButtonBuildTargetingConsole")
        {
            return "TargetingConsole";
        }
        else if (value == "ButtonBuildShieldConsole")
        {
            return "ShieldConsole";
        } 
		else if (value == "ButtonBuildArmorConsole")
		{
			return "ArmorConsole";
		}
		else if (value == "ButtonBuildCommunicationsConsole")
        {
            return "CommunicationsConsole";
        }
        else if (value == "ButtonBuildHeatConsole")
        {
            return "HeatConsole";   
        }
        else if (value == "ButtonBuildResearchConsole")
        {
            return "ResearchConsole";   
        }
        else if (value == "ButtonBuildMiningConsole")
        {
            return "MiningConsole";
        }
        else if (value == "ButtonBuildCommsArray")
        {
            return "CommsArray";
        }
        else if (value == "ButtonBuildCPU")
        {
            return "CPU";
        }
        else if (value == "ButtonBuildCPUPanel")
        {
            return "CPUPanel";
        }
        else if (value == "ButtonBuildRadar")
        {
            return "Radar";
        }
        else if (value == "ButtonBuildWaterCooler")
        {
            return "WaterCooler";
        }
        else if (value == "ButtonBuildShipCore")
        {
            return "ShipCore";
        }
        else if (value == "ButtonBuildSHeatVent")
        {
            return "SHeatVent";
        }
        else if (value == "ButtonBuildMHeatVent")
        {
            return "MHeatVent";
        }
        else if (value == "ButtonBuildSPlant")
        {
            return "SPlant";
        }     
        else if (value == "ButtonBuildMPlant")
        {
            return "MPlant";
        }     
        else if (value == "ButtonBuildLPlant")
        {
            return "LPlant";
        }     
        else if (value == "ButtonBuildFood")
        {
            return "Food";
        }     
        else if (value == "ButtonBuildDoor")
        {
            return "Door";
        }     
        else if (value == "ButtonBuildSSolar")
        {
            return "SSolar";
        }     
        else if (value == "ButtonBuildMSolar")
        {
            return "MSolar";
        }     
        else if (value == "ButtonBuildSLaser")
        {
            return "SLaser";
        }
        else if (value == "ButtonBuildSTorpedo")
        {
            return "STorpedo";
        }
        else if (value == "ButtonBuildSRocket")
        {
            return "SRocket";
        }

        else if (value == "ButtonBuildSPlasma")
        {
            return "SPlasma";
        }
        else if (value == "ButtonBuildSRailgun")
        {
            return "SRailgun";
        }      
        else if (value == "ButtonBuildSEMP")
        {
            return "SEMP";
        } 
        else if (value == "ButtonBuildSChaingun")
        {
            return "SChaingun";
        }     
        else if (value == "ButtonBuildSShield")
        {
            return "SShield";
        }     
        else if (value == "ButtonBuildSShieldBoost")
        {
            return "SShieldBoost";
        }     
        else if (value == "ButtonBuildSArmorRepairer")
        {
            return "SArmorRepairer";
        }     
        else if (value == "ButtonBuildHealthPad")
        {
            return "HealthPad";
        }     
		else if (value == "ButtonBuildCargoRack")
		{
			return "CargoRack";
		}     
		else if (value == "ButtonBuildAirlock")
		{
			// "ButtonBuildAirlock" returns "Airlock" and leaves selectorRotation at 3 instead of
			// the default 0.
			TileMap.GetComponent<MouseTile>().selectorRotation = 3;
			return "Airlock";
		}     
		else if (value == "ButtonBuildCaptainsChair")
		{
			return "CaptainsChair";
		} 
		else if (value == "ButtonBuildWarpDrive")
		{
			return "WarpDrive";
		}
        else if (value == "ButtonBuildSMiningLaser")
        {
            return "SMiningLaser";
        }
		else if (value == "ButtonBuildFloorMarking")
		{
			return "FloorMarking";
		}
		else if (value == "ButtonBuildHullMarking")
		{
			return "HullMarking";
		}
		else if (value == "ButtonBuildHullBrace")
		{
			return "HullBrace";
		}
		else if (value == "ButtonBuildMiningExtender")
		{
			return "MiningExtender";
		}
		else if (value == "ButtonBuildEnergyPenetration")
		{
			return "EnergyPenetration";
		}
		else if (value == "ButtonBuildProjectilePenetration")
		{
			return "ProjectilePenetration";
		}
		else if (value == "ButtonBuildExplosivePenetration")
		{
			return "ExplosivePenetration";
		}
		else if (value == "ButtonBuildShieldAmplifier")
		{
			return "ShieldAmplifier";
		}
		else if (value == "ButtonBuildArmorAmplifier")
		{
			return "ArmorAmplifier";
		}
        else
        {
            // A name with no matching branch is logged and returns the literal "ERROR", with
            // selectorRotation left at 0. Callers receive "ERROR" as though it were a build type.
            print("ERROR");
            return "ERROR";
        }
    }
}
