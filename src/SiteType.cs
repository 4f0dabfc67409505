namespace Welnolor.Stars
{
    /// <summary>
    /// Kinds of map sites, in the order of WarpPad's icons.
    /// </summary>
    public enum SiteType
    {
        Combat,
        StarGate,
        Relic,
        Shop
    }
}
