public class GameItemMap
{
    // Each code is kind * 10 + spawn index: kind 0 is a block at BlockSpawns, kind 1 a pickup at PickupSpawns.
    public static int[][] ItemMap =
    {
        new int[] { 2 },
        new int[] { 0, 12 },
        new int[] { 4, 11 },
        new int[] { 1, 3, 10, 14 },
        new int[] { 0, 4, 12 },
        new int[] { 1, 2, 3 },
        new int[] { 0, 2, 4, 11, 13 },
        new int[] { 3, 10 },
    };

    public static int[] BlockWallItemOrder = { 0, 1, 2, 3, 4 };
}
