/*
 * Holds the player's health and mirrors it on a floating PlayerValue display. The display is
 * created when the controller signals that the player is ready, and it is set to follow this
 * transform. PickValue adds positive or negative amounts and flashes a warning on losses.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public GameObject playerValuePrefab;

    public int health = 10;
    private PlayerValue playerValue;

	// Use this for initialization
	void Awake() {
        GameController.Instance.onPlayerReady += OnPlayerReady;
    }

    private void OnPlayerReady(GameController sender, PlayerBase player)
    {
        playerValue = Instantiate(playerValuePrefab).GetComponent<PlayerValue>();
        playerValue.SetValue(health);
        playerValue.gameObject.GetComponent<TargetFollow>().StartFollow(transform);
    }

    private void OnDestroy()
    {
        if (GameController.Instance != null)
        {
            GameController.Instance.onPlayerReady -= OnPlayerReady;
        }
    }

    public void PickValue(int value)
    {
        health += value;        
        // playerValue exists only after OnPlayerReady, so PickValue depends on that event having
        // fired first.
        playerValue.SetValue(health);

        if (value < 0)
        {
            playerValue.StartFlashWarning();
        }
    }

    void WillExplosion()
    {
        playerValue.gameObject.SetActive(false); 
    }
}
