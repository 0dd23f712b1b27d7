/// <summary>
/// Used for PhotonTransformView component to set which component's properties are serialized.
/// </summary>
public enum OnSerializeTransform
{
    /// <summary>
    /// Only position of the transform will be serialized.
    /// </summary>
    OnlyPosition,           // 0 : position

    /// <summary>
    /// Only rotation of the transform will be serialized.
    /// </summary>
    OnlyRotation,           // 1 : rotation

    /// <summary>
    /// Only scale of the transform will be serialized.
    /// </summary>
    OnlyScale,              // 2 : scale

    /// <summary>
    /// Position and rotation of the transform will be serialized.
    /// </summary>
    PositionAndRotation,    // 3 : position, rotation

    /// <summary>
    /// Position, rotation and scale of the transform will be serialized.
    /// </summary>
    All                     // 4 : position, rotation, scale
}
