/*
 * Draws one cube or sphere gizmo, solid or wireframe, through Unity's Gizmos API, with the shape
 * picked by a GizmoType value.
 */
namespace ExitGames.Client.GUI
{
    using UnityEngine;


    /// <summary>Draws a gizmo of the given type, color and size at a position.</summary>
    public class GizmoTypeDrawer
    {
        public static void Draw(Vector3 center, GizmoType type, Color color, float size)
        {
            // The color is set before the switch, so Gizmos.color is changed even when the type is
            // None.
            Gizmos.color = color;

            switch (type)
            {
                case GizmoType.Cube:
                    Gizmos.DrawCube(center, Vector3.one * size);
                    break;

                case GizmoType.Sphere:
                    // Size is used as a diameter, so size 2 gives radius 1 and the sphere spans
                    // the same width as a cube of that size.
                    Gizmos.DrawSphere(center, size * 0.5f);
                    break;

                case GizmoType.WireCube:
                    Gizmos.DrawWireCube(center, Vector3.one * size);
                    break;

                case GizmoType.WireSphere:
                    Gizmos.DrawWireSphere(center, size * 0.5f);
                    break;

                default:
                    break;
            }
        }
    }
}
