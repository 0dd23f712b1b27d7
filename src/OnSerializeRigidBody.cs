using UnityEngine;
/// <summary>
/// Used for PhotonRigidbodyView component to set which data is serialized.
/// </summary>
public enum OnSerializeRigidBody
{
    /// <summary>
    /// Will serialize Rigidbody.velocity.
    /// </summary>
    OnlyVelocity,   // 0 : velocity

    /// <summary>
    /// Will serialize Rigidbody.angularVelocity.
    /// </summary>
    OnlyAngularVelocity,    // 1 : angularVelocity

    /// <summary>
    /// Will serialize Rigidbody.velocity and Rigidbody.angularVelocity.
    /// </summary>
    All             // 2 : velocity, angularVelocity
}
