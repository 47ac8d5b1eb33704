/*
 * A spawn point that picks a bot type by weighted chance and instantiates it from Resources when
 * nothing similar is too close. Start hides the marker's mesh, uses SpawnBotInit's village sphere
 * to decide whether the point is inside the village, and sums the weights of the types allowed
 * there. SpawnBotInit calls CreateBot when the player is at the right distance. A creature spawns
 * only if no active animal is within about 9.5 units and there are fewer animals than Radar.gr has
 * entries; food or water spawns only if no food or water is within about 2.2 units horizontally.
 */
using UnityEngine;

public class SpawnBot : MonoBehaviour {

    // Reference objects
    private  PlayerController plc;
    private Transform pl;
    private float d, md;

    // variables
    private float t, timer;
    private int max;
    private GameObject g;
    private int rnd;
    private float dhi, dlow;
    private Transform trBots;
    public bool isFish, isBird;
    private GameObject[] Foods;
    public bool isInsideVillage;
    private SpawnBotInit spawnBotInit;
    private BotToSpawn botToSpawn;

	// Use this for initialization
	void Start () {
        plc = GameObject.Find("GameManager").GetComponent<PlayerController>();
        terrain = FindObjectOfType<Terrain>();
        terrainData = terrain.terrainData;
        max = FindObjectOfType<Radar>().gr.Length;
        timer = 1.0f;
        dhi = 14400; dlow = 900;

        trBots = GameObject.Find("_Bots").transform;

        pl = GameObject.Find("Player").transform;

        // Removing the renderer and the mesh leaves only the transform, used as the spawn
        // position.
        Destroy(GetComponent<MeshRenderer>());
        Destroy(GetComponent<MeshFilter>());
        if (transform.position.y < -100) {
            isFish = true;
        }

        spawnBotInit = FindObjectOfType<SpawnBotInit>();
        AvailableBots = new bool[spawnBotInit.botsToSpawn.Length];

        if ((transform.position - spawnBotInit.VillageCenter.transform.position).sqrMagnitude < spawnBotInit.VillageRadiusSqr)
        {
            isInsideVillage = true;
        }

        SetBotAvailability();
	}

    /// <summary>
    /// Inside the village only Village-flagged types are allowed, and outside only Forest-flagged
    /// ones. With the default table AllChanches is Wolf 3 + Stag 4 = 7 in the forest and Boar 1 +
    /// FoodGrain 1 + FoodLos 3 = 5 in the village.
    /// </summary>
    private void SetBotAvailability()
    {
        for (int i = 0; i < AvailableBots.Length; i++)
        {
            
            AvailableBots[i] = false;

            if (isInsideVillage)
            {
                if (spawnBotInit.botsToSpawn[i].Village)
                {
                    AvailableBots[i] = true;
                }
            }
            else
            {
                if (spawnBotInit.botsToSpawn[i].Forest)
                {
                    AvailableBots[i] = true;
                }
            }
            if (AvailableBots[i])
            {
                AllChanches += spawnBotInit.botsToSpawn[i].ChanceWeight;
            }

        }
    }

    private bool[] AvailableBots;
    private int AllChanches;

    private Terrain terrain;
    private TerrainData terrainData;

    public void CreateBot() {

        float _h = 0.1f;
        int rnd = Random.Range(0, AllChanches);


        int index = 0;

        // Subtracts each allowed weight from the roll and stops at the first type that drives it
        // below zero. In the forest, a roll of 5 gives Wolf 5 − 3 = 2, then Stag 2 − 4 = −2, so
        // Stag is picked.
        while (rnd >= 0)
        {
            if (AvailableBots[index])
            {
                rnd -= spawnBotInit.botsToSpawn[index].ChanceWeight;
            }


            if (rnd < 0)
            {
                botToSpawn =  spawnBotInit.botsToSpawn[index];
            }
            index++;
        }

        if (!botToSpawn.isFoodOrWater)
        {
            // Stores the scan in PlayerController.animals, so that field holds the latest list.
            plc.animals = GameObject.FindGameObjectsWithTag("Animal");

            if (plc.animals.Length >= 0 && plc.animals.Length < max)
            {

                md = 9999999.9f;
                for (int i = 0; i < plc.animals.Length; i++)
                {
                    if (plc.animals[i].activeSelf)
                    {
                        d = (plc.animals[i].transform.position - transform.position).sqrMagnitude;
                        if (d > 0.001 && d < md)
                        {
                            md = d;
                        }
                    }
                }

                // The values are squared distances, so the limit of 90 is about 9.5 units. The bot
                // appears 0.1 above the point with a random yaw of 0 to 358 degrees.
                if (md > 90.0f)
                {
                    g = Instantiate(Resources.Load(botToSpawn.NameInResources) as GameObject, transform.position + new Vector3(0, _h, 0), Quaternion.Euler(0, Random.Range(0,359), 0)) as GameObject;
                    g.transform.SetParent(trBots);
                    // Renaming to the resource name drops the "(Clone)" suffix that Instantiate
                    // adds.
                    g.name = botToSpawn.NameInResources;
                }
            }
        }
        else
        {
            Foods = GameObject.FindGameObjectsWithTag("food");

            md = 9999999.9f;
            for (int i = 0; i < Foods.Length; i++)
            {
                // Only X and Z count here, so food above or below the point still blocks it.
                d = new Vector2(Foods[i].transform.position.x - transform.position.x, Foods[i].transform.position.z - transform.position.z).sqrMagnitude;
                if (d < md)
                {
                    md = d;
                }
            }
            Foods = GameObject.FindGameObjectsWithTag("water");
            for (int i = 0; i < Foods.Length; i++)
            {
                d = new Vector2(Foods[i].transform.position.x - transform.position.x, Foods[i].transform.position.z - transform.position.z).sqrMagnitude;
                if (d < md)
                {
                    md = d;
                }
            }

            if (md > 5)
            {
                g = Instantiate(Resources.Load(botToSpawn.NameInResources) as GameObject, transform.position, Quaternion.Euler(0, Random.Range(0, 359), 0)) as GameObject;
                g.transform.SetParent(trBots);
                g.name = botToSpawn.NameInResources;
            }
        }
    }
}
