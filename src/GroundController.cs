/*
 * Keeps a looping road of groundInitCount tiles laid end to end. Once the player passes the start
 * of the next tile, it moves the tile left behind to the front. It also cycles the scene skybox
 * through the skyboxes list every 15 seconds, blending the active skybox toward the target each
 * frame. Update stays off until the player is ready, when a child TargetFollow starts following
 * the player.
 */
using UnityEngine;

[System.Serializable]
public class SkyboxEntry
{
    public Material skybox;

    public string name;
}

public class GroundController : MonoBehaviour
{

    public SkyboxEntry[] skyboxes;

    public GameObject groundPrefab;
    GameObject[] grounds;
    int curIndex = 0;

    public float groundScale = 1;
    public int groundInitCount = 3;
    // Use this for initialization
    void Start()
    {
        enabled = false;
        InitGrounds();
        InitFollowPlayer();
        ResetSkybox();
    }

    public string skyboxName;
    /// <summary>
    /// Static, so it persists across scene reloads; once it is set, ResetSkybox keeps the existing
    /// skybox copy and only retargets the blend.
    /// </summary>
    static Material targetSkybox;

    void ResetSkybox()
    {
        // Falls back to the first entry when no name matches.
        var m = skyboxes[0].skybox;
        foreach(var a in skyboxes)
        {
            if(a.name==skyboxName)
            {
                m = a.skybox;
                break;
            }
        }
        if(targetSkybox == null||RenderSettings.skybox==null)
        RenderSettings.skybox = new Material(m);
        targetSkybox = m;
    }

    void UpdateSkybox()
    {
        // Blends deltaTime/3 of the way per frame, so a change fades in over several seconds.
        RenderSettings.skybox.Lerp(RenderSettings.skybox, targetSkybox, Time.deltaTime/3f);
    }

    float skyboxChangeTimer;

    void ChangingSkybox()
    {
        skyboxChangeTimer += Time.deltaTime;
        if(skyboxChangeTimer>= 15f)
        {
            skyboxChangeTimer = 0;
            for(int i=0;i< skyboxes.Length;i++)
            {
                if (skyboxes[i].name == skyboxName)
                {
                    // Wraps to the first entry after the last; if the current name is not in the
                    // list, nothing changes.
                    skyboxName = skyboxes[(i+1)%skyboxes.Length].name;
                    ResetSkybox();
                    break;
                }
            }
        }
    }

    void InitFollowPlayer()
    {
        GameController.Instance.onPlayerReady += (GameController sender, PlayerBase player) =>
        {
            GetComponentInChildren<TargetFollow>().StartFollow(player.transform);
            enabled = true;
        };
    }

    void InitGrounds()
    {
        grounds = new GameObject[groundInitCount];
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < grounds.Length; i++)
        {
            grounds[i] = Instantiate(groundPrefab, transform);
            grounds[i].transform.localPosition = pos;
            // Tiles are placed back to back, each offset by its own z scale times groundScale.
            pos.z += grounds[i].transform.localScale.z * groundScale;
        }
        curIndex = 0;
    }

    public void ResetGround(GameObject prefab)
    {
        groundPrefab = prefab;
        foreach(var a in grounds)
        {
            // Destroy takes effect at the end of the frame, while the new tiles are created
            // immediately.
            Destroy(a);
        }
        InitGrounds();
    }

    // Update is called once per frame
    void Update()
    {
        ChangingSkybox();
        UpdateSkybox();
        UpdateGroundRoad();
    }

    void UpdateGroundRoad()
    {
        var next = (curIndex + 1) % grounds.Length;
        if (GameController.Instance.player.transform.position.z > grounds[next].transform.position.z)
        {
            // last is the front tile, one step before curIndex in ring order; with 3 tiles and
            // curIndex 0 it is tile 2. The tile at curIndex moves just past it, and the next tile
            // becomes current.
            var last = (curIndex + grounds.Length - 1) % grounds.Length;
            var pos = grounds[last].transform.localPosition;
            pos.z += (grounds[last].transform.localScale.z * groundScale);
            grounds[curIndex].transform.localPosition = pos;
            curIndex = next;
        }
    }
}
