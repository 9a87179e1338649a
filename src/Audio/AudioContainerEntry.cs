namespace Audio
{
    /// <summary>
    /// What an AudioContainer's tag plays.
    /// </summary>
    public class AudioContainerEntry
    {
        public AudioItem Object;
    }
}
