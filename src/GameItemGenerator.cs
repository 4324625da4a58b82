/*
 * Moves forward with its transform and, each time it has advanced blockSpawnIntervalDistance in z,
 * lays down a row of blocks and pickups at child spawn points. Rows come from GameItemMap: usually
 * a random layout, and the wall layout after every wallBlockIndex random rows. Items come from an
 * ItemPool keyed by prefab index (0 block, 1 pickup), which asks this class whether an instance is
 * free; new instances are created only when none is. Per-frame generation stays off until the
 * player is ready.
 */
using UnityEngine;
using System;

public class GameItemGenerator : MonoBehaviour, ItemPool<GameItem>.IsItemAvailable
{
    public GameObject pickupPrefab;
    public GameObject blockPrefab;

    public float blockSpawnIntervalDistance;
    /// <summary>
    /// Order matters: index 0 is block spawns and 1 is pickup spawns, matching the prefabs array
    /// and the tens digit of layout codes.
    /// </summary>
    readonly string[] spawns = {"BlockSpawns", "PickupSpawns" };
    Transform[][] spawnsArray;

    ItemPool<GameItem> gameItemPool;
    GameObject[] prefabs;

    float lastSpawnPosZ;
    public int wallBlockIndex = 3;
    public int wallBlockTiming = 0;

    Transform[] blockSpawns { get { return spawnsArray[0]; } }
    Transform[] pickupSpawns { get { return spawnsArray[1]; } }

    void Awake()
    {
        prefabs = new GameObject[] { blockPrefab, pickupPrefab };
        gameItemPool = new ItemPool<GameItem>(prefabs.Length, 30, this);

        spawnsArray = new Transform[spawns.Length][];
        for (int i=0;i<spawns.Length;i++)
        {
            var spawnParent = transform.Find(spawns[i]);
            var spawnCount = spawnParent.childCount;
            spawnsArray[i] = new Transform[spawnCount];
            for (int k=0;k<spawnCount;k++)
            {
                // Children must be named "Spawn (k)" for k from 0 to childCount-1; the array slot
                // follows the number in the name, not the child order.
                spawnsArray[i][k] = spawnParent.Find("Spawn ("+k+")");
            }
        }
    }

    void Start ()
    {
        enabled = false;
        // Starts one interval behind, so the first check already has enough distance to spawn a
        // row.
        lastSpawnPosZ = transform.position.z - blockSpawnIntervalDistance;
        GameController.Instance.onPlayerReady += (GameController sender, PlayerBase player) =>
        {
            enabled = true;
        };
    }
	
	void Update ()
    {
        // Counts successful random rows. When the count reaches wallBlockIndex, the next row uses
        // the wall layout and the count resets; with the default 3, that is three random rows,
        // then a wall.
        if (wallBlockTiming == wallBlockIndex)
        {
            if (GenerateGameItems(GameItemMap.BlockWallItemOrder))
            {
                wallBlockTiming = 0;
            }
        }
        else
        {
            if (GenerateGameItems(GetRandomSpawnOrder()))
            {
                wallBlockTiming++;
            }
        }
    }

    public void GenerateInitGameItems(int num)
    {
        for (var g=0;g< num;g++)
        {
            var pos = transform.position;
            pos.z += blockSpawnIntervalDistance;
            transform.position = pos;
            // Moves the transform one interval and calls Update directly, so each pass emits
            // exactly one row even while the component is disabled.
            Update();
        }
    }

    bool GenerateGameItems(int[] order)
    {
        // Rows are spaced by distance travelled in z, not by time. Returning false leaves Update's
        // wall counter unchanged.
        if (transform.position.z - lastSpawnPosZ < blockSpawnIntervalDistance)
        {
            return false;
        }

        lastSpawnPosZ = transform.position.z;
                   
        for (int i = 0; i < order.Length; i++)
        {
            // Each code packs the prefab index in the tens digit and the spawn point in the units
            // digit. For example, 13 is a pickup at Spawn (3), and 2 is a block at Spawn (2).
            var prefab = order[i] / 10;
            var index = order[i] % 10;
            GenerateOneItem(prefab, index);
        }
        return true;
    }

    void GenerateOneItem(int prefab, int index)
    {
        var b = GetGameItem(prefab);
        var p = GetSpawnPosition(prefab, index);
        // All items in a row share the row's z; only x and y come from the spawn point.
        p.z = lastSpawnPosZ;
        b.Spawn(p);
        b.gameObject.SetActive(true);
    }

    int[] GetRandomSpawnOrder()
    {
        return GameItemMap.ItemMap[UnityEngine.Random.Range(0, GameItemMap.ItemMap.Length)];
    }

    Vector3 GetSpawnPosition(int prefab, int index)
    {
        return spawnsArray[prefab][index].position;
    }

    GameItem GetGameItem(int prefab)
    {
        var itemInstance = gameItemPool.GetAvailableItem(prefab);
        // Null means the pool had no free instance of this prefab, so a new one is created and
        // registered with the pool.
        if (itemInstance == null)
        {
            itemInstance = Instantiate(prefabs[prefab]).GetComponent<GameItem>();
            gameItemPool.PushNewItemInstance(prefab, itemInstance);

            var autoRecycle = itemInstance.GetComponent<AutoRecycleBehindGameObject>();
            if (autoRecycle != null)
            {
                // Recycling is measured against the player, so a player must be registered before
                // items are first created.
                autoRecycle.theObject = GameController.Instance.player.transform;
            }
        }
        return itemInstance;
    }

    public bool IsItemAvailable(GameItem item)
    {
        return item.IsItemAvailable();
    }
}
