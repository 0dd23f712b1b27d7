/*
 * Spawns the local player's car over Photon and decides when the race may start. Start picks the
 * car prefab from the saved car choice, clears the per-slot joined flags and spawns the car at the
 * first spawn point not flagged occupied. Update copies the static flags into inspector fields and
 * polls the room's player list until the room size matches the joined flags, then sets up the race
 * start once. The joined flags are set by the EnablePlayerN RPCs of PlayerEnablerGrassLand, and
 * the occupied flags by the SpawnPointNTrue RPCs below.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NetworkManagerGrassLand : MonoBehaviour
{
    const string Version = "v0.0.1";

    public string PlayerCar1Name, PlayerCar2Name, PlayerCar3Name;
    public string PlayerPrefabName;

    public string RoomName = "ExtremeRacers";

    public Transform SpawnPoint1, SpawnPoint2, SpawnPoint3, SpawnPoint4;

    /// <summary>
    /// These are static, so they are shared by every instance and outlive a reload of this scene.
    /// Start does not reset them, unlike the joined flags, so once a point is marked, every later
    /// spawn in this process skips it unless other code clears the flag.
    /// </summary>
    public static bool SpawnPoint1_Occupied = false;
    public static bool SpawnPoint2_Occupied = false;
    public static bool SpawnPoint3_Occupied = false;
    public static bool SpawnPoint4_Occupied = false;

    public static string CurrentlyJoinedRoomName;

    public bool AllPlayersJoinedFlag = false;
    
    public static string PlayerNameGivenAtLobby;
    //this name is for converting/assesing the "static string" to simple String, as public static string is not visible in inspector 
    public string PlayerName;

    /// <summary>
    /// Set to true on every client by the EnablePlayerN RPCs in PlayerEnablerGrassLand. Update
    /// compares them with the number of players in the room.
    /// </summary>
    public static bool Player1Joined,Player2Joined,Player3Joined,Player4Joined;
    //These are also for converting/assesing the "static string" to simple "Bool", as public static "Bool" is not visible in inspector 
    public bool Player1, Player2, Player3, Player4;
    public bool Point1,Point2, Point3, Point4;

    public GameObject ConnectionFailedPanel;

    /// <summary>
    /// Photon calls this by name when the connection drops, and it shows the failure panel.
    /// </summary>
    void OnDisconnectedFromPhoton()
    {
        ConnectionFailedPanel.SetActive(true);

    }
  
    void Start()
    {
        // SelectedCar defaults to 1, so a missing key picks PlayerCar1Name. A stored value outside
        // 1 to 3 leaves PlayerPrefabName as it was set in the inspector.
        if (PlayerPrefs.GetInt("SelectedCar", 1) == 1)
        {
            PlayerPrefabName = PlayerCar1Name;
        }
        if (PlayerPrefs.GetInt("SelectedCar", 1) == 2)
        {
            PlayerPrefabName = PlayerCar2Name;
        }
        if (PlayerPrefs.GetInt("SelectedCar", 1) == 3)
        {
            PlayerPrefabName = PlayerCar3Name;
        }
        AllPlayersJoinedFlag = false;

        Player1Joined = false;
        Player2Joined = false;
        Player3Joined = false;
        Player4Joined = false;

        // Takes the first unflagged point in the order 1 to 4. For example, with points 1 and 2
        // flagged, the car spawns at point 3. If all four are flagged, no car is spawned for this
        // client.
        if (SpawnPoint1_Occupied == false)
        {
            PhotonNetwork.Instantiate(PlayerPrefabName, SpawnPoint1.position, SpawnPoint1.rotation, 0);
            Debug.Log("Car Instantiate at Spawn Point 1");
        }

        else if (SpawnPoint2_Occupied == false)
        {
            PhotonNetwork.Instantiate(PlayerPrefabName, SpawnPoint2.position, SpawnPoint2.rotation, 0);
            Debug.Log("Car Instantiate at Spawn Point 2");
        }

       else if (SpawnPoint3_Occupied == false)
        {
            PhotonNetwork.Instantiate(PlayerPrefabName, SpawnPoint3.position, SpawnPoint3.rotation, 0);
            Debug.Log("Car Instantiate at Spawn Point 3");
        }

       else if (SpawnPoint4_Occupied == false)
        {
            PhotonNetwork.Instantiate(PlayerPrefabName, SpawnPoint4.position, SpawnPoint4.rotation, 0);
            Debug.Log("Car Instantiate at Spawn Point 4");
        }
       
    }

    void Update()
    {
        Point1 = SpawnPoint1_Occupied;
        Point2 = SpawnPoint2_Occupied;
        Point3 = SpawnPoint3_Occupied;
        Point4 = SpawnPoint4_Occupied;

        PlayerName = PlayerNameGivenAtLobby;

        Player1 = Player1Joined;
        Player2 = Player2Joined;
        Player3 = Player3Joined;
        Player4 = Player4Joined;
        Debug.Log("AllPlayersJoinedFlag == " + AllPlayersJoinedFlag);

        // Once the flag is true, the player list is no longer polled, so the race start setup runs
        // a single time.
        if (AllPlayersJoinedFlag == false)
        {
            PhotonPlayer[] players = PhotonNetwork.playerList;

            foreach (PhotonPlayer player in players)
            {
                Debug.Log("Player : " + player.name);
            }
            Debug.Log("Players list == " + players.Length);
            // A branch fires only when the room size is n and slots 1 through n are all joined.
            // For example, with three players where only Player1 and Player3 have joined, it waits
            // until Player2 arrives. A room of more than four players matches no branch.
            if (players.Length == 1 && Player1Joined == true)
            {
                // This needs an object named GrassLandGameController with that component in the
                // scene. PlayerEnablerGrassLand enables each car's colliders, gravity and wheels
                // once RaceStartTime drops below -1.
                GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().RaceStartTime = 4;
                GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().SettingUpTheGamePanel.SetActive(false);
                Debug.Log("Set time = 4");
                AllPlayersJoinedFlag = true;
            }

            if (players.Length == 2 && Player1Joined==true && Player2Joined==true)
            {
                GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().RaceStartTime = 4;
                GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().SettingUpTheGamePanel.SetActive(false);
                AllPlayersJoinedFlag = true;
            }

           if(players.Length == 3 && Player1Joined == true && Player2Joined == true && Player3Joined == true)
            {
                GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().RaceStartTime = 4;
                GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().SettingUpTheGamePanel.SetActive(false);
                AllPlayersJoinedFlag = true;
            }
            if (players.Length == 4 && Player1Joined == true && Player2Joined == true && Player3Joined == true && Player4Joined == true)
            {
                GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().RaceStartTime = 4;
                GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().SettingUpTheGamePanel.SetActive(false);
                AllPlayersJoinedFlag = true;
            }

        }
    }

    


    /// <summary>
    /// Receiving this RPC only changes spawns made by a Start that runs after the flag has arrived;
    /// a car that has already spawned does not move.
    /// </summary>
    [PunRPC]
    public void SpawnPoint1True()
    {
        SpawnPoint1_Occupied = true;
    }

    [PunRPC]
    public void SpawnPoint2True()
    {
        SpawnPoint2_Occupied = true;
    }

    [PunRPC]
    public void SpawnPoint3True()
    {
        SpawnPoint3_Occupied = true;
    }

    [PunRPC]
    public void SpawnPoint4True()
    {
        SpawnPoint4_Occupied = true;
    }
    
}
