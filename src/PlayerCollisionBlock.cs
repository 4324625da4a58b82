/*
 * Resolves the player's hits on blocks. The block takes damage, the returned amount goes to the
 * HUD score, and the block's remaining value decides between game over and losing that amount of
 * health.
 */
using UnityEngine;

public class PlayerCollisionBlock : MonoBehaviour
{
    public bool invinceble;

    private PlayerHealth playerHealth;
    private GameHUD gameHUD;

    private void Awake()
    {
        playerHealth = GetComponent<PlayerHealth>();
    }

    void Start()
    {
        gameHUD = GameController.Instance.GetComponent<MainGameController>().gameHUD;    
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Block"))
        {
            Block b = other.GetComponent<Block>();

            // 게임매니져에서 점수표기
            int score = invinceble ? b.TakeDamage(b.BlockValue) : b.TakeDamage(playerHealth.health);
            gameHUD.AddScore(score);

            if (b.BlockValue > 0)
            {
                // Game Over!!!
                GetComponent<PlayerController>().Explosion();
                GameController.Instance.GameOver();
            }
            else
            {
                playerHealth.PickValue(-1 * score);
            }
        }
    }
}
