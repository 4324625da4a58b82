/*
 * Per-level settings. Static currentLevel is the active level, and maxBlockValue caps block values
 * at the player's starting health.
 */
using UnityEngine;

[System.Serializable]
public class Level {
    public int levelIndex;
    public float levelDistance;
    public float playerSpeedAddictionZ;
    public RangeIntSerializable blockValueRange;
    public RangeIntSerializable pickupRange;

    public static Level currentLevel = null;

    public static int maxBlockValue = 0;

}
