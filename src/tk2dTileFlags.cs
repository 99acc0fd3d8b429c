/// <summary>
/// Tile flags, embedded in the tile index
/// </summary>
[System.Flags]
public enum tk2dTileFlags
{
    None = 0,
    
    /// <summary>
    /// The flags use bits 24 to 26 of the tile index, and the lower bits hold the tile. For
    /// example, FlipX | Rot90 is 0x05000000.
    /// </summary>
    FlipX           = (1 << 24),
    FlipY           = (1 << 25),
    Rot90           = (1 << 26)
}
