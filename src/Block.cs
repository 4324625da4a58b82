/*
 * A numbered obstacle block. Its value is drawn as text and sets a target colour. Damage lowers
 * the value until a hit at least as large destroys the block with a reusable explosion effect, and
 * Spawn reactivates the block for reuse. An inactive GameObject is what marks the block as free
 * for the item pool.
 */
using UnityEngine;
using TMPro;

public class Block : GameItem
{
    int blockValue;

    Color blockColor = Color.green;
    Renderer blockRenderer;
    TextMeshPro blockText;

    public GameObject explosionPrefab;
    GameObject explosion;
    GameObject main;

    public bool bestChoice = false;

    public static int MaxBlockValue=20;
    void Awake()
    {
        main = transform.Find("Main").gameObject;
        blockText = main.transform.Find("NumberText").GetComponent<TextMeshPro>();
        blockRenderer = main.GetComponent<Renderer>();
        // Every instance starts at 20 until Spawn sets the real value. The setter writes
        // blockText, so this line must come after the lookups above.
        BlockValue = 20;
    }
	
    public int BlockValue
    {
        get { return blockValue; }
        set
        {
            blockValue = value;
            blockText.text = blockValue.ToString();
            // Only the target colour changes here; Update fades the material toward it over the
            // following frames.
            blockColor = ColorSet.GetOriginColor(value);
        }
    }

    public void Explosion()
    {
        if (explosion == null)
        {
            // The explosion is created once, as a child, and reused by later explosions.
            explosion = Instantiate(explosionPrefab, this.transform);
        }
        var particles = explosion.GetComponentsInChildren<ParticleSystem>();
        foreach (var p in particles)
        {
            p.startColor = blockColor;
        }
        explosion.SetActive(true);
        // Disabling the collider and visual leaves the GameObject active, so IsItemAvailable stays
        // false until the object itself is deactivated.
        GetComponent<Collider>().enabled = false;
        main.SetActive(false);
        AudioManager.PlayEffect(explosion.GetComponent<AudioSource>());
        this.DelayInvoke(3f, () => 
        {
            explosion.SetActive(false);
        });
    }

    public void Spawn(Vector3 spawnPosition, int value)
    {
        this.gameObject.SetActive(true);
        transform.position = spawnPosition;
        if (explosion != null)
        {
            explosion.SetActive(false);
        }
        this.GetComponent<Collider>().enabled = true;
        main.SetActive(true);
        BlockValue = value;
    }

    private void Update()
    {
        var m = blockRenderer.material;
        // Each frame closes a fraction 3·deltaTime of the remaining gap; at 60 fps that is 5% per
        // frame.
        m.color = Color.Lerp(m.color, blockColor, Time.deltaTime * 3);
        blockRenderer.material = m;
    }

    public override void Spawn(Vector3 spawnPosition)
    {
        // The upper bound is capped by the player's starting health held in Level.maxBlockValue.
        // For example, a range ending at 30 with health 12 uses 12 as the end.
        var end = System.Math.Min(Level.currentLevel.blockValueRange.end, Level.maxBlockValue);
        Spawn(spawnPosition, this.RandomRange(Level.currentLevel.blockValueRange.start, end));
    }

    public override bool IsItemAvailable()
    {
        return !this.gameObject.activeSelf;
    }

    public int TakeDamage(int damage)
    {
        // A hit at least the value destroys the block and returns only the value it had (damage 8
        // on value 5 returns 5). A smaller hit returns the full damage (3 on 5 leaves 2 and
        // returns 3).
        if (damage >= BlockValue)
        {
            Explosion();
            var v = blockValue;
            // Zeroed through the field, so the text and target colour are left as they were while
            // the block is hidden.
            blockValue = 0;
            return v;
        }
        else
        {
            AudioManager.PlayEffect(GetComponent<AudioSource>());
            BlockValue -= damage;
            return damage;
        }
    }

}
