/*
 * Builds procedural planets. ManualGeneration picks random parameters and colors
 * (RandomiseValues), spawns a "Planet" object from PoolingSystem and configures its hierarchy and
 * shader (PlanetShaderGeneration), then copies the chosen values onto the spawned object's
 * PlanetParent component (ExportValuesToPlanet). createPlanetFromSave follows the same path but
 * starts from stored values instead of random ones. The steps pass data through shared fields:
 * gradient key arrays, colors, Perlin parameters and references to the last spawned objects. Each
 * step reads what the one before it wrote, so they must run in this order. The nested noise class
 * turns a seeded permutation into lookup textures that the planet shader samples.
 */
using UnityEngine;
/// <summary>
/// PlanetComplete stops ManualGeneration from starting a new build until the previous one has
/// reached the end of PlanetShaderGeneration.
/// </summary>
public class PlanetGenerator : MonoBehaviour
{
    [Header("Colors")]
    public Color colorOne;
    public Color colorTwo;
    private GameObject planetParticles;
    /// <summary>
    /// Four keys at times 0, 0.5, 0.8 and 1; the shader's land colors are sampled from it.
    /// </summary>
    public Gradient GroundGradient;
    /// <summary>
    /// Two keys at times 0 and 1; the shore, water and planet atmosphere colors are sampled from
    /// it.
    /// </summary>
    public Gradient OceanGradient;
    public Color CloudColor;
    public Color AtmoColor;

    /// <summary>
    /// Working key arrays, rebuilt from scratch each time a gradient is set.
    /// </summary>
    GradientColorKey[] gck1;
    GradientAlphaKey[] gak1;

    GradientColorKey[] gck2;
    GradientAlphaKey[] gak2;
    [Header("Planet Behavior")]
    public float PlanetVelocity = 0;
    /// <summary>
    /// Overwritten by RandomiseValues or createPlanetFromSave before every spawn.
    /// </summary>
    private Vector3 spawnPosition = new Vector3(66.5f, -970.0f, 85f);
    private GameObject planetModel;
    /// <summary>
    /// Used both as the Planet child's local scale and as the shader's _Radius.
    /// </summary>
    private float radius = 10f;
    public float RotationSpeed = 0.02f;
    public float CloudMovementSpeed = 0.1f;
    public float CloudRotationSpeed = 0.2f;
    public float PlanetParentRadius = 1;
    /// <summary>
    /// 52.5 is a sentinel: at exactly this value PlanetShaderGeneration keeps its default shore
    /// level instead of deriving one.
    /// </summary>
    public float LandMassPercentage = 52.5f;
    public bool PolarCaps = true;
    public bool GenerateClouds = true;
    /// <summary>
    /// Reset to false at the start of every PlanetShaderGeneration run.
    /// </summary>
    private bool GenerateCities = false;
    public Material PlanetMaterial;
    private GameObject PlanetParent;
    private GameObject PlanetAxis;
    private GameObject Planet;
    private GameObject Atmosphere;

    public bool UseCustomCloudColor = true;
    public bool UseCustomAtmoColor = true;
    public bool UseCustomGradients = true;

    //Perlin Scripts
    int perlin_seed;
    /// <summary>
    /// Noise settings for the shader; PlanetShaderGeneration resets them to these defaults on every
    /// run.
    /// </summary>
    float perlin_frequency = 3f;
    float perlin_lacunarity = 3f;
    float perlin_gain = 0.5f;

    /// <summary>
    /// Style code that selects the branches in RandomiseValues and PlanetShaderGeneration.
    /// </summary>
    public int RPColor = 0;
    private bool PlanetComplete = true;
    public bool paused = false;

    /// <summary>
    /// Flat copies of the gradient key colors, so the palette can be exported and later passed back
    /// into createPlanetFromSave.
    /// </summary>
    public Color gck1_0;
    public Color gck1_1;
    public Color gck1_2;
    public Color gck1_3;
    public Color gck2_0;
    public Color gck2_1;

    void Start()
    {
        // Looked up by name; ManualGeneration dereferences it, so the object must exist before the
        // first call.
        planetParticles = GameObject.Find("PlanetParticles");
    }

