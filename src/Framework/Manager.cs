using UnityEngine;

/// <summary>
/// A behaviour of which the scene has one, reached through Instance.
/// </summary>
public class Manager<T> : MonoBehaviour where T : Manager<T>
{
    private static T instance;

    /// <summary>
    /// The scene's T, found the first time it is asked and again once that one is destroyed;
    /// null when there is none.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
