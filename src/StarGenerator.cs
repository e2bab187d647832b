using UnityEngine;
/// <summary>
/// Sets up a star's values from its type, places a pooled star and starts its drift and sound.
/// The stars' counterpart of PlanetGenerator; generation state is kept in these fields between
/// the steps.
/// </summary>
public class StarGenerator : MonoBehaviour
{
    [Header("Colors")]
    public Color colorYellow = new Color(1f, 0.85f, 0.45f, 1f);
    public Color colorRed = new Color(1f, 0.4f, 0.3f, 1f);
    public Color colorBlue = new Color(0.55f, 0.7f, 1f, 1f);
    private GameObject starParticles;
    private Vector3 spawnPosition;
    private int StarType;
    private float StarVelocity;
    private float StarSize;
    private Color StarColor;
    private GameObject Star;

    void Start()
    {
        // Must run before ManualGenerationStar. The pool parents each star under this object, and
        // deletePrevious walks its children.
        starParticles = GameObject.Find("StarParticles");
    }

    /// <summary>
    /// type is 0 yellow, 1 red or 2 blue, as the seeded star types are drawn in ManagerEncounters.
    /// </summary>
    public void ManualGenerationStar(float pos, float height, bool deletePrevious, int type)
    {
        if (deletePrevious)
        {
            // Through destroyStar, so a star's looping sound stops with it.
            foreach (Transform child in starParticles.transform)
            {
                child.GetComponent<StarParent>().destroyStar();
            }
        }
        RandomiseValues(pos, height, type);
        StarGeneration();
        ExportValuesToStar();
    }

    void RandomiseValues(float pos, float height, int type)
    {
        // Height sets z; y puts the star behind the planets at -900.
        spawnPosition = new Vector3(pos, -950f, height);
        StarType = type;

        // Red stars are the largest and blue the smallest. Sizes keep one decimal.
        if (StarType == 1)
        {
            StarColor = colorRed;
            StarSize = (Mathf.Round(Random.Range(14f, 20f) * 10)) / 10;
        }
        else if (StarType == 2)
        {
            StarColor = colorBlue;
            StarSize = (Mathf.Round(Random.Range(6f, 9f) * 10)) / 10;
        }
        else
        {
            StarColor = colorYellow;
            StarSize = (Mathf.Round(Random.Range(9f, 13f) * 10)) / 10;
        }
        // From a spawn at z 150 a star is gone past z -150 after 300 units, about two to three
        // minutes at these speeds.
        StarVelocity = (Mathf.Round(Random.Range(1.5f, 2.5f) * 100)) / 100;
    }

    void StarGeneration()
    {
        PoolingSystem pool = PoolingSystem.Instance;
        Star = pool.InstantiateAPS("Star", spawnPosition, Quaternion.Euler(0, 0, 0), starParticles);
        Star.transform.localScale = new Vector3(StarSize, StarSize, StarSize);
        Star.GetComponent<Renderer>().material.SetColor("_Color", StarColor);
    }

    /// <summary>
    /// Copies the values onto the star's StarParent, which saves the type, then starts its drift
    /// and its sound.
    /// </summary>
    void ExportValuesToStar()
    {
        Star.GetComponent<StarParent>().type = StarType;
        Star.GetComponent<StarParent>().velocity = StarVelocity;
        Star.GetComponent<StarParent>().paused = false;
        Star.GetComponent<StarParent>().startStarMovement();
        GetComponent<ManagerAudio>().playSoundStarLoop(Star);
    }
}
