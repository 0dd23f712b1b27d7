namespace ExitGames.Client.GUI
{
    /// <summary>
    /// Values 0 to 3 are set explicitly, so reordering does not change them.
    /// </summary>
    public enum GizmoType
    {
        WireSphere = 0,
        Sphere = 1,
        WireCube = 2,
        Cube = 3,
    }
}