    public void ManualGeneration(float pos, float height, bool deletePrevious) {

        if (deletePrevious) {
            // Removes every planet already parented under planetParticles, through DestroyAPS,
            // before spawning the new one there.
            foreach (Transform child in planetParticles.transform) {
                child.gameObject.DestroyAPS();
            }
        }
        // PlanetShaderGeneration sets this flag back to true at its end, so a build that stops
        // partway blocks all later calls.
        if (PlanetComplete) {
            PlanetComplete = false;
            RandomiseValues(pos, height);
            // Integer Random.Range excludes the upper bound, so the axis yaw is a whole degree
            // from 0 to 359.
            PlanetShaderGeneration(Random.Range(0,360));
            ExportValuesToPlanet();
        }
        
             
    }

    void Update()
    {
        if (Planet) {
        }
    }

    /// <summary>
    /// Rolls new motion values, land share and palette, and writes them into fields and both
    /// gradients for PlanetShaderGeneration to read.
    /// </summary>
    void RandomiseValues(float pos, float height) {

        // The y coordinate is fixed; pos and height supply x and z.
        spawnPosition = new Vector3 (pos,-900f,height);

        // RPColor is set to 2 here, so the gas-giant branches below are the ones taken.
        RPColor = 2;
        // Rounds to two decimals: 0.1234 × 100 = 12.34, rounded to 12, then 0.12.
        CloudMovementSpeed = (Mathf.Round(Random.Range(0.03f,0.2f)*100))/100;
        CloudRotationSpeed = (Mathf.Round(Random.Range(0.05f,0.3f)*100))/100;
        PlanetParentRadius = Random.Range(0.1f, 3.5f);
        PlanetVelocity = 0;
        // Rounds to three decimals: 0.01234 → 12.34 → 12 → 0.012.
        RotationSpeed = (Mathf.Round(Random.Range(0.007f,0.02f)*1000))/1000;
        // Integer Range(0,2) returns 0 or 1, so about half of planets spin the other way.
        if (Random.Range(0,2) == 0) {
            RotationSpeed = -RotationSpeed;
        }
        // Base value; most RPColor codes replace it just below.
        LandMassPercentage =  (Mathf.Round(Random.Range(33.3f,52.5f)*100))/100;

        if (RPColor == 0) {
            LandMassPercentage =  (Mathf.Round(Random.Range(52.3f,52.5f)*100))/100;
        }
         else if (RPColor == 1) {
            LandMassPercentage =  (Mathf.Round(Random.Range(57.3f,62.5f)*100))/100;
        }
        else if (RPColor == 2) {
            // For example, 47.126 becomes 47.13. Values above 50 give a negative shore level in
            // PlanetShaderGeneration.
            LandMassPercentage =  (Mathf.Round(Random.Range(40.3f,53.5f)*100))/100;
        }
        else if (RPColor == 3) {
            LandMassPercentage =  (Mathf.Round(Random.Range(50.3f,53.5f)*100))/100;
        }
        else if (RPColor == 5) {
            LandMassPercentage = 20f;
        }

        
        // Doubled, these give key times 0.5 and 0.8, the same times PlanetShaderGeneration uses
        // for its level colors.
        float midOne = 0.4f; //layer 3
        float midTwo = 0.25f; //layer 2

        gck1 = new GradientColorKey[4]; //Ground Gradient
        gck1[0].time =  0f;
        gck1[1].time =  midTwo*2f;
        gck1[2].time =  midOne*2f;
        gck1[3].time =  1f;

        gck2 = new GradientColorKey[2]; //Ocean Gradient
        gck2[0].time =  0f;
        gck2[1].time =  1f;

        gak1  = new GradientAlphaKey[2]; 

        gak1[0].alpha = 1;
        gak1[1].alpha = 1;

        gak1[0].time = 0;
        gak1[1].time = 1;

        gak2  = new GradientAlphaKey[2]; 

        gak2[0].alpha = 1;
        gak2[1].alpha = 1;

        gak2[0].time = 0;
        gak2[1].time = 1;

        // The atmosphere takes the current nebula color from ManagerEncounters, scaled by a random
        // 0.8–1.2 factor.
        AtmoColor = adjustColorRandom(GetComponent<ManagerEncounters>().returnCurrentNebulaColor());
        
        CloudColor = AtmoColor;

        if (RPColor == 0) {
            //Green Planet
            gck1[0].color = GetComponent<ManagerEncounters>().returnRandomColor();

            gck2[0].color = adjustColorBrightness(AtmoColor, 0.5f);
        }
        else if (RPColor == 1) {
            //Red Planet

            gck1[0].color = colorOne;
            gck2[0].color = colorTwo;
        }
        else if (RPColor == 2) {
            //GasGiant

            gck1[0].color = GetComponent<ManagerEncounters>().returnRandomColor();
            // Rerolls until the ground base color differs from the atmosphere color.
            while (gck1[0].color == AtmoColor) {
                gck1[0].color = GetComponent<ManagerEncounters>().returnRandomColor();
            }
            // The ocean base is the atmosphere color at half brightness.
            gck2[0].color = adjustColorBrightness(AtmoColor, 0.5f);
        } 
        else if (RPColor == 3) {
            //Gray Blank

            gck1[0].color = GetComponent<ManagerEncounters>().returnRandomColor();
            gck2[0].color = adjustColorRandom(gck1[0].color);
            CloudColor = Color.clear;
        }
        else {
            //Random Color

            gck1[0].color = GetComponent<ManagerEncounters>().returnRandomColor();

            while (gck1[0].color == AtmoColor) {
                gck1[0].color = GetComponent<ManagerEncounters>().returnRandomColor();
            }
            // Integer range, 0 to 7; each value picks one ocean-color rule.
            int colorRand = Random.Range(0,8);
            if (colorRand == 0) {
                gck2[0].color = adjustColorBrightness(gck1[0].color, Random.Range(0.1f,0.5f));
            }
            else if (colorRand == 1) {
                gck2[0].color = adjustColorBrightness(gck1[0].color, Random.Range(0.5f,0.9f));
            }
            else if (colorRand == 2) {
                gck2[0].color = GetComponent<ManagerEncounters>().randomColors[13];
            }
            else if (colorRand == 3) {
                gck2[0].color = GetComponent<ManagerEncounters>().randomColors[14];
            }
            else if (colorRand == 4) {
                gck2[0].color = GetComponent<ManagerEncounters>().randomColors[15];
            }
            else if (colorRand == 5) {
                gck2[0].color = GetComponent<ManagerEncounters>().randomColors[16];
            }
            else if (colorRand == 6) {
                gck2[0].color = GetComponent<ManagerEncounters>().randomColors[7];
            }
            else if (colorRand == 7) {
                gck2[0].color = GetComponent<ManagerEncounters>().randomColors[8];
            }
        }
        
        
        // The other ground keys are darker copies of the base: for base (0.5, 0.6, 0.2), key 1 is
        // (0.2, 0.24, 0.08).
        gck1[1].color = adjustColorBrightness(gck1[0].color, 0.4f);
        gck1[2].color = adjustColorBrightness(gck1[0].color, 0.7f);
        gck1[3].color =  adjustColorBrightness(gck1[0].color, 0.9f);

        // The deep end of the ocean is 75% of its base color.
        gck2[1].color = adjustColorBrightness(gck2[0].color, 0.75f);

        // Writes the keys into the inspector-visible gradients that PlanetShaderGeneration
        // samples.
        GroundGradient.SetKeys(gck1,gak1);
        OceanGradient.SetKeys(gck2,gak2);

        // Copied out so ExportValuesToPlanet can hand the palette to the spawned planet.
        gck1_0 = gck1[0].color;
        gck1_1 = gck1[1].color;
        gck1_2 = gck1[2].color;
        gck1_3 = gck1[3].color;
        gck2_0 = gck2[0].color;
        gck2_1 = gck2[1].color;
    }

