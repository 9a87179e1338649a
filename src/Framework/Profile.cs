/*
 * Keeps one player's preference values in memory by string key; setting a key again replaces its
 * value.
 */
using System.Collections.Generic;

/// <summary>
/// A player's preferences, by key.
/// </summary>
public class Profile
{
    private readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public Profile(string name)
    {
        Name = name;
    }

    public string Name { get; private set; }

    public object GetValue(string key)
    {
        object value;
        // A missing key leaves value null; HasKey tells it apart from a stored null.
        values.TryGetValue(key, out value);
        return value;
    }

    public void SetValue(string key, object value)
    {
        values[key] = value;
    }

    public bool HasKey(string key)
    {
        return values.ContainsKey(key);
    }
}
