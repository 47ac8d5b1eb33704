/*
 * Owns the spawn table and the village area, and drives the child SpawnBots by checking a few of
 * them each frame against the player's distance. Awake turns the village SphereCollider into a
 * squared radius before the children's Start reads it. Start caches the spawn positions, and
 * Update walks them round-robin, calling CreateBot on those in range.
 */
using UnityEngine;

public class SpawnBotInit : MonoBehaviour {

    // Radius to spawn points
    public float dist;
    // Spawnpoints in one update
    public int step;

    public SpawnBot[] spawns;

    public BotToSpawn[] botsToSpawn = new BotToSpawn[]{ new BotToSpawn("BotWolf",3),
                                                        new BotToSpawn("BotStag",4),
                                                        new BotToSpawn("BotBoar",1, false,true,false),
                                                        new BotToSpawn("FoodGrain",1,true,true),
                                                        new BotToSpawn("FoodLos",3, true,true,false)};

    private Vector3[] vspawns;
    private GameObject[] gospawns;
    private Transform playertr;
    private float d;
    private float timer, t;
    private int x, n;
    /// <summary>
    /// The bounds are squared distances, so a point spawns only when the player is between 30 and
    /// 120 units away.
    /// </summary>
    private int dhi=14400, dlow=900;
    
    private int rnd;

    public Transform VillageCenter;
    public float VillageRadiusSqr;

    // Use this for initialization
    void Awake () {
        float villageRadius = VillageCenter.gameObject.GetComponent<SphereCollider>().radius;
        VillageRadiusSqr = villageRadius * villageRadius;
        // Disabled after reading, so the sphere only marks the area and no longer takes part in
        // physics.
        VillageCenter.GetComponent<SphereCollider>().enabled = false;
	}

    void Start() {
        playertr = GameObject.Find("Player").transform;
        spawns = GetComponentsInChildren<SpawnBot>();
        n = spawns.Length-1;
        vspawns = new Vector3[spawns.Length];
        for (int i = 0; i < spawns.Length; i++)
        {
            vspawns[i] = spawns[i].transform.position;
        }
        gospawns = new GameObject[spawns.Length];
        for (int i = 0; i < spawns.Length; i++)
        {
            gospawns[i] = spawns[i].gameObject;
        }
       
    }
	

    void Update() {

        // With 20 points and step 5, the whole list is covered every 4 frames. Positions are
        // cached in Start, so a point moved later is still checked at its old place.
        for (int i = 0; i < step; i++) 
        {
            x++;
            if (x >= spawns.Length) { x = 0; }

            d = (vspawns[x] - playertr.position).sqrMagnitude; 
            if (d < dhi && d > dlow)
            {
                spawns[x].CreateBot();
            }

          
        }

    }

}

/// <summary>
/// A type is picked with probability equal to its ChanceWeight divided by the sum over types
/// allowed at that point. The 2- and 3-argument constructors make forest-only entries, and the
/// 4-argument one makes entries for either the village or the forest, not both.
/// </summary>
public class BotToSpawn {
    public string NameInResources;
    public bool isFoodOrWater;
    public bool Village;
    public bool Forest;
    public int ChanceWeight; // want more - push higher
    
    public BotToSpawn(string nameInResources, int chanceweight)
    {
        this.NameInResources = nameInResources;
        this.ChanceWeight = chanceweight;
        this.isFoodOrWater = false;
        this.Village = false;
        this.Forest = true;
    }

    public BotToSpawn(string nameInResources, int chanceweight, bool isfood)
    {
        this.NameInResources = nameInResources;
        this.isFoodOrWater = isfood;
        this.ChanceWeight = chanceweight;
        this.Village = false;
        this.Forest = true;
    }

    public BotToSpawn(string nameInResources, int chanceweight, bool isfood, bool isVillageOnly)
    {
        this.NameInResources = nameInResources;
        this.isFoodOrWater = isfood;
        this.ChanceWeight = chanceweight;
        this.Village = isVillageOnly;
        this.Forest = !isVillageOnly;
    }

    public BotToSpawn(string nameInResources, int chanceweight, bool isfood, bool isVillage, bool inForest)
    {
        this.NameInResources = nameInResources;
        this.isFoodOrWater = isfood;
        this.ChanceWeight = chanceweight;
        this.Village = isVillage;
        this.Forest = inForest;
    }
}
