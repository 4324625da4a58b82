/*
 * Holds the level list. Advancing reads levels[levelIndex + 1], so progression follows each
 * entry's levelIndex.
 */
using UnityEngine;

public class LevelConfig : MonoBehaviour {

    public Level[] levels;
}
