/*
 * Base type the generator spawns through and the pool asks whether an instance is free for reuse.
 */
using UnityEngine;

public abstract class GameItem : MonoBehaviour {
    public abstract void Spawn(Vector3 pos);
    public abstract bool IsItemAvailable();
}