    /// <summary>
    /// Scales r, g and b by the same factor and forces alpha to 1. Factors above 1, such as the
    /// shore's 1.2, can push channels past 1.
    /// </summary>
    Color adjustColorBrightness(Color color, float brightness) {
        return new Color(color.r*brightness, color.g*brightness, color.b*brightness, 1);
    }

    /// <summary>
    /// A single random factor is applied to all three channels, so the hue is kept and only the
    /// brightness shifts by up to 20%.
    /// </summary>
    Color adjustColorRandom(Color color) {
        float brightness = Random.Range(0.8f,1.2f);
        return new Color(color.r*brightness, color.g*brightness, color.b*brightness, 1);
    }

    /// <summary>
    /// Spawns the planet hierarchy, derives the level thresholds from RPColor and
    /// LandMassPercentage, and pushes thresholds, colors and noise textures into the planet
    /// material.
    /// </summary>
    void PlanetShaderGeneration(float rotation) {

        //Default Vars
        perlin_frequency = 3f;
        // These defaults, and the flag resets below, replace whatever the fields held before,
        // including values set by createPlanetFromSave.
        perlin_lacunarity = 3f;
        perlin_gain = 0.5f;

        GenerateClouds = true;
        GenerateCities = false;


        PoolingSystem pool = PoolingSystem.Instance;
        // Spawns at spawnPosition with no rotation, under planetParticles.
        PlanetParent = pool.InstantiateAPS("Planet", spawnPosition, Quaternion.Euler(0, 0, 0), planetParticles);
        // Layer 21 is set on the parent, axis, planet and atmosphere objects.
        PlanetParent.gameObject.layer = 21;
        PlanetParent.transform.localScale = new Vector3(PlanetParentRadius,PlanetParentRadius,PlanetParentRadius);

        // The prefab must have child 0 as the axis, whose child 0 is the planet mesh, and child 1
        // as the atmosphere.
        PlanetAxis = PlanetParent.gameObject.transform.GetChild(0).gameObject;
        // A pitch of 270 tips the axis; rotation gives each planet its own yaw.
        PlanetAxis.transform.rotation = Quaternion.Euler(270, rotation, 0);
        PlanetAxis.gameObject.layer = 21;

        Planet = PlanetAxis.gameObject.transform.GetChild(0).gameObject;
        
        Planet.gameObject.layer = 21;
        Planet.name = "Planet";
        Planet.transform.localScale = new Vector3(radius,radius,radius);
        Atmosphere = PlanetParent.gameObject.transform.GetChild(1).gameObject;
        Atmosphere.gameObject.layer = 21;
        Atmosphere.GetComponent<Renderer>().material.SetColor("_AtmoColor", AtmoColor);

        // Every planet starts from PlanetMaterial; all the SetFloat and SetColor calls below go to
        // this renderer's material.
        Planet.GetComponent<Renderer>().material = PlanetMaterial;

        // Default thresholds; the RPColor branches below override some of them.
        int planetType = 0;
        float icePeak = 2f;
        float waterLevel = 0f;
        float peakLevel = 0.5f;
        float lvl3 = 0.4f;
        float lvl2 = 0.25f;
        float lvl1 = 0.1f;

        float shoreLevel = 0.05f;
        float iceLevel = 0.65f;

        //Land not 52
        if (LandMassPercentage != 52.5f) {
            // Example: a land share of 45 gives -((90 - 100) / 100) = 0.1, and 53.5 gives -0.07,
            // so more land lowers the shore level.
            shoreLevel = -((LandMassPercentage*2-100)/100);
        }

        if (!UseCustomGradients) {
            GroundGradient = new Gradient();
            OceanGradient = new Gradient();
        }

        // These times use the default lvl2 and lvl3, because the RPColor branches that change them
        // run later.
        gck1 = new GradientColorKey[4];
        gck1[0].time =  0f;
        gck1[1].time =  lvl2*2f;
        gck1[2].time =  lvl3*2f;
        gck1[3].time =  1f;

        gck2 = new GradientColorKey[2];
        gck2[0].time =  0f;
        gck2[1].time =  1f;

        gak1  = new GradientAlphaKey[2]; 

        gak1[0].alpha = 1;
        gak1[1].alpha = 1;

        gak1[0].time = 0;
        gak1[1].time = 1;

        gak2  = new GradientAlphaKey[2]; 

        gak2[0].alpha = 1;
        gak2[1].alpha = 1;

        gak2[0].time = 0;
        gak2[1].time = 1;
        float cloudLevel = 0.05f;

        // Without custom colors, clouds and atmosphere fall back to white; RPColor 2 replaces both
        // with tan tones below.
        if (!UseCustomCloudColor) {
            CloudColor = new Color(1f, 1f, 1f, 1f);
        }
        if (!UseCustomAtmoColor) {
            AtmoColor = new Color(1f, 1f, 1f, 1f);
        }
        //RPColor 0 - Green Planet
        //RPColor 1 - Red Planet
        //RPColor 2 - Gray Gas Giant
        //RPColor 3 - Gray Blank Wasteland
        //RPColor 4 - Random Colors
        //RPColor 5 - Atmo Gas Giant
        //RPColor 6 - Bright Atmo Gas Giant

        if (RPColor == 0) {
            icePeak = 1.8f;
            planetType = 0;
            GenerateCities = false;
        }
        else if (RPColor == 1) {
            iceLevel = 1f;
            waterLevel = 0f;
            icePeak = 0f;
            planetType = 2;
            GenerateCities = false;
            GenerateClouds = true;
        }
        else if (RPColor == 2) {

            if (!UseCustomCloudColor) {
                CloudColor = new Color(0.71f, 0.59f, 0.45f, 1f);
            }
            if (!UseCustomAtmoColor) {
                AtmoColor = new Color(0.86f, 0.69f, 0.60f, 1f);
            }

            iceLevel = 0.65f;
            peakLevel = 0.5f;
            lvl3 = 0.25f;
            lvl2 = 0.05f;
            lvl1 = -0.2f;
            // The fixed -0.1 shore applies only at the 52.5 sentinel; any other land share keeps
            // the value derived above.
            if (LandMassPercentage == 52.5f) {  
                shoreLevel = -0.1f;
            }
            waterLevel = -0.5f;
            icePeak = 2.15f;

            planetType = 2;
            GenerateCities = false;
            GenerateClouds = true;
        }
        else if (RPColor == 3) {
            peakLevel = 0.5f;
            lvl3 = 0.25f;
            lvl2 = 0.05f;
            lvl1 = -0.2f;
            perlin_frequency = 2f;
            // Only RPColor 3 randomizes lacunarity and gain, so this style varies its noise detail
            // between planets.
            perlin_lacunarity = Random.Range(0.75f,2.1f); 
            perlin_gain = Random.Range(0.3f,0.7f);
            if (LandMassPercentage == 52.5f) {              
                shoreLevel = -0.1f;
            }
            waterLevel = -0.5f;
            planetType = 6;
            GenerateCities = false;
            GenerateClouds = true;
        }
        else if (RPColor == 4 || RPColor == 5) {
            planetType = 3;
        }
        else if (RPColor == 6) {
            planetType = 2;
        }

        

        // Keys are written here only when the gradients were replaced above; otherwise the
        // gradients set by RandomiseValues or the save are kept.
        if (!UseCustomGradients) {
            GroundGradient.SetKeys(gck1,gak1);
            OceanGradient.SetKeys(gck2,gak2);
        }

        
        // Disabling polar caps sets iceLevel to 1, the same value RPColor 1 uses.
        if (!PolarCaps) {
            iceLevel = 1;
        }
        
        // The int code is passed as a float, because the shader reads _PlanetType with SetFloat.
        Planet.GetComponent<Renderer>().material.SetFloat("_PlanetType",planetType);
        Planet.GetComponent<Renderer>().material.SetFloat("_IceStrength",icePeak);
        Planet.GetComponent<Renderer>().material.SetFloat("_Radius",radius);
        Planet.GetComponent<Renderer>().material.SetFloat("_PeakLevel",peakLevel);
        Planet.GetComponent<Renderer>().material.SetFloat("_Level3",lvl3);
        Planet.GetComponent<Renderer>().material.SetFloat("_Level2",lvl2);
        Planet.GetComponent<Renderer>().material.SetFloat("_Level1",lvl1);
        Planet.GetComponent<Renderer>().material.SetFloat("_ShoreLevel",shoreLevel);
        Planet.GetComponent<Renderer>().material.SetFloat("_WaterLevel",waterLevel);

        // Peak color comes from near the start of the ground gradient, time 0 to 0.1.
        Planet.GetComponent<Renderer>().material.SetColor("_PeakColor", GroundGradient.Evaluate(0f + Random.Range(0f,0.1f)));

        // Sampled around each level's threshold time: for RPColor 2, lvl3 = 0.25 gives 0.5 ± 0.1.
        Planet.GetComponent<Renderer>().material.SetColor("_Level3Color", GroundGradient.Evaluate(lvl3*2f+ Random.Range(-0.1f,0.1f))); 
        Planet.GetComponent<Renderer>().material.SetColor("_Level2Color", GroundGradient.Evaluate(lvl2*2f + Random.Range(-0.1f,0.1f)));
        Planet.GetComponent<Renderer>().material.SetColor("_Level1Color", GroundGradient.Evaluate(1+ Random.Range(-0.1f,0.1f)));

        // Shore color is the shallow ocean key brightened by 20%.
        Planet.GetComponent<Renderer>().material.SetColor("_ShoreColor", adjustColorBrightness(OceanGradient.Evaluate(0),1.2f));
        Planet.GetComponent<Renderer>().material.SetColor("_WaterColor", OceanGradient.Evaluate(1+ Random.Range(-0.1f,0f)));
        // The planet's own _AtmoColor comes from the ocean gradient; the Atmosphere child got
        // AtmoColor above.
        Planet.GetComponent<Renderer>().material.SetColor("_AtmoColor", OceanGradient.Evaluate(0 + Random.Range(-0.1f,0.1f)));
        

        Planet.GetComponent<Renderer>().material.SetFloat("_IceLevel",iceLevel);

        Planet.GetComponent<Renderer>().material.SetColor("_AtmosNear",AtmoColor);
        // Dividing a Color divides all four channels, so alpha also drops from 1 to 0.25.
        Planet.GetComponent<Renderer>().material.SetColor("_AtmosFar",AtmoColor/4);


        // Integer range, so seeds run from 0 to 99998.
        perlin_seed = Random.Range(0, 99999);
        // The constructor reseeds Unity's shared Random, so every later Random call, including the
        // color offsets and the cloud seed, follows from perlin_seed.
        PerlinScriptCSharp perlin = new PerlinScriptCSharp(perlin_seed);
        // Rebuilds both textures from the shuffled table.
        perlin.LoadResourcesFor3DNoise();
        // Each Load call destroys the texture this object built before and returns a new one; the
        // material keeps the latest.
        Planet.GetComponent<Renderer>().material.SetTexture("_PermTable2D", perlin.LoadPermTable2D());
        Planet.GetComponent<Renderer>().material.SetTexture("_Gradient3D", perlin.LoadGradient3D());
        Planet.GetComponent<Renderer>().material.SetFloat("_Frequency",perlin_frequency);
        Planet.GetComponent<Renderer>().material.SetFloat("_Lacunarity",perlin_lacunarity);
        Planet.GetComponent<Renderer>().material.SetFloat("_Gain",perlin_gain);

        Planet.GetComponent<Renderer>().material.SetFloat("_isClouds",0f);

        // Clouds use a second noise table with its own seed, but the same frequency and lacunarity
        // as the ground.
        if (GenerateClouds) {
            perlin_seed = Random.Range(0, 99999);
            PerlinScriptCSharp perlinCloud = new PerlinScriptCSharp(perlin_seed);
            perlinCloud.LoadResourcesFor3DNoise();

            Planet.GetComponent<Renderer>().material.SetFloat("_isClouds",1f);
            Planet.GetComponent<Renderer>().material.SetTexture("_CloudPermTable2D", perlinCloud.LoadPermTable2D());
            Planet.GetComponent<Renderer>().material.SetTexture("_CloudGradient3D", perlinCloud.LoadGradient3D());
            Planet.GetComponent<Renderer>().material.SetFloat("_CloudFrequency",perlin_frequency);
            Planet.GetComponent<Renderer>().material.SetFloat("_CloudLacunarity",perlin_lacunarity);
            Planet.GetComponent<Renderer>().material.SetFloat("_CloudLevel",cloudLevel);
            Planet.GetComponent<Renderer>().material.SetColor("_CloudColor",CloudColor);

            Planet.GetComponent<Renderer>().material.SetColor("_AtmosNear",AtmoColor);
            // With clouds on, the far atmosphere color becomes the cloud color instead of the
            // quarter-strength AtmoColor.
            Planet.GetComponent<Renderer>().material.SetColor("_AtmosFar",CloudColor);
        }

        if (GenerateCities) {
            Planet.GetComponent<Renderer>().material.SetFloat("_isCities",1f);
        } else {
            Planet.GetComponent<Renderer>().material.SetFloat("_isCities",0f);
        }

        // Reopens ManualGeneration for the next planet.
        PlanetComplete = true;
        PlanetParent.GetComponent<PlanetParent>().startPlanetMovement();
    }

