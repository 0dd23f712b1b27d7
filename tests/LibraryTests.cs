/*
 * Tests library pieces outside the race scripts. Gizmo drawing is checked through the text written
 * to standard error, and FriendInfo's status text and a shell lookup's active state are checked
 * directly. Drawn points the error stream at a StringWriter for one call and returns what was
 * caught.
 */
using System.IO;
using ExitGames.Client.GUI;
using UnityEngine;
using Xunit;

public class LibraryTests
{
    static string Drawn(System.Action draw)
    {
        var error = new StringWriter();
        System.Console.SetError(error);
        draw();
        // The error stream is reset to TextWriter.Null rather than to the earlier writer, so later
        // error output is dropped until it is set again.
        System.Console.SetError(TextWriter.Null);
        return error.ToString();
    }

    [Fact]
    public void ASelectedPathDrawsItsWaypointsAndSegments()
    {
        using var play = new Play("GrassLandScene");
        string drawn = Drawn(() => play.Run("select Path_Track2"));
        // A text split on a marker has one more piece than the marker's count: four wire spheres
        // for the waypoints and three lines joining them.
        Assert.Equal(4, drawn.Split("gizmo wire sphere").Length - 1);
        Assert.Equal(3, drawn.Split("gizmo line").Length - 1);
        Assert.Contains("gizmo line (0, 0.5, 40) (0, 0.5, 80) RGBA(1, 0, 0, 1)", drawn);
    }

    [Theory]
    [InlineData(GizmoType.Cube, "gizmo cube (1, 2, 3) size (2, 2, 2)")]
    [InlineData(GizmoType.Sphere, "gizmo sphere (1, 2, 3) radius 1")]
    [InlineData(GizmoType.WireCube, "gizmo wire cube (1, 2, 3) size (2, 2, 2)")]
    [InlineData(GizmoType.WireSphere, "gizmo wire sphere (1, 2, 3) radius 1")]
    [InlineData(GizmoType.None, "")]
    public void GizmoTypeDrawerDrawsTheGivenShape(GizmoType type, string expected)
    {
        string drawn = Drawn(() => GizmoTypeDrawer.Draw(new Vector3(1, 2, 3), type, Color.green, 2));
        // The colour is cut and the text trimmed so that the shape alone is compared. None draws
        // nothing and so leaves an empty string.
        Assert.Equal(expected, drawn.Replace(" RGBA(0, 1, 0, 1)", "").Trim());
    }

    class Friend : FriendInfo
    {
        public Friend(string name, bool online, string room)
        {
            Name = name;
            IsOnline = online;
            Room = room;
        }
    }

    [Fact]
    public void FriendInfoTellsWhereAFriendIs()
    {
        // An online friend reads as playing when the room is set and as on master when it is
        // empty. An offline friend reads as offline even with a room set.
        Assert.Equal("Ann\t is: playing", new Friend("Ann", true, "R1").ToString());
        Assert.Equal("Bo\t is: on master", new Friend("Bo", true, "").ToString());
        Assert.False(new Friend("Cy", false, "R1").IsInRoom);
        Assert.Equal("Cy\t is: offline", new Friend("Cy", false, "R1").ToString());
    }

    [Fact]
    public void GetActiveFollowsTheParents()
    {
        using var play = new Play("MainMenu");
        Assert.True(Shell.Find("NameField").GetActive());
        Shell.Find("GettingNamePanel").SetActive(false);
        Assert.False(Shell.Find("NameField").GetActive());
    }
}
