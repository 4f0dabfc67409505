namespace Welnolor.Stars
{
    /// <summary>
    /// The two mixer groups an AudioBar can set.
    /// </summary>
    public enum VolumeType
    {
        Music,
        Effect
    }
}