     /// <summary>
     /// Must run after PlanetShaderGeneration, because it writes to the PlanetParent object that
     /// call spawns.
     /// </summary>
     void ExportValuesToPlanet() {
        PlanetParent.GetComponent<PlanetParent>().spawnPosition = spawnPosition;
        PlanetParent.GetComponent<PlanetParent>().RPColor = RPColor;
        PlanetParent.GetComponent<PlanetParent>().CloudMovementSpeed = CloudMovementSpeed;
        PlanetParent.GetComponent<PlanetParent>().CloudRotationSpeed = CloudRotationSpeed;
        PlanetParent.GetComponent<PlanetParent>().PlanetParentRadius = PlanetParentRadius;
        PlanetParent.GetComponent<PlanetParent>().LandMassPercentage = LandMassPercentage;

        PlanetParent.GetComponent<PlanetParent>().AtmoColor = AtmoColor;
        PlanetParent.GetComponent<PlanetParent>().CloudColor = CloudColor;
        PlanetParent.GetComponent<PlanetParent>().gck1_0 = gck1_0;
        PlanetParent.GetComponent<PlanetParent>().gck1_1 = gck1_1;
        PlanetParent.GetComponent<PlanetParent>().gck1_2 = gck1_2;
        PlanetParent.GetComponent<PlanetParent>().gck1_3 = gck1_3;
        PlanetParent.GetComponent<PlanetParent>().gck2_0 = gck2_0;
        PlanetParent.GetComponent<PlanetParent>().gck2_1 = gck2_1;

        PlanetParent.GetComponent<PlanetParent>().perlin_frequency = perlin_frequency;
        PlanetParent.GetComponent<PlanetParent>().perlin_lacunarity = perlin_lacunarity; 
        PlanetParent.GetComponent<PlanetParent>().perlin_gain = perlin_gain;
        PlanetParent.GetComponent<PlanetParent>().GenerateClouds = GenerateClouds;
        PlanetParent.GetComponent<PlanetParent>().GenerateCities = GenerateCities;
    }

