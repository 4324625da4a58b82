/*
 * Keeps the player frozen until the game enters Gaming. Start switches off movement, gravity, the
 * child collider and the Rotator, and the state-change handler switches them back on. Explosion
 * tells sibling components about the blast, spawns the explosion effect and hides the player.
 */
using UnityEngine;

public class PlayerController : PlayerBase
{
    public GameObject explosionPrefab;

    private void Awake()
    {
        // Subscribes here and unsubscribes in OnDestroy, where the null check covers a controller
        // instance that is already gone at teardown.
        GameController.Instance.onGameStateChanged += OnGameStateChanged;
    }

    // Use this for initialization
    void Start()
    {
        GetComponent<PlayerMovement>().enabled = false;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponentInChildren<Collider>().enabled = false;

        GetComponentInChildren<Rotator>().enabled = false;
    }

    private void OnDestroy()
    {
        if (GameController.Instance != null)
        {
            GameController.Instance.onGameStateChanged -= OnGameStateChanged;
        }
    }

    private void OnGameStateChanged(GameController sender, GameController.GameState oldState, GameController.GameState currentState)
    {
        // Reacts only on the transition into Gaming, so a repeated Gaming notification does not
        // re-enable anything.
        if (oldState != GameController.GameState.Gaming && currentState == GameController.GameState.Gaming)
        {
            GetComponent<PlayerMovement>().enabled = true;
            GetComponent<Rigidbody>().useGravity = true;
            GetComponentInChildren<Collider>().enabled = true;

            GetComponentInChildren<Rotator>().enabled = true;
        }
    }

    internal void Explosion()
    {
        // SendMessage reaches every component on this GameObject, so PlayerHealth hides its value
        // display before the player is deactivated.
        SendMessage("WillExplosion");
        var instance = Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        instance.SetActive(true);
        gameObject.SetActive(false);
    }
}
