namespace Audio
{
    /// <summary>
    /// How an item picks the sub items that it plays.
    /// </summary>
    public enum AudioPickSubItemMode
    {
        Disabled,
        Sequence,
        SequenceWithRandomStart,
        Random,
        RandomNotSameTwice,
        AllSimultaneously,
        TwoSimultaneously
    }
}
