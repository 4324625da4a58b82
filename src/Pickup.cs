/*
 * Runs a pooled, numbered pickup. Spawn places it, rolls its value from the current level's range,
 * shows the number and adds the value to Level.maxBlockValue. Pick hides it, shrinks it away and
 * hands the value back. IsItemAvailable reports when the object may be spawned again.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class Pickup : GameItem
{
    public int value;

    private TextMeshPro text;
    private bool available;

    private void Awake()
    {
        text = GetComponentInChildren<TextMeshPro>();
        available = true;
    }

    public int Pick()
    {
        GetComponent<Collider>().enabled = false;
        text.gameObject.SetActive(false);

        available = false;
        // Shrinks the pickup to nothing over 0.1 seconds, then resets its scale and deactivates
        // it, so the next Spawn starts at full size; only then does the item count as available
        // again.
        transform.DOScale(Vector3.zero, 0.1f).onComplete = () =>
        {
            transform.localScale = Vector3.one;
            gameObject.SetActive(false);
            available = true;
        };
        AudioManager.PlayEffect(GetComponent<AudioSource>());
        return value;
    }

    public override void Spawn(Vector3 pos)
    {
        transform.position = pos;
        // The int overload of Random.Range excludes the end value, so a range of 5 to 10 yields 5
        // through 9.
        value = Random.Range(Level.currentLevel.pickupRange.start, Level.currentLevel.pickupRange.end);
        text.text = value.ToString();
        GetComponent<Collider>().enabled = true;
        text.gameObject.SetActive(true);
        gameObject.SetActive(true);
        available = false;
        Level.maxBlockValue += value;
    }

    public override bool IsItemAvailable()
    {
        return !gameObject.activeSelf || available;
    }
}
