using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// Returns this object's active state.
    /// </summary>
    public static bool GetActive(this GameObject target)
    {
        // False whenever a parent is inactive, even if this object's own flag is on.
        return target.activeInHierarchy;
    }
}
