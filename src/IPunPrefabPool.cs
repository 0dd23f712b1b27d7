using UnityEngine;


/// <summary>
/// Defines the basic contract of a prefab pool.
/// </summary>
/// <remarks>
/// A prefab pool can instantiate and destroy prefabs, which can be used to provide pooling for any purpose.
/// An implementation should only instantiate and destroy objects.
/// </remarks>
public interface IPunPrefabPool
{
    /// <summary>
    /// A Photon instantiate call needs this method to get a new instance of a networked GameObject.
    /// </summary>
    /// <remarks>The position and rotation provided are either the optional values sent by Instantiate in PhotonNetwork, or defaults (Vector3.zero and Quaternion.identity).</remarks>
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);

    /// <summary>Pooled instances usually deactivate the GameObject and store it until Instantiated again.</summary>
    /// <remarks>
    /// When a networked object gets destroyed, PUN calls this method so the user can return the GameObject to the pool.
    /// </remarks>
    void Destroy(GameObject gameObject);
}