    //Load planet from save
    public void createPlanetFromSave(Vector3 pos, int rp, float cm, float cr, float pr, float pv, float rs, float lp, Color atmo, Color cloud, Color c1_0, Color c1_1, Color c1_2, Color c1_3, Color c2_0, Color c2_1, float pf, float pl, float pg, bool cloudbool, bool citiesbool, float rotation)
    {
        // Rebuilds a planet from stored values: restores the fields and the gradients from the
        // saved key colors, then runs the shader setup and export steps that ManualGeneration
        // uses.
        spawnPosition = pos;
        RPColor = rp;
        CloudMovementSpeed = cm;
        CloudRotationSpeed = cr;
        PlanetParentRadius = pr;
        PlanetVelocity = pv;
        RotationSpeed = rs;
        LandMassPercentage = lp;
        // RPColor 5 and 6 store a land share of 0. PlanetShaderGeneration turns that into
        // shoreLevel = -((0 - 100) / 100) = 1.
        if (RPColor == 5 || RPColor == 6) {
            LandMassPercentage = 0; 
        }
        AtmoColor = atmo;
        CloudColor = cloud;

        float midOne = 0.4f; //layer 3
        float midTwo = 0.25f; //layer 2

        // Same key times as RandomiseValues, so the saved colors land on the same positions.
        gck1 = new GradientColorKey[4]; //Ground Gradient
        gck1[0].time =  0f;
        gck1[1].time =  midTwo*2f;
        gck1[2].time =  midOne*2f;
        gck1[3].time =  1f;

        gck2 = new GradientColorKey[2]; //Ocean Gradient
        gck2[0].time =  0f;
        gck2[1].time =  1f;

        gak1  = new GradientAlphaKey[2]; 

        gak1[0].alpha = 1;
        gak1[1].alpha = 1;

        gak1[0].time = 0;
        gak1[1].time = 1;

        gak2  = new GradientAlphaKey[2]; 

        gak2[0].alpha = 1;
        gak2[1].alpha = 1;

        gak2[0].time = 0;
        gak2[1].time = 1;

        // The saved colors are used as they are; no brightness is derived here.
        gck1[0].color = c1_0;
        gck1[1].color = c1_1;
        gck1[2].color = c1_2;
        gck1[3].color = c1_3;

        gck2[0].color = c2_0;
        gck2[1].color = c2_1;

        GroundGradient.SetKeys(gck1,gak1);
        OceanGradient.SetKeys(gck2,gak2);

        perlin_frequency = pf;
        perlin_lacunarity = pl;
        perlin_gain = pg;

        GenerateClouds = cloudbool;
        GenerateCities = citiesbool;

        // The saved yaw is used, instead of a random one.
        PlanetShaderGeneration(rotation);
        ExportValuesToPlanet();
    }


