namespace Audio
{
    /// <summary>
    /// How an item loops.
    /// </summary>
    public enum AudioLoopMode
    {
        DoNotLoop,
        LoopSubItem,
        LoopSequenceGapless
    }
}
