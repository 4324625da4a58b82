/*
 * Tracks the current round's state and player for other components. Every state change goes
 * through SetGameState, which raises onGameStateChanged with the old and new states, and
 * SetPlayerReady raises onPlayerReady with the registered player. Unlike the other singletons
 * here, Instance is overwritten by the newest Awake and is not kept across scene loads.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameController : MonoBehaviour
{
    public static GameController Instance { get; private set; }

    public PlayerBase player;

    public enum GameState
    {
        Inited, PrepareThings, Gaming, Paused, Over,
    }

    /// <summary>
    /// Read from outside only through State and IsGaming.
    /// </summary>
    volatile GameState gameState;

    public GameState State
    {
        get
        {
            return gameState;
        }
    }

    public delegate void OnGameStateChanged(GameController sender, GameState oldState, GameState currentState);
    public delegate void OnPlayerReady(GameController sender, PlayerBase player);
    
    public event OnGameStateChanged onGameStateChanged;
    public event OnPlayerReady onPlayerReady;
    public void SetGameState(GameState newState)
    {
        var oldState = gameState;
        // Equal states are not filtered out, so setting the same state still raises the event.
        gameState = newState;
        if (onGameStateChanged != null)
        {
            onGameStateChanged(this, oldState, gameState);
        }
    }

    public bool IsGaming
    {
        get
        {
            return gameState == GameState.Gaming;
        }
    }

    private void Awake()
    {
        Instance = this;

        // Runs in Awake, so listeners that subscribe later never see the Inited change.
        SetGameState(GameState.Inited);
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Prepare()
    {
        SetGameState(GameState.PrepareThings);
    }

    public void StartGame()
    {
        SetGameState(GameState.Gaming);
    }

    public void RegistPlayer(PlayerBase player)
    {
        this.player = player;
    }

    public void GameOver()
    {
        SetGameState(GameState.Over);
    }


    /// <summary>
    /// Passes whatever player was last set, either by RegistPlayer or in the inspector, which may
    /// be null.
    /// </summary>
    public void SetPlayerReady()
    {
        if (onPlayerReady != null)
        {
            onPlayerReady(this, player);
        }
    }
}
