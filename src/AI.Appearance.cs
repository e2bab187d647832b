/*
 * Rebuilds a crew member's layered sprite look (body, head, hair, face, held item, upgrade,
 * decoration) and its particles from its task, space, death, facing and manual-control state.
 * updateCharacterTexture is the entry point: a task branch picks sprites and stores tint values in
 * the color fields, then space, death, facing, manual-ring and despawn passes adjust the result in
 * that order. The stored tints only reach the renderers when updateCrewSpriteColors runs near the
 * end, so any new color choice must be made before that call. The helper methods seat crew in
 * chairs, run the jetpack sound and particle, tint bars and chairs, and roll a face from morale.
 */
using System;
using Pathfinding;
using Pathfinding.RVO;
using UnityEngine;
using UnityEngine.UI;

public partial class AI : MonoBehaviour
{
    /// <summary>
    /// Each step can overwrite the one before it, so the final look is decided by the last pass
    /// that touches a slot. Tints come from structure[0] of the ship's Structures component and are
    /// stored in the color fields rather than applied straight away. Many branches also move the
    /// crew or turn off its RVOController; the default branch turns it back on for living crew.
    /// </summary>
    public void updateCharacterTexture()
    {
        // heightSpaceMod is set to 20 in space and 0 otherwise on every refresh.
        if (inSpace)
        {
            heightSpaceMod = 20;
        }
        else
        {
            heightSpaceMod = 0;
        }
        if (!isDead)
        {
            // Only living crew get updateOxygen(0); dead crew skip it.
            updateOxygen(0);
        }
        // For these non-working tasks a leftover slot-1 particle is stopped and the slot is marked
        // "Empty". The later branches for HeadingToEat and Airlock therefore start with no slot-1
        // effect.
        if (aiTask == "Idle" || aiTask == "HeadingToBed" || aiTask == "ReturnToShip" || aiTask == "LeavingShip" || aiTask == "HeadingToEat" || aiTask == "Airlock")
        {
            if (particle1 != "Empty")
            {
                stopParticles(true, false, "catch all");
                particle1 = "Empty";
            }
        }
        if (aiTask == "Working")
        {
            // The particle1 check means a particle is loaded only when the task changes, but Play
            // runs on every refresh while the crew is working.
            Items.GetComponent<SpriteRenderer>().sprite = itemSprites[1];
            itemColorAI = myShip.GetComponent<Structures>().structure[0].itemWeldColor;
            if (particle1 != "Weld")
            {
                loadParticle("Weld", 1, "texture update");
            }
            particleEffect.GetComponent<ParticleSystem>().Play();
        }
        else if (aiTask == "FireFighting")
        {
            Items.GetComponent<SpriteRenderer>().sprite = itemSprites[13];
            itemColorAI = myShip.GetComponent<Structures>().structure[0].itemFireFightColor;
            if (particle1 != "FireFight")
            {
                loadParticle("FireFight", 1, "texture update");
            }
            particleEffect.GetComponent<ParticleSystem>().Play();
            updateCurrentParticlePosition();
        }
        else if (aiTask == "CleaningDirt")
        {
            Items.GetComponent<SpriteRenderer>().sprite = itemSprites[21];
            itemColorAI = myShip.GetComponent<Structures>().structure[0].itemCleanDirtColor;
            if (particle1 != "CleanDirt")
            {
                loadParticle("CleanDirt", 1, "texture update");
            }
            particleEffect.GetComponent<ParticleSystem>().Play();
            updateCurrentParticlePosition();
        }
        else if (aiTask == "WorkingVocation")
        {

            if (myVocationType == "CaptainsChair")
            {
                // The chair tile is found by turning the world position into tile indices:
                // subtract the ship's x, and subtract the ship's z minus 1. With the ship at (10,
                // _, 5) and the job at (13, _, 7), that gives tiles[3, 3]. structureParts[0].z is
                // the chair's rotation, and the value 2 is the facing-down case.
                if (myShip.GetComponent<Tiles>().tiles[(int)(myJobReference.x - myShip.gameObject.transform.position.x), (int)(myJobReference.z - (myShip.gameObject.transform.position.z - 1))].structureParts[0].z == 2)
                {
                    //facedown
                    gameObject.transform.position = new Vector3(myJobReference.x, transform.position.y, myJobReference.z + 0.15f);
                }
                else
                {
                    // For any other rotation the crew sits 0.25 above the job's z. The chair is
                    // drawn in the Items slot, and Body gets itemSprites[0], the same sprite the
                    // Airlock and despawn paths put into every slot.
                    gameObject.transform.position = new Vector3(myJobReference.x, transform.position.y, myJobReference.z + 0.25f);
                    Items.GetComponent<SpriteRenderer>().sprite = itemSprites[15];
                    itemColorAI = myShip.GetComponent<Structures>().structure[0].structureCaptainsChairColor;
                    Body.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
                }
                // Avoidance is turned off so that RVO does not push the seated crew off the chair.
                gameObject.GetComponent<RVOController>().enabled = false;

            }

            else if (myVocationType == "NavigationConsole")
            {
                // Each console branch below follows one pattern: a headset sprite in the
                // Decoration slot, the shared itemHeadsetColor, a console-specific particle loaded
                // once, and a move into the chair if one has been assigned. Only the sprite index
                // and the particle name differ.
                Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[10];
                decorationColorAI = myShip.GetComponent<Structures>().structure[0].itemHeadsetColor;
                if (particle1 != "Navigation")
                {
                    loadParticle("Navigation", 1, "texture update1");
                }
                // A chair counts as assigned when the x of myUtilityReference differs from the x
                // of myNullLocation. Only x is compared.
                if (myUtilityReference.x != myNullLocation.x)
                {
                    sitInChair(false);
                }
            }
            else if (myVocationType == "RadarConsole")
            {
                Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[12];
                decorationColorAI = myShip.GetComponent<Structures>().structure[0].itemHeadsetColor;
                if (particle1 != "Radar")
                {
                    loadParticle("Radar", 1, "texture update2");
                }
                if (myUtilityReference.x != myNullLocation.x)
                {
                    sitInChair(false);
                }
            }
            else if (myVocationType == "CommunicationsConsole")
            {
                Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[9];
                decorationColorAI = myShip.GetComponent<Structures>().structure[0].itemHeadsetColor;
                if (particle1 != "Communications")
                {
                    loadParticle("Communications", 1, "texture update2");
                }
                if (myUtilityReference.x != myNullLocation.x)
                {
                    sitInChair(false);
                }
            }
            else if (myVocationType == "HeatConsole")
            {
                Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[17];
                decorationColorAI = myShip.GetComponent<Structures>().structure[0].itemHeadsetColor;
                if (particle1 != "Heat")
                {
                    loadParticle("Heat", 1, "texture update2");
                }
                if (myUtilityReference.x != myNullLocation.x)
                {
                    sitInChair(false);
                }

            }

            else if (myVocationType == "TargetingConsole")
            {
                Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[11];
                decorationColorAI = myShip.GetComponent<Structures>().structure[0].itemHeadsetColor;
                if (particle1 != "Targeting")
                {
                    loadParticle("Targeting", 1, "texture update4");
                }
                if (myUtilityReference.x != myNullLocation.x)
                {
                    sitInChair(false);
                }
            }

            else if (myVocationType == "ShieldConsole")
            {
                Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[16];
                decorationColorAI = myShip.GetComponent<Structures>().structure[0].itemHeadsetColor;
                if (particle1 != "Shield")
                {
                    loadParticle("Shield", 1, "texture update4");
                }
                if (myUtilityReference.x != myNullLocation.x)
                {
                    sitInChair(false);
                }
            }

            else if (myVocationType == "ArmorConsole")
            {
                Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[22];
                decorationColorAI = myShip.GetComponent<Structures>().structure[0].itemHeadsetColor;
                if (particle1 != "Armor")
                {
                    loadParticle("Armor", 1, "texture update4");
                }
                if (myUtilityReference.x != myNullLocation.x)
                {
                    sitInChair(false);
                }
            }

            else if (myVocationType == "MiningConsole")
            {
                Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[24];
                decorationColorAI = myShip.GetComponent<Structures>().structure[0].itemHeadsetColor;
                if (particle1 != "Mining")
                {
                    loadParticle("Mining", 1, "texture update4");
                }
                if (myUtilityReference.x != myNullLocation.x)
                {
                    sitInChair(false);
                }

            }

            else if (myVocationType == "ResearchConsole")
            {
                Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[23];
                decorationColorAI = myShip.GetComponent<Structures>().structure[0].itemHeadsetColor;
                if (particle1 != "Research")
                {
                    loadParticle("Research", 1, "texture update4");
                }
                if (myUtilityReference.x != myNullLocation.x)
                {
                    sitInChair(false);
                }
            }

            else if (myVocationType == "SPlant" || myVocationType == "MPlant" || myVocationType == "LPlant")
            {
                // SPlant, MPlant and LPlant share the watering-can sprite and particle. Any
                // vocation type not listed above falls through to the tablet.
                Items.GetComponent<SpriteRenderer>().sprite = itemSprites[20];
                itemColorAI = myShip.GetComponent<Structures>().structure[0].itemWaterCanColor;
                if (particle1 != "WaterCan")
                {
                    loadParticle("WaterCan", 1, "texture update");
                }
                particleEffect.GetComponent<ParticleSystem>().Play();
                updateCurrentParticlePosition();
            }
            else
            {
                Items.GetComponent<SpriteRenderer>().sprite = itemSprites[8];
                itemColorAI = myShip.GetComponent<Structures>().structure[0].itemTabletColor;
                if (particle1 != "Tablet")
                {
                    loadParticle("Tablet", 1, "texture update3");
                }
            }


            // For every vocation the particle is played and repositioned here, and only when
            // particleEffect is not null. The plant branch has already done this once.
            if (particleEffect != null)
            {
                particleEffect.GetComponent<ParticleSystem>().Play();
                updateCurrentParticlePosition();
            }

        }
        else if (aiTask == "Eating")
        {
            // faceSprites[0] is fixed while eating or drinking; runFaceUpdate only ever picks
            // indices 3 to 24.
            Face.GetComponent<SpriteRenderer>().sprite = faceSprites[0]; //happy
            Items.GetComponent<SpriteRenderer>().sprite = itemSprites[14];
            itemColorAI = myShip.GetComponent<Structures>().structure[0].structurePlantColor;
            Upgrade.GetComponent<SpriteRenderer>().sprite = itemSprites[2];
            upgradeColorAI = Color.white;
            // Unlike the console branches, eating passes true to sitInChair, which chooses the
            // eating chair sprite when the chair has rotation 0.
            if (myUtilityReference.x != myNullLocation.x)
            {
                sitInChair(true);
            }
            if (particle1 != "Eat")
            {
                loadParticle("Eat", 1, "texture update");
            }
        }
        else if (aiTask == "Drinking")
        {
            Face.GetComponent<SpriteRenderer>().sprite = faceSprites[0]; //happy
            Items.GetComponent<SpriteRenderer>().sprite = itemSprites[18];
            // The water cooler color is drawn at 0.75 transparency through
            // adjustColorTransparency.
            itemColorAI = adjustColorTransparency(myShip.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor, 0.75f);
            Upgrade.GetComponent<SpriteRenderer>().sprite = itemSprites[19];
            upgradeColorAI = Color.white;
            if (particle1 != "Drink")
            {
                loadParticle("Drink", 1, "texture update");
            }
        }
        else if (aiTask == "HeadingToEat")
        {
            // This sets the same item and upgrade sprites as Eating, but with no face change,
            // chair or particle.
            Items.GetComponent<SpriteRenderer>().sprite = itemSprites[14];
            itemColorAI = myShip.GetComponent<Structures>().structure[0].structurePlantColor;
            Upgrade.GetComponent<SpriteRenderer>().sprite = itemSprites[2];
            upgradeColorAI = Color.white;
        }
        else if (aiTask == "Healing")
        {
            // The crew is placed 0.2 in z from myCurrentTarget and its avoidance is turned off, so
            // it stays at the patient.
            transform.position = new Vector3(myCurrentTarget.x, myCurrentTarget.y, myCurrentTarget.z + 0.2f);
            gameObject.GetComponent<RVOController>().enabled = false;
            if (particle1 != "Heal")
            {
                loadParticle("Heal", 1, "texture update");
            }
            updateCurrentParticlePosition();
        }
        else if (aiTask == "Sleeping")
        {
            Items.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Upgrade.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            // faceSprites[1] is the sleeping face. The slot sprites are cleared to itemSprites[0],
            // so only body, head, face and hair show.
            Face.GetComponent<SpriteRenderer>().sprite = faceSprites[1];

            Items.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            if (particle1 != "Sleep")
            {
                // The slot-1 effect is stopped before Sleep is loaded, and this happens only on
                // the first refresh after switching to sleep.
                stopParticles(true, false, "switching to sleep");
                loadParticle("Sleep", 1, "texture update");
            }

            // Rotation defaults to 1. With a bed it comes from the bed tile's structureParts[0].z.
            // Without a bed, a crew moving Left uses 3.
            int rotation = 1;
            bool hasBed = false;
            if (myBedLocation.x != myNullLocation.x)
            {
                hasBed = true;
                // myBedLocation is used directly as tile indices, with x as the column and y as
                // the row, and the ship offset is added back below. myJobReference and
                // myUtilityReference are instead world positions that have the offset subtracted.
                rotation = (int)myShip.GetComponent<Tiles>().tiles[(int)myBedLocation.x, (int)myBedLocation.y].structureParts[0].z;
                Body.GetComponent<SpriteRenderer>().sprite = bodySprites[0];
            }
            else
            {
                if (moveDirection == "Left")
                {
                    rotation = 3;
                }
            }
            // headBobAdjust places the head end on the bed and depends on rotation and facing. It
            // stays 0 when moveDirection is neither Left nor Right.
            float headBobAdjust = 0;
            if (rotation == 0)
            {
                if (moveDirection == "Left")
                {
                    headBobAdjust = 0.4f;
                }
                if (moveDirection == "Right")
                {
                    headBobAdjust = 0.6f;
                }

                if (hasBed)
                {
                    // Worked example: with the bed at tile (4, 6), the ship at x 10, z 5, and
                    // moving Left, the crew goes to x 4 + 0.4 + 10 = 14.4 and z 6 + 0.8 + 4 =
                    // 10.8.
                    gameObject.transform.position = new Vector3(myBedLocation.x + headBobAdjust + myShip.gameObject.transform.position.x, transform.position.y, myBedLocation.y + 0.8f + (myShip.gameObject.transform.position.z - 1));
                }

                visualChild.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                particleEffect.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            }
            if (rotation == 1)
            {
                if (moveDirection == "Left")
                {
                    headBobAdjust = 0.7f;
                }
                if (moveDirection == "Right")
                {
                    headBobAdjust = 0.5f;
                }

                if (hasBed)
                {
                    // Worked example: with rotation 1, moving Left, the bed at tile (4, 6), and
                    // the ship at (10, 5), the crew goes to x 4.5 + 10 = 14.5 and z 6 + 0.7 + 4 =
                    // 10.7.
                    gameObject.transform.position = new Vector3(myBedLocation.x + 0.5f + myShip.gameObject.transform.position.x, transform.position.y, myBedLocation.y + headBobAdjust + (myShip.gameObject.transform.position.z - 1));
                }
                // Rotation 1 forces the Right facing and rotation 3 forces Left. This feeds the
                // flipX pass and the sign of the random tilt further down.
                moveDirection = "Right";
                visualChild.transform.localEulerAngles = new Vector3(0f, 270f, 0f);
                particleEffect.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
            }
            if (rotation == 2)
            {
                if (moveDirection == "Left")
                {
                    headBobAdjust = 0.6f;
                }
                if (moveDirection == "Right")
                {
                    headBobAdjust = 0.4f;
                }

                if (hasBed)
                {
                    gameObject.transform.position = new Vector3(myBedLocation.x + headBobAdjust + myShip.gameObject.transform.position.x, transform.position.y, myBedLocation.y + 0.5f + (myShip.gameObject.transform.position.z - 1));
                }

                // For rotation 2 only the particle's yaw is set; the visual keeps its previous yaw
                // before the random tilt is added.
                particleEffect.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            if (rotation == 3)
            {
                if (moveDirection == "Left")
                {
                    headBobAdjust = 0.5f;
                }
                if (moveDirection == "Right")
                {
                    headBobAdjust = 0.7f;
                }

                if (hasBed)
                {
                    gameObject.transform.position = new Vector3(myBedLocation.x + 0.5f + myShip.gameObject.transform.position.x, transform.position.y, myBedLocation.y + headBobAdjust + (myShip.gameObject.transform.position.z - 1));
                }
                moveDirection = "Left";
                visualChild.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
                particleEffect.transform.localEulerAngles = new Vector3(0f, 270f, 0f);
            }
            if (!hasBed)
            {
                // Without a bed the crew lies 0.4 lower in z where it stands. The visual's height
                // is lowered by one hundredth of z plus 0.0022. For example, heightMod 1 at z 10
                // gives y = 1 - 0.1 - 0.0022 = 0.8978.
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.4f);
                visualChild.transform.position = new Vector3(transform.position.x, heightMod - transform.position.z * .01f - .0022f, transform.position.z);
            }
            // The integer overload of Random.Range excludes its maximum, so the tilt is a whole
            // number from 0 to 24 degrees. It is negated for crew facing Left.
            float randomSpin = UnityEngine.Random.Range(0, 25);
            if (moveDirection == "Left")
            {
                randomSpin = -randomSpin;
            }
            visualChild.transform.localEulerAngles = new Vector3(0f, visualChild.transform.localEulerAngles.y + randomSpin, 0f);
            gameObject.GetComponent<RVOController>().enabled = false;
        }
        else if (aiTask == "Airlock")
        {
            // The pooled health and oxygen icons are returned to the pool and their references are
            // cleared, so later null checks skip them.
            if (healthIcon != null)
            {
                healthIcon.DestroyAPS();
                healthIcon = null;
            }
            if (oxygenIcon != null)
            {
                oxygenIcon.DestroyAPS();
                oxygenIcon = null;
            }
            if (selectedIcon != null)
            {
                // The selection icon's health and oxygen fills are made transparent.
                // updateSelectionIconColors is what paints them again.
                selectedIcon.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = Color.clear;
                selectedIcon.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = Color.clear;
            }

            if (isDead)
            {
                visualChild.transform.localEulerAngles = Vector3.zero;
            }

            // Every slot gets itemSprites[0], which hides the crew's parts, and both particle
            // slots are stopped if either is in use.
            Items.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Upgrade.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Body.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Head.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Face.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Hair.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            if (particle1 != "Empty" || particle2 != "Empty")
            {
                stopParticles(true, true, "airlock");
            }
            gameObject.GetComponent<RVOController>().enabled = false;
        }
        else
        {
            // The default branch restores the base look that updateCrewDefaults also sets, rolls a
            // new face, clears the yaw and resets all three tints to white.
            Items.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Upgrade.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Body.GetComponent<SpriteRenderer>().sprite = bodySprites[bodyType];
            Head.GetComponent<SpriteRenderer>().sprite = headSprites[headType];
            if (aiGender == 0)
            {
                Hair.GetComponent<SpriteRenderer>().sprite = hairFemaleSprites[hairType];
            }
            else
            {
                Hair.GetComponent<SpriteRenderer>().sprite = hairMaleSprites[hairType];
            }
            updateFace();
            visualChild.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            itemColorAI = Color.white;
            upgradeColorAI = Color.white;
            decorationColorAI = Color.white;
            if (particle1 != "Empty")
            {
                stopParticles(true, false, "update, else: not doing anything");
            }

            // RVO avoidance, turned off by the sitting, sleeping and airlock branches, is turned
            // back on here, but only for living crew.
            if (!gameObject.GetComponent<RVOController>().enabled)
            {
                if (!isDead)
                {
                    gameObject.GetComponent<RVOController>().enabled = true;
                }
            }
        }
        if (!inSpace)
        {
            // stopJetpack runs on every refresh outside space. It always stops particle slot 2,
            // even when no jetpack sound exists.
            stopJetpack();
        }
        // This pass runs after the task branches, so in space it replaces the Upgrade, Decoration
        // and Hair sprites and tints for every task except VentFromInside, the Airlock case
        // included.
        if (inSpace && aiTask != "VentFromInside")
        {
            //Backpack!!
            Upgrade.GetComponent<SpriteRenderer>().sprite = itemSprites[5];
            upgradeColorAI = myShip.GetComponent<Structures>().structure[0].upgradeEVAColor;
            Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[6];
            // The helmet glass uses the decorationEVAGlassColor at 0.4 transparency, and the hair
            // is cleared so it does not show through.
            decorationColorAI = adjustColorTransparency(myShip.GetComponent<Structures>().structure[0].decorationEVAGlassColor, 0.4f);
            Hair.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            updateCurrentParticlePosition();
        }
        if (isDead && aiTask != "Airlock")
        {
            // faceSprites[2] is the dead face. It overrides any face set above, except on the
            // Airlock path.
            Face.GetComponent<SpriteRenderer>().sprite = faceSprites[2];

            if (!inSpace && aiTask != "Airlock")
            {
                if (moveDirection == "Right")
                {
                    visualChild.transform.localEulerAngles = new Vector3(0f, 270f, 0f);
                }
                if (moveDirection == "Left")
                {
                    visualChild.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
                }
                // A dead crew outside space lies at 270 degrees (facing Right) or 90 degrees
                // (facing Left), plus a random whole-degree offset from -20 to 19.
                visualChild.transform.localEulerAngles = new Vector3(0f, visualChild.transform.localEulerAngles.y + UnityEngine.Random.Range(-20, 20), 0f);
            }
            if (inSpace && particle2 != "Empty")
            {
                stopParticles(false, true, "died in space");
            }
            gameObject.GetComponent<RVOController>().enabled = false;
        }


        //"Right","Left","Up","Down"
        if (moveDirection == "Right")
        {
            Body.GetComponent<SpriteRenderer>().flipX = false;
            Items.GetComponent<SpriteRenderer>().flipX = false;
            Upgrade.GetComponent<SpriteRenderer>().flipX = false;
            Decoration.GetComponent<SpriteRenderer>().flipX = false;
            Hair.GetComponent<SpriteRenderer>().flipX = false;
            Face.GetComponent<SpriteRenderer>().flipX = false;
            Head.GetComponent<SpriteRenderer>().flipX = false;
        }
        if (moveDirection == "Left")
        {
            Body.GetComponent<SpriteRenderer>().flipX = true;
            Items.GetComponent<SpriteRenderer>().flipX = true;
            Upgrade.GetComponent<SpriteRenderer>().flipX = true;
            Decoration.GetComponent<SpriteRenderer>().flipX = true;
            Hair.GetComponent<SpriteRenderer>().flipX = true;
            Face.GetComponent<SpriteRenderer>().flipX = true;
            Head.GetComponent<SpriteRenderer>().flipX = true;
        }
        // The color fields chosen above are pushed to the renderers here, after every sprite and
        // override has been settled.
        updateCrewSpriteColors();
        if (!isDead && aiTask != "Airlock")
        {
            // The manual ring exists only while the crew is manual, alive and not in the airlock.
            // It is created here and destroyed by the block below, whose condition is the exact
            // opposite.
            if (isManual && manualIcon == null)
            {
#pragma warning disable CS0618
                PoolingSystem pooling = PoolingSystem.Instance;
#pragma warning restore CS0618
                // The ring comes from the pool as a child of visualChild, turned flat with a
                // 270-degree x rotation, and offset slightly below and behind the crew.
                manualIcon = pooling.InstantiateAPS("CrewManualRing", new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(270, 0, 0), visualChild.gameObject);
                manualIcon.transform.localPosition = new Vector3(0, -0.001f, -0.425f);
                // Crew on the ship named "EnemyShip" put the ring on layer 18; all other crew use
                // layer 11.
                if (myShip.name == "EnemyShip")
                {
                    manualIcon.layer = 18; //layer is..one below ring layer
                }
                else
                {
                    manualIcon.layer = 11; //layer is..one below ring layer
                }
            }
            if (manualIcon != null)
            {
                updateCrewRingColor();
            }
        }
        if (!isManual || isDead || aiTask == "Airlock")
        {
            if (manualIcon != null)
            {
                manualIcon.DestroyAPS();
                manualIcon = null;
            }
        }
        // Despawn runs after coloring and blanks every slot, whatever the state chosen above.
        if (isDespawn)
        {
            Items.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Upgrade.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Body.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Head.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Face.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
            Hair.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
        }

        updateCrewPanel();
    }

