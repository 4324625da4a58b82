/*
 * Maps a block value to one of seven colors by scaling it across 0 to Block.MaxBlockValue with
 * integer division. Value 0 gives index 0, and MaxBlockValue itself gives 6. Results outside the
 * range, such as negative values, are clamped.
 */
using UnityEngine;

public class ColorSet
{
    static readonly Color[] originColors =
    {
        new Color(0.30f, 0.85f, 0.40f),
        new Color(0.25f, 0.80f, 0.85f),
        new Color(0.30f, 0.50f, 0.95f),
        new Color(0.60f, 0.35f, 0.90f),
        new Color(0.95f, 0.80f, 0.25f),
        new Color(0.95f, 0.50f, 0.20f),
        new Color(0.90f, 0.20f, 0.25f),
    };

    public static Color GetOriginColor(int value)
    {
        var index = value * originColors.Length / (Block.MaxBlockValue + 1);
        index = System.Math.Max(0, System.Math.Min(index, originColors.Length - 1));
        return originColors[index];
    }
}
