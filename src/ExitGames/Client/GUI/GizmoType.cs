/*
 * Lists the gizmo shapes GizmoTypeDrawer can draw; None draws nothing.
 */
namespace ExitGames.Client.GUI
{
    using UnityEngine;


    public enum GizmoType
    {
        None,
        Cube,
        Sphere,
        WireCube,
        WireSphere,
    }
}