    /// <summary>
    /// Builds a seeded permutation of 0–255 and bakes it into two point-sampled textures, a 2D hash
    /// table and a gradient row, for noise computed in the shader.
    /// </summary>
    class PerlinScriptCSharp {
        Texture2D m_permTable2D;
        Texture2D m_gradient3D;
        
        /// <summary>
        /// Table size; the textures are 256 wide and values fit in one byte.
        /// </summary>
        int SIZE          = 256;
        /// <summary>
        /// Twice SIZE, so indices up to 511 can be read without wrapping.
        /// </summary>
        int[] m_perm      = new int[512];
        
        /// <summary>
        /// Sixteen 3-component vectors: twelve edge directions of a cube, and four that repeat
        /// earlier rows, so a value modulo 16 always hits a row.
        /// </summary>
        float[] GRADIENT3 = new float[] {
                1,  1,  0, 
               -1,  1,  0,
                1, -1,  0, 
               -1, -1,  0,
                1,  0,  1, 
               -1,  0,  1,
                1,  0, -1, 
               -1,  0, -1,
                0,  1,  1, 
                0, -1,  1,
                0,  1, -1, 
                0, -1, -1,
                1,  1,  0, 
                0, -1,  1, 
               -1,  1,  0, 
                0, -1, -1};

