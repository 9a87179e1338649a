namespace Audio
{
    /// <summary>
    /// What a sub item plays: a clip, or another item.
    /// </summary>
    public enum AudioSubItemType
    {
        Clip,
        Item
    }
}