    /// <summary>
    /// The ring particle's start color follows the crew's uniform color. The caller must create
    /// manualIcon first, because this method has no null check.
    /// </summary>
    void updateCrewRingColor()
    {
        manualIcon.GetComponent<ParticleSystem>().startColor = bodyColorAI;
    }

    /// <summary>
    /// The sound is requested only while jetpackSound is null, and the EVA effect is loaded into
    /// particle slot 2 only once, so repeated calls do not stack.
    /// </summary>
    void startJetpack()
    {
        if (jetpackSound == null)
        {
            Manager.GetComponent<ManagerAudio>().playJetpackSound(gameObject);
        }
        if (particle2 != "EVA")
        {
            loadParticle("EVA", 2, "texture update");
            updateCurrentParticlePosition();
        }
    }

    /// <summary>
    /// The manager's list entry is removed and the AudioSource is stopped, its loop turned off and
    /// its clip cleared before the object goes back to the pool. This keeps a reused pooled object
    /// from carrying the old jetpack settings.
    /// </summary>
    void stopJetpack()
    {
        if (jetpackSound != null)
        {
            Manager.GetComponent<ManagerAudio>().removeJetpackSoundFromAudioList(jetpackSound);
            jetpackSound.GetComponent<AudioSource>().Stop();
            jetpackSound.GetComponent<AudioSource>().loop = false;
            jetpackSound.GetComponent<AudioSource>().clip = null;
            jetpackSound.DestroyAPS();
            jetpackSound = null;
        }
        stopParticles(false, true, "jetpack stoppage");
    }

