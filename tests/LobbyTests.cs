/*
 * Drives the lobby scene and the online race through Play's text commands (click, type, frames,
 * wait, key, server, peer), then checks active panels, PhotonNetwork's state and the scripts'
 * static flags. Lobby builds the common start: a name saved under MainMenuName, a reachable server
 * and the lobby scene run for three frames. Row reads a room row's texts by field name. Static
 * flags are read straight after the commands meant to set them, and tests that join a room call
 * PhotonNetwork.Disconnect before opening another Lobby.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    /// <summary>The lobby, connected with a name from the main menu.</summary>
    static Play Lobby()
    {
        // The pair gives the key MainMenuName and the value Ann, the same key the name panel test
        // reads back from PlayerPrefs.
        var play = new Play("Lobby2Scene", ("MainMenuName", "Ann"));
        MainMenuButtonsControllerScript.MainMenuNameBoolean = true;
        play.Run("server on");
        // The scene is loaded again after the flag and the server are set, so it starts up with
        // both in place, and the first test sees the lobby panel without any click.
        Engine.Load("Lobby2Scene");
        play.Run("frames 3");
        return play;
    }

    static string Row(Play play, int row, string text)
    {
        // Rows are counted from 1 by the caller, so row 2 is child index 1 of RoomsListPanel.
        var script = Shell.Find("RoomsListPanel").transform.GetChild(row - 1).GetComponent<Row_Room_Container_Script>();
        // The text argument must be the name of a public Text field of Row_Room_Container_Script,
        // such as Status. For any other name GetField returns null and the read fails.
        return ((UnityEngine.UI.Text)typeof(Row_Room_Container_Script).GetField(text).GetValue(script)).text;
    }

    [Fact]
    public void ANameFromTheMenuConnectsAtOnce()
    {
        using var play = Lobby();
        Assert.True(play.Active("LobbyPanel"));
        Assert.False(play.Active("NamePanel"));
        Assert.True(MultiPlayerSceneFlag.multiPlayerFlag);
        // Creating a room and then going back to the main menu must leave the server with no rooms
        // and the multiplayer flag cleared.
        play.Run("click CreateRoomLobbyButton", "click CreateRoomPanelButton", "frames 1");
        Assert.Contains("scene MainMenu", play.Run("click MainMenuButtonClick"));
        Assert.Empty(PhotonNetwork.Server.Rooms);
        Assert.False(MultiPlayerSceneFlag.multiPlayerFlag);
    }

    [Theory]
    [InlineData("Zoe", "Zoe")]
    [InlineData("", "Guest")]
    public void TheNamePanelConnectsAndSavesTheName(string typed, string saved)
    {
        using var play = new Play("Lobby2Scene");
        Assert.True(play.Active("NamePanel"));
        play.Run("type NameStartingPanel " + typed, "click ClickConnectButton");
        Assert.True(play.Active("ConnectingPanel"));
        play.Run("frames 2");
        Assert.True(play.Active("LobbyPanel"));
        // Only the beginning of the saved name is checked, so anything added after Zoe, or after
        // Guest for an empty name, still passes.
        Assert.StartsWith(saved, PlayerPrefs.GetString("MainMenuName"));
    }

    [Fact]
    public void AnUnreachableServerOrADroppedConnectionShowsTheFailure()
    {
        using var play = new Play("Lobby2Scene");
        // With the server off, the connect click ends in the failure panel within two frames. The
        // second half drops a lobby that is already connected.
        play.Run("server off", "click ClickConnectButton", "frames 2");
        Assert.True(play.Active("ConnectionFailedPanel"));
        Assert.False(play.Active("LobbyPanel"));

        using var again = Lobby();
        again.Run("server drop");
        Assert.True(again.Active("ConnectionFailedPanel"));
    }

    [Fact]
    public void TheRoomListShowsEachRoomAndJoinsFromIt()
    {
        using var play = Lobby();
        // Three rooms are made: Busy with 2 players, Full with 4, and Racing with 3 and closed.
        // After key F the panel holds one row for each.
        play.Run("server room Busy 2", "server room Full 4", "server room Racing 3 closed", "key F");
        Assert.Equal(3, Shell.Find("RoomsListPanel").transform.childCount);
        // Row 2 is the Full room. Its number is its place in the list, its players read as count
        // over four, and being full it still reads Open.
        Assert.Equal(new[] { "2", "Full", "4/4", "Open" }, new[] { "Number", "Name", "Players", "Status" }.Select(f => Row(play, 2, f)));
        Assert.Equal("Race In Progress", Row(play, 3, "Status"));

        // A fourth room shows up after 2.1 seconds without another key press, so the list
        // refreshes by itself within that time.
        play.Run("server room Later 1", "wait 2.1");
        Assert.Equal(4, Shell.Find("RoomsListPanel").transform.childCount);

        // JoinRoomClick takes a row. Row 2 is full and row 3 closed, and neither joins, as room
        // stays null. Row 1 joins Busy, whose two players plus this one make three.
        play.Run("click JoinRoomClick 2");
        Assert.True(play.Active("RoomIsFullPanel"));
        play.Run("click JoinRoomClick 3");
        Assert.True(play.Active("GameInProgressPanel"));
        Assert.Null(PhotonNetwork.room);
        play.Run("click JoinRoomClick 1", "frames 1");
        Assert.Equal("Busy", PhotonNetwork.room.name);
        Assert.Equal(3, PhotonNetwork.playerList.Length);
        // Joining someone else's room sets the countdown to 30, while a room made here starts at
        // 150, as the next test shows.
        Assert.Equal(30, play.Get<LoadingPanel>("LoadingPanel").LoadingTime);
        Assert.True(play.Active("NewPlayerJoinedPanel"));
    }

    [Fact]
    public void CreatingARoomByNameOrAtRandomAndATakenName()
    {
        using var play = Lobby();
        play.Run("click CreateRoomLobbyButton", "type RoomNameField Mine", "click CreateRoomPanelButton");
        // The named room is already joined and its loading panel gone by the time the click
        // returns.
        Assert.False(play.Active("CreateRoomNameLoadingPanel"));
        Assert.Equal("Mine", PhotonNetwork.room.name);
        Assert.Equal(4, PhotonNetwork.room.maxPlayers);
        Assert.Equal(150, play.Get<LoadingPanel>("LoadingPanel").LoadingTime);
        PhotonNetwork.Disconnect();

        using var other = Lobby();
        other.Run("server room Taken 1", "click CreateRoomLobbyButton", "type RoomNameField Taken", "click CreateRoomPanelButton");
        Assert.True(other.Active("CreateRoomFailedPanel"));
        other.Run("click CreateRoomFailedReturnButton");
        Assert.True(other.Active("LobbyPanel"));
        // With no name typed, the room gets Room followed by digits.
        other.Run("click CreateRoomLobbyButton", "type RoomNameField", "click CreateRoomPanelButton");
        Assert.Matches("^Room[0-9]+$", PhotonNetwork.room.name);
        PhotonNetwork.Disconnect();

        using var quick = Lobby();
        // The CreateRoom button makes a room without the name panel, again with four places.
        quick.Run("click CreateRoom", "frames 1");
        Assert.Equal(4, PhotonNetwork.room.maxPlayers);
    }

    [Theory]
    [InlineData(0, "Player1", 0)]
    [InlineData(1, "Player2", 1)]
    [InlineData(3, "Player4", 3)]
    public void TheStartSlotFollowsTheEarlierJoiners(int earlier, string slot, int occupied)
    {
        using var play = Lobby();
        // Room R already holds the given number of earlier players. Each IncrementSpawnPoint call
        // from peer 1 moves this player's slot on by one.
        play.Run("server room R " + earlier, "key F", "click JoinRoomClick");
        for (int i = 0; i < earlier; i++) play.Run("peer rpc 1 IncrementSpawnPoint");
        play.Run("wait 3.1");
        Assert.Equal(slot, NetworkManagerGrassLand.PlayerNameGivenAtLobby);
        // Slot n counts as occupied when n is at most the occupied count. With 1 earlier joiner
        // only SpawnPoint1 is set; with 3, all three are set and RoomFilledFlag turns true.
        Assert.Equal(new[] { 1, 2, 3 }.Select(n => n <= occupied), new[] { NetworkManagerGrassLand.SpawnPoint1_Occupied, NetworkManagerGrassLand.SpawnPoint2_Occupied, NetworkManagerGrassLand.SpawnPoint3_Occupied });
        Assert.Equal(earlier == 3, Lobby2ManagerScript.RoomFilledFlag);
    }

    [Fact]
    public void AloneAtZeroTheRaceIsSinglePlayerOffline()
    {
        using var play = Lobby();
        play.Run("click CreateRoomLobbyButton", "click CreateRoomPanelButton", "frames 1");
        // The countdown is cut to 2 seconds. After 1 second the timer reads 1; after 2.1 nobody
        // has joined, so single-player mode shows; 0.6 seconds later GrassLandScene loads with no
        // room.
        play.Get<LoadingPanel>("LoadingPanel").LoadingTime = 2;
        play.Run("wait 1");
        Assert.Equal("1", play.Text("LoadingPanel/Timer"));
        Assert.False(play.Active("LoadingObject"));
        play.Run("wait 1.1");
        Assert.True(play.Active("SinglePlayerModePanel"));
        Assert.True(play.Active("LoadingObject"));
        Assert.Contains("scene GrassLandScene", play.Run("wait 0.6"));
        Assert.False(MultiPlayerSceneFlag.multiPlayerFlag);
        Assert.Null(PhotonNetwork.room);
    }

    [Fact]
    public void WithOthersAtZeroTheRoomClosesAndTheOnlineRaceLoads()
    {
        using var play = Lobby();
        play.Run("click CreateRoomLobbyButton", "type RoomNameField Duel", "click CreateRoomPanelButton", "frames 1");
        // A peer joins and calls IncreaseLoadingTime, and the countdown reads 30. When it runs out
        // the online scene loads and the room is no longer open.
        play.Run("peer join", "peer rpc 1 IncreaseLoadingTime");
        Assert.Equal(30, play.Get<LoadingPanel>("LoadingPanel").LoadingTime);
        Assert.Contains("scene GrassLandMultiPlayerScene", play.Run("wait 30.1"));
        Assert.False(PhotonNetwork.GetRoomList().Single().open);
        PhotonNetwork.Disconnect();

        // In a room another player made, the race loads when that master client says so.
        using var joiner = Lobby();
        joiner.Run("server room Theirs 1", "key F", "click JoinRoomClick", "frames 1");
        // In a room this player joined, the countdown running out loads nothing; only the master
        // client's LoadMultiPlayerLevel call loads the scene.
        Assert.DoesNotContain("scene", joiner.Run("wait 30.1"));
        Assert.Contains("scene GrassLandMultiPlayerScene", joiner.Run("peer rpc 1 LoadMultiPlayerLevel", "frames 1"));
    }

    [Fact]
    public void TheOnlineRaceSpawnsThisPlayersCarAndStartsWhenAllHaveJoined()
    {
        using var play = Lobby();
        play.Run("click CreateRoomLobbyButton", "type RoomNameField Duel", "click CreateRoomPanelButton", "frames 1", "peer join");
        // These statics are set by hand, so this car takes slot 2 and spawns at SpawnPoint2,
        // beside the occupied first slot.
        NetworkManagerGrassLand.PlayerNameGivenAtLobby = "Player2";
        NetworkManagerGrassLand.SpawnPoint1_Occupied = true;
        Engine.Load("GrassLandMultiPlayerScene");
        play.Run("frames 3");
        GameObject mine = Shell.Find("PlayerCarObject");
        Assert.Equal(Shell.Find("SpawnPoint2").transform.position, mine.transform.position);
        Assert.True(play.Active("PlayerCarObject/MainCamera"));
        Assert.Equal("Ann", play.Get<TextMesh>("PlayerCarObject/PlayerCarName").text);
        Assert.Same(mine.GetComponent<PlayerCarScript>(), PointerTrackerBrake.obj);
        Assert.True(NetworkManagerGrassLand.Player2Joined);
        Assert.True(play.Active("SettingUpTheGamePanel"));

        // The second word of the peer spawn reply is the new view's id. RPCs to that view name the
        // remote car Bea and enable it, and its PlayerCarScript stays disabled.
        int view = int.Parse(play.Run("peer spawn PlayerCar1 -6 0.5 0").Split(' ')[1]);
        play.Run("peer rpc " + view + " ReceivePlayerName " + view + " Bea", "peer rpc " + view + " EnablePlayer1", "frames 1");
        Assert.Equal("Bea", play.Get<TextMesh>("NetworkPlayer/PlayerCarName").text);
        Assert.False(play.Get<PlayerCarScript>("NetworkPlayer").enabled);
        Assert.False(play.Active("SettingUpTheGamePanel"));
        play.Run("wait 1.5");
        Assert.True(mine.GetComponent<BoxCollider>().enabled);
        Assert.True(mine.GetComponent<PlayerEnablerGrassLand>().RR.enabled);

        // Two seconds after the peer sends 10 40 90, the remote car is between 35 and 40 along z
        // and turned 80 to 90 degrees, so it nears the sent values rather than being set to them.
        play.Run("peer send " + view + " 10 40 90", "wait 2");
        Transform other = Shell.Find("NetworkPlayer").transform;
        Assert.InRange(other.position.z, 35, 40);
        Assert.InRange(other.eulerAngles.y, 80, 90);
        // The first value this player sent through its own view is its car's x position.
        Assert.Equal(mine.transform.position.x, (float)PhotonNetwork.Server.Sent[mine.GetComponent<PhotonView>().viewID][0]);
    }

    [Theory]
    [InlineData("PlayerCarObject", "Winner", "500")]
    [InlineData("NetworkPlayer", "Losser", "5")]
    public void OnlineResultsPayTheWinnerAndTheLast(string first, string result, string reward)
    {
        using var play = Lobby();
        play.Run("click CreateRoomLobbyButton", "click CreateRoomPanelButton", "frames 1", "peer join");
        NetworkManagerGrassLand.PlayerNameGivenAtLobby = "Player1";
        Engine.Load("GrassLandMultiPlayerScene");
        int view = int.Parse(play.Run("frames 2", "peer spawn PlayerCar2 -2 0.5 0").Split(' ')[1]);
        // Whichever car touches EndLine first decides the texts: this car first gives Winner and
        // 500, and the other car first gives Losser and 5.
        play.Run("peer rpc " + view + " EnablePlayer2", "wait 1.6", "touch " + first + " EndLine", "frames 1");
        Assert.Equal(result, play.Text("GameResultText"));
        Assert.Equal(reward, play.Text("RewardText"));
        Assert.Contains("scene MainMenu", play.Run("click GameOverMainMenuButtonClick"));
        Assert.Null(PhotonNetwork.room);
        Assert.False(MultiPlayerSceneFlag.multiPlayerFlag);
    }

    [Fact]
    public void ADroppedConnectionInTheOnlineRaceShowsTheFailure()
    {
        using var play = Lobby();
        play.Run("click CreateRoomLobbyButton", "click CreateRoomPanelButton", "frames 1");
        Engine.Load("GrassLandMultiPlayerScene");
        // A drop after the online race scene loads shows the same failure panel as a drop in the
        // lobby.
        play.Run("frames 1", "server drop");
        Assert.True(play.Active("ConnectionFailedPanel"));
    }
}
