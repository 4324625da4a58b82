/// <summary>
/// A serializable pair of int bounds; the levels use it for value ranges.
/// </summary>
[System.Serializable]
public class RangeIntSerializable
{
    public int start;
    public int end;
}
