using UnityEngine;

/// <summary>
/// A behaviour the scene holds one of, reached through Instance once it is awake.
/// </summary>
public class YaSingleMono<T> : MonoBehaviour where T : YaSingleMono<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = (T)this;
    }
}
