using System;

/// <summary>
/// The active player's preferences. They are kept in memory: nothing saves them.
/// </summary>
public static class Preference
{
    /// <summary>
    /// Raised once a profile is loaded and active.
    /// </summary>
    public static event Action OnProfileLoaded;

    public static Profile ActiveProfile { get; private set; }

    /// <summary>
    /// Loads the profile of that name, makes it active and raises OnProfileLoaded.
    /// </summary>
    public static void LoadProfile(string name)
    {
        ActiveProfile = new Profile(name);
        if (OnProfileLoaded != null)
        {
            OnProfileLoaded();
        }
    }
}