    /// <summary>
    /// The health and oxygen bar colors come from the TileMap's Structures rather than the crew's
    /// ship. This repaints the fills that the Airlock branch made transparent.
    /// </summary>
    public void updateSelectionIconColors()
    {
        if (selectedIcon != null)
        {
            selectedIcon.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].healthBar;
            selectedIcon.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].oxygenBar;
        }
        if (healthIcon != null)
        {
            healthIcon.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].healthBar;
        }
        if (oxygenIcon != null)
        {
            oxygenIcon.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].oxygenBar;
        }
    }

    /// <summary>
    /// The chair tile is found from myUtilityReference in the same world-to-tile way as the
    /// captain's chair, and its rotation is read from structureParts[0].z.
    /// </summary>
    void sitInChair(bool toEat)
    {
        int rotation = (int)myShip.GetComponent<Tiles>().tiles[(int)(myUtilityReference.x - myShip.gameObject.transform.position.x), (int)(myUtilityReference.z - (myShip.gameObject.transform.position.z - 1))].structureParts[0].z;
        float posX = myUtilityReference.x;
        float posZ = myUtilityReference.z;
        // The item tint defaults to the plant color and becomes the chair color only when the
        // chair has rotation 0, the only case that draws a chair sprite: 3 when eating and 4
        // otherwise.
        itemColorAI = myShip.GetComponent<Structures>().structure[0].structurePlantColor;
        if (rotation == 0)
        {
            if (toEat)
            {
                Items.GetComponent<SpriteRenderer>().sprite = itemSprites[3];
            }
            else
            {
                Items.GetComponent<SpriteRenderer>().sprite = itemSprites[4];
            }
            itemColorAI = myShip.GetComponent<Structures>().structure[0].structureChairColor;
        }
        // Side-facing chairs shift the crew 0.25 in x and force its facing, which later sets
        // flipX. Rotation 2 moves it 0.1 back in z instead.
        if (rotation == 1)
        {
            posX = myUtilityReference.x + 0.25f;
            moveDirection = "Right";
        }
        if (rotation == 2)
        {
            posZ = myUtilityReference.z - 0.1f;
        }
        if (rotation == 3)
        {
            posX = myUtilityReference.x - 0.25f;
            moveDirection = "Left";
        }
        // All rotations add 0.33 to z. For example, rotation 2 with the chair at z 7 ends at 6.9 +
        // 0.33 = 7.23. Avoidance is then turned off so the crew stays seated.
        gameObject.transform.position = new Vector3(posX, transform.position.y, posZ + 0.33f);
        gameObject.GetComponent<RVOController>().enabled = false;
    }
    /// <summary>
    /// The tint is changed only while the Items slot shows one of the chair sprites: 3 or 4 from
    /// sitInChair, or 15 for the captain's chair.
    /// </summary>
    public void colorMyChairForRemoval()
    {

        if (Items.GetComponent<SpriteRenderer>().sprite == itemSprites[3] || Items.GetComponent<SpriteRenderer>().sprite == itemSprites[4] || Items.GetComponent<SpriteRenderer>().sprite == itemSprites[15])
        {

            Items.GetComponent<SpriteRenderer>().color = myShip.GetComponent<Tiles>().removeDeconstruct;

        }
    }
    /// <summary>
    /// This undoes colorMyChairForRemoval under the same sprite check, restoring
    /// structureChairColor for all three chair sprites.
    /// </summary>
    public void colorMyChairForRemovalOfRemoval()
    {


        if (Items.GetComponent<SpriteRenderer>().sprite == itemSprites[3] || Items.GetComponent<SpriteRenderer>().sprite == itemSprites[4] || Items.GetComponent<SpriteRenderer>().sprite == itemSprites[15])
        {

            Items.GetComponent<SpriteRenderer>().color = myShip.GetComponent<Structures>().structure[0].structureChairColor;

        }
    }

    /// <summary>
    /// The uniform color is chosen by aiType. An unlisted aiType leaves bodyColorAI as it was.
    /// </summary>
    void updateCrewSpriteColors()
    {
        //coloring play
        if (aiType == "Untrained")
        {
            bodyColorAI = myShip.GetComponent<Structures>().structure[0].generalUniform;

        }
        else if (aiType == "Science")
        {
            bodyColorAI = myShip.GetComponent<Structures>().structure[0].scienceUniform;

        }
        else if (aiType == "Systems")
        {
            bodyColorAI = myShip.GetComponent<Structures>().structure[0].systemsUniform;

        }
        else if (aiType == "Engineer")
        {
            bodyColorAI = myShip.GetComponent<Structures>().structure[0].engineerUniform;

        }
        else if (aiType == "Military")
        {
            bodyColorAI = myShip.GetComponent<Structures>().structure[0].militaryUniform;

        }
        else if (aiType == "Captain")
        {
            bodyColorAI = myShip.GetComponent<Structures>().structure[0].captainUniform;

        }

        // All seven renderers take their stored tint here, so a color field changed without a
        // later call to this method does not show.
        Body.GetComponent<SpriteRenderer>().color = bodyColorAI;
        Items.GetComponent<SpriteRenderer>().color = itemColorAI;
        Upgrade.GetComponent<SpriteRenderer>().color = upgradeColorAI;
        Decoration.GetComponent<SpriteRenderer>().color = decorationColorAI;
        Hair.GetComponent<SpriteRenderer>().color = hairColorAI;
        Face.GetComponent<SpriteRenderer>().color = faceColorAI;
        Head.GetComponent<SpriteRenderer>().color = headColorAI;

    }

    /// <summary>
    /// Body, head and hair come from the type indices, and aiGender 0 selects the female hair list.
    /// Out-of-range indices are not checked.
    /// </summary>
    public void updateCrewDefaults()
    { //sets default character info
        Body.GetComponent<SpriteRenderer>().sprite = bodySprites[bodyType];
        Head.GetComponent<SpriteRenderer>().sprite = headSprites[headType];
        if (aiGender == 0)
        {
            Hair.GetComponent<SpriteRenderer>().sprite = hairFemaleSprites[hairType];
        }
        else
        {
            Hair.GetComponent<SpriteRenderer>().sprite = hairMaleSprites[hairType];
        }
    }

    /// <summary>
    /// Every path leaves aiMoralCache equal to aiMoral, and runFaceUpdate runs whether or not
    /// morale changed.
    /// </summary>
    void updateFace()
    {
        if (aiMoralCache == aiMoral)
        {
            aiMoralCache = aiMoral;
            if (aiTask == "Sleeping" || aiTask == "Eating" || isDead)
            {
                aiMoralCache = aiMoral;
            }
        }
        else
        {
            //current moral has changed
            aiMoralCache = aiMoral;
        }
        runFaceUpdate();
    }

    /// <summary>
    /// Morale bands map to face index ranges, and the integer Random.Range excludes its maximum: up
    /// to 4 gives 3 to 6, up to 8 gives 7 to 10, up to 15 gives 11 to 16, up to 20 gives 17 to 20,
    /// and above that 21 to 24. For example, aiMoral 12 gives a face from 11 to 16. Because the
    /// pick is random on each call, the face can change on any refresh even when morale is
    /// unchanged.
    /// </summary>
    public void runFaceUpdate()
    {
        int randomInt = 0;
        if (aiMoral <= 4)
        {
            randomInt = UnityEngine.Random.Range(3, 7);
        }
        else if (aiMoral <= 8)
        {
            randomInt = UnityEngine.Random.Range(7, 11);
        }
        else if (aiMoral <= 15)
        {
            randomInt = UnityEngine.Random.Range(11, 17);
        }
        else if (aiMoral <= 20)
        {
            randomInt = UnityEngine.Random.Range(17, 21);
        }
        else
        {
            randomInt = UnityEngine.Random.Range(21, 25);
        }
        Face.GetComponent<SpriteRenderer>().sprite = faceSprites[randomInt];
    }
}
