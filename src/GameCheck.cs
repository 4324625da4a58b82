using UnityEngine;
using UnityEngine.SceneManagement;

public class GameCheck : MonoBehaviour {
    public GameCheck()
    {
    }

    void Update()
    {
        if(this.transform.position.y < -100)
        {
            // Disabled first so the reload is requested only once, even if the load does not
            // finish this frame.
            this.enabled = false;
            SceneManager.LoadScene(this.gameObject.scene.name);
        }
    }
}