        public PerlinScriptCSharp(int seed) {

            
            
            // Built while m_perm is still all zeros; LoadResourcesFor3DNoise rebuilds them after
            // the shuffle.
            m_permTable2D = LoadPermTable2D();
            m_gradient3D = LoadGradient3D();

            // Seeding the shared generator makes the same seed always give the same table.
            Random.seed = seed;
            int i = 0;
      
            // Fills 0–255 in order; i ends at 256.
            for(; i < SIZE; ++i) {
                m_perm[i] = i;
            }
      
            // Walks i from 255 down to 1, swapping each slot with a random one; since only swaps
            // are made, the result is still a permutation.
            while(--i != 0) {
                int t, k = m_perm[i];
                t = Random.Range(0,SIZE);
                m_perm[i] = m_perm[t];
                m_perm[t] = k;
            }
      
            // Mirrors the first half into the second, so perm[256 + n] equals perm[n].
            for(i = 0; i < SIZE; ++i) {
                m_perm[SIZE + i] = m_perm[i];
            }
        }
      
        /// <summary>
        /// Call after construction so both textures reflect the shuffled table.
        /// </summary>
        public void LoadResourcesFor3DNoise() {
            LoadPermTable2D();
            LoadGradient3D();
        }
      
        public Texture2D LoadPermTable2D() {
            // Destroys the previous texture, so repeated calls don't pile up textures.
            if (m_permTable2D != null) Object.Destroy(m_permTable2D);
            // Linear color space and no mipmaps; with point filtering and repeat wrapping, each
            // texel is read exactly as stored.
            m_permTable2D = new Texture2D(SIZE, SIZE, TextureFormat.RGBA32, false, true);
            m_permTable2D.filterMode = FilterMode.Point;
            m_permTable2D.wrapMode = TextureWrapMode.Repeat;
            
            for(int x = 0; x < SIZE; ++x) {
                for(int y = 0; y < SIZE; ++y) {
                    // A can reach 255 + 255 = 510, and A + 1 reaches 511, the last slot of the
                    // doubled table.
                    int A  = m_perm[x    ] + y;
                    int AA = m_perm[A    ];
                    int BA = m_perm[A + 1];
                    
                    // x + 1 reaches 256, which lands in the mirrored half.
                    int B  = m_perm[x + 1] + y;
                    int AB = m_perm[B    ];
                    int BB = m_perm[B + 1];
                    
                    // Dividing by 255 maps each index into [0, 1]; RGBA32 stores it back as the
                    // same byte.
                    m_permTable2D.SetPixel(x, y, new Color(AA / 255f,BA / 255f,AB / 255f,BB / 255f));
                }
            }
            
            m_permTable2D.Apply();
            
            return m_permTable2D;
        }
      
        /// <summary>
        /// One texel per table slot, holding the gradient vector picked by that slot's permutation
        /// value.
        /// </summary>
        public Texture2D LoadGradient3D() {
            if (m_gradient3D != null) Object.Destroy(m_gradient3D);
            m_gradient3D = new Texture2D(SIZE, 1, TextureFormat.RGB24, false, true);
            m_gradient3D.filterMode = FilterMode.Point;
            m_gradient3D.wrapMode = TextureWrapMode.Repeat;
            
            for(int i = 0; i < SIZE; ++i) {
                // The remainder after dividing by 16 picks one of the 16 gradient rows.
                int idx = m_perm[i] % 16;
                
                // Maps components from {-1, 0, 1} to {0, 0.5, 1}: (1, -1, 0) is stored as (1, 0,
                // 0.5).
                float r = (GRADIENT3[idx * 3    ] + 1f) * 0.5f;
                float g = (GRADIENT3[idx * 3 + 1] + 1f) * 0.5f;
                float b = (GRADIENT3[idx * 3 + 2] + 1f) * 0.5f;
                
                m_gradient3D.SetPixel(i, 0, new Color(r,g,b));
            }
            m_gradient3D.Apply();
            
            return m_gradient3D;
        }
    }
}
