using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Lobby for online races. It connects to Photon, lists rooms, gives each joining player a start
/// slot, and when the loading countdown reaches zero it starts a shared race, or a solo race when
/// only one player is in the room.
/// </summary>
public class Lobby2ManagerScript : MonoBehaviour {
	
	private const string Version = "v0.0.1";
	
	/// <summary>
	/// Start slot number shared across clients. Every joiner increments it through a buffered RPC,
	/// so a later joiner reads it as 1 plus the number of earlier joiners.
	/// </summary>
	public static int SpawnPoint;
	
	
	public GameObject RoomsListPanel;
	public Row_Room_Container_Script Row_Room;
	

	public GameObject LoadingPanel;
	public LoadingPanel LP;

	/// <summary>
	/// Time.time after which the room list is rebuilt again. Update moves it FireRate seconds ahead
	/// after each rebuild.
	/// </summary>
	public float Fire;
	public float FireRate;

	public GameObject LobbyPanel;
	public GameObject ConnectingPanel;
	public GameObject ConnectionFailedPanel;
	public GameObject CreateRoomPanel;

	public InputField RoomNameField;
	public string RoomName = "ExtremeRacers";
	

	public GameObject CreateRoomNameLoadingPanel;

	public GameObject CreateRoomFailedPanel;
	public InputField NameStartingPanel;
	
	public GameObject NamePanel;

	public GameObject GameInProgressPanel;

	/// <summary>
	/// Set from outside this script. Update starts the GameInProgress coroutine, which clears it
	/// again.
	/// </summary>
	public static bool GameInProgressFlag;

	public GameObject RoomIsFullPanel;

	public static bool RoomIsFullFlag;

	public AudioSource audio;

	public AudioClip BriefCaseSound;


	public GameObject LoadingObject;
	
	public bool LoadLevelFlag;

	public bool JoinedFlag;
	public Text TempText;

	public bool ConnectionFailedFlag;

	public GameObject NewPlayerJoinedPanel;

	public GameObject SinglePlayerModePanel;

	/// <summary>
	/// Set on every client through the RoomFilled RPC once the fourth slot is taken.
	/// </summary>
	public static bool RoomFilledFlag;

	/// <summary>
	/// Resets the lobby state and connects if a name was already given.
	/// </summary>
	void Start() {
		
		ConnectionFailedFlag = false;
		RoomFilledFlag = false;
		
		LoadingObject.SetActive (false);
		
		GameInProgressFlag = false;
		
		RoomIsFullFlag = false;
		
		JoinedFlag = false;
		
		// Slot counting restarts at 1 each time the scene loads. The buffered IncrementSpawnPoint
		// calls that arrive after joining then raise it.
		Lobby2ManagerScript.SpawnPoint = 1;
		
		LoadLevelFlag = false;
		
		Fire = Time.time;
		FireRate = 2.0f;
		
		// Connecting only happens here when a name was already given on the main menu. Otherwise
		// ClickConnectButton connects.
		if(MainMenuButtonsControllerScript.MainMenuNameBoolean)
		{
			NamePanel.SetActive (false);
			LobbyPanel.SetActive(false);
			ConnectingPanel.SetActive(true);
			ConnectionFailedPanel.SetActive(false);
			PhotonNetwork.ConnectUsingSettings(Version);
		}
		
		if(!MainMenuButtonsControllerScript.MainMenuNameBoolean)
		{
			
		}

	}

	/// <summary>
	/// Raises the connected to server event.
	/// </summary>
	void OnConnectedToMaster() {

		Debug.Log ("Master Server Connected");	
		PhotonNetwork.JoinLobby(TypedLobby.Default);
	}

	/// <summary>
	/// Raises the failed to connect event.
	/// </summary>
	void OnFailedToConnectToPhoton() {
	
		LobbyPanel.SetActive (false);
		ConnectingPanel.SetActive (false);
		ConnectionFailedPanel.SetActive (true);
		
		ConnectionFailedFlag = true;
		
	}

	/// <summary>
	/// Raises the disconnected from photon event.
	/// </summary>
	void OnDisconnectedFromPhoton() {
	
		LobbyPanel.SetActive(false);
		ConnectingPanel.SetActive(false);
		ConnectionFailedPanel.SetActive(true);

		ConnectionFailedFlag = true;
	
	}

	/// <summary>
	/// Raises the joined lobby event.
	/// </summary>
	void OnJoinedLobby() {
		
		Debug.Log ("joined lobby");
		// Lets PhotonNetwork.LoadLevel on one client bring the other clients in the room to the
		// same scene.
		PhotonNetwork.automaticallySyncScene = true;

		LobbyPanel.SetActive (true);
		ConnectingPanel.SetActive (false);
		ConnectionFailedPanel.SetActive (false);
		
		MultiPlayerSceneFlag.multiPlayerFlag = true;
	
	}



	/// <summary>
	/// Joins the room coroutine.
	/// </summary>
	/// <returns>The room coroutine.</returns>
	public IEnumerator JoinRommCoroutine() {
		
		Debug.Log ("Room joined");
		// The wait gives the buffered IncrementSpawnPoint calls from earlier joiners time to
		// arrive, so SpawnPoint shows this player's real slot. With a shorter wait two joiners
		// could read the same value.
		yield return new WaitForSeconds (3);
		
		// JoinedFlag keeps a player from claiming a slot twice. A SpawnPoint of 5 or more matches
		// no branch, so that player gets no slot.
		if (JoinedFlag == false) {
			if (SpawnPoint == 1) {
				PhotonView pv;
				pv = PhotonView.Get (this);
				pv.RPC ("IncrementSpawnPoint", PhotonTargets.AllBufferedViaServer);
				NetworkManagerGrassLand.PlayerNameGivenAtLobby = "Player1";
				JoinedFlag = true;
			}
			
			else if (SpawnPoint == 2) {
				// Every slot below this player's own is marked as taken. For example, slot 3 marks
				// slots 1 and 2.
				NetworkManagerGrassLand.SpawnPoint1_Occupied = true;
				PhotonView pv;
				pv = PhotonView.Get (this);
				pv.RPC ("IncrementSpawnPoint", PhotonTargets.AllBufferedViaServer);
				NetworkManagerGrassLand.PlayerNameGivenAtLobby = "Player2";
				JoinedFlag = true;
			}
			
			else if (SpawnPoint == 3) {
				NetworkManagerGrassLand.SpawnPoint1_Occupied = true;
				NetworkManagerGrassLand.SpawnPoint2_Occupied = true;
				
				PhotonView pv;
				pv = PhotonView.Get (this);
				pv.RPC ("IncrementSpawnPoint", PhotonTargets.AllBufferedViaServer);
				NetworkManagerGrassLand.PlayerNameGivenAtLobby = "Player3";
				JoinedFlag = true;
			}
			
			else if (SpawnPoint == 4) {		
				NetworkManagerGrassLand.SpawnPoint1_Occupied = true;
				NetworkManagerGrassLand.SpawnPoint2_Occupied = true;
				NetworkManagerGrassLand.SpawnPoint3_Occupied = true;
				
				PhotonView pv;
				pv = PhotonView.Get (this);
				pv.RPC ("IncrementSpawnPoint", PhotonTargets.AllBufferedViaServer);
				NetworkManagerGrassLand.PlayerNameGivenAtLobby = "Player4";
				
				JoinedFlag = true;
				
				// The fourth player is the last one that fits, because rooms are created with
				// maxPlayers 4.
				pv.RPC ("RoomFilled", PhotonTargets.AllBufferedViaServer);
			}
			
			
		}	
		
	}


	/// <summary>
	/// Raises the joined room event.
	/// </summary>
	void OnJoinedRoom() {	
	
		// The coroutine is started by name, so renaming JoinRommCoroutine silently breaks the slot
		// assignment.
		StartCoroutine ("JoinRommCoroutine");	
		
		CreateRoomNameLoadingPanel.SetActive (false);
		this.LoadingPanel.SetActive (true);

		PhotonView pv;
		pv = PhotonView.Get (this);
		// Sent to All but not buffered. Clients already in the room reset their countdown, and the
		// new player gets only its own call.
		pv.RPC ("IncreaseLoadingTime", PhotonTargets.All);

	}

	/// <summary>
	/// Raises the photon create room failed event.
	/// </summary>
	void OnPhotonCreateRoomFailed() {
	
		CreateRoomNameLoadingPanel.SetActive (false);
		LobbyPanel.SetActive (false);
		CreateRoomFailedPanel.SetActive (true);
	
	}



	/// <summary>
	/// Increments the shared spawn point number.
	/// </summary>
	[PunRPC]
	public void IncrementSpawnPoint () {
		Lobby2ManagerScript.SpawnPoint += 1;
	}


	/// <summary>
	/// Marks the room as filled.
	/// </summary>
	[PunRPC]
	public void RoomFilled() {
		RoomFilledFlag = true;
	}


	/// <summary>
	/// Increases the loading time.
	/// </summary>
	[PunRPC]
	public void IncreaseLoadingTime() {

				
		StartCoroutine ("NewPlayerJoined");

		// The countdown is 150 when the player is alone and 30 when someone else has joined. Each
		// join therefore shortens the wait for a shared race.
		PhotonPlayer[] players = PhotonNetwork.playerList;
		
		if(players.Length == 1)
		{	
			// Re-found by name because LP may not be set when this RPC arrives.
			LP = GameObject.Find ("LoadingPanel").GetComponent<LoadingPanel>();
			LP.LoadingTime = 150;
		}
		
		
		if(players.Length > 1)
		{
			LP = GameObject.Find("LoadingPanel").GetComponent<LoadingPanel>();
			LP.LoadingTime = 30;
		}

	}


	/// <summary>
	/// Loads the multi player level.
	/// </summary>
	[PunRPC]
	public void LoadMultiPlayerLevel() {
	
		MultiPlayerSceneFlag.multiPlayerFlag = true;
		// Because automaticallySyncScene is on, the other clients follow this scene load.
		PhotonNetwork.LoadLevel("GrassLandMultiPlayerScene");


	}
	
	/// <summary>
	/// Games the in progress.
	/// </summary>
	/// <returns>The in progress.</returns>
	public IEnumerator GameInProgress()
	{		
		GameInProgressFlag = false;
		
		GameInProgressPanel.SetActive (true);
		
		yield return new WaitForSeconds (1);
		
		GameInProgressPanel.SetActive (false);
		
	}

	/// <summary>
	/// Rooms the is full.
	/// </summary>
	/// <returns>The is full.</returns>
	public IEnumerator RoomIsFull()
	{		
		
		RoomIsFullFlag = false;
		
		RoomIsFullPanel.SetActive (true);
		
		yield return new WaitForSeconds (1);
		
		RoomIsFullPanel.SetActive (false);
		
	}

	/// <summary>
	/// News the player joined.
	/// </summary>
	/// <returns>The player joined.</returns>
	public IEnumerator NewPlayerJoined()
	{
	
		NewPlayerJoinedPanel.SetActive (true);
		
		yield return new WaitForSeconds (1);
		
		NewPlayerJoinedPanel.SetActive (false);
	
	}



	/// <summary>
	/// Singles the player mode.
	/// </summary>
	/// <returns>The player mode.</returns>
	public IEnumerator SinglePlayerMode() {	

		
		MultiPlayerSceneFlag.multiPlayerFlag = false;
		
		SinglePlayerModePanel.SetActive (true);
		
		yield return new WaitForSeconds (0.5f);
		
		// The disconnect comes before the scene load, so the solo race runs offline.
		PhotonNetwork.Disconnect ();
		
		Application.LoadLevel ("GrassLandScene");
		
	}

	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update() {	
		
		// Quit on ESC Press
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}	
		
		//Game In Progress  Panel Animation
		
		if (GameInProgressFlag) {
			// The coroutine clears the flag on its first step, so each time the flag is set the
			// panel starts once.
			StartCoroutine ("GameInProgress");
		}	
		
		//RoomIsFull Panel Animation
		
		if (RoomIsFullFlag) {
			StartCoroutine ("RoomIsFull");
		}	
		
		TempText.text = "Spawn Point Number= " + SpawnPoint;
		
		// LoadLevelFlag makes this block run only once per lobby visit, even though LoadingTime
		// stays at or below zero.
		if(LP.LoadingTime <= 0 && LoadLevelFlag == false)
		{
			
			LoadingObject.SetActive (true);
			this.LoadingPanel.SetActive (false);

			PhotonPlayer[] players = PhotonNetwork.playerList;
			
			Debug.Log ("Time is 0 : " + players.Length);

			// The solo start is skipped after a connection failure, so no race starts offline by
			// mistake.
			if(ConnectionFailedFlag == false)
			{			
				if(players.Length == 1)
				{	
					//load single player scene
					StartCoroutine ("SinglePlayerMode");		
				}
			}
			
			
			if(players.Length > 1)
			{
				//Load Multi Player Level
				PhotonView pv;
				pv = PhotonView.Get (this);
				// Closing the room shows it as "Race In Progress" and stops new players from
				// joining.
				PhotonNetwork.room.open = false;
				
				MultiPlayerSceneFlag.multiPlayerFlag = true;
				
				// Buffered via server, so clients that join late or out of order still receive the
				// load. Only the master client sends it, so that each client loads the race once.
				if (PhotonNetwork.isMasterClient) {
					pv.RPC("LoadMultiPlayerLevel", PhotonTargets.AllBufferedViaServer);
				}
			}
			
			LoadLevelFlag = true;
		}

		
		// The room list is rebuilt at most every FireRate (2) seconds instead of every frame.
		if(Time.time > Fire)
		{	
			
			
			// The children are copied first, because Destroy only takes effect at the end of the
			// frame.
			Transform[] child = new Transform[RoomsListPanel.transform.childCount];
			Debug.Log("Child Count " + RoomsListPanel.transform.childCount);
			
			for(int i=0;i<RoomsListPanel.transform.childCount;i++)
			{
				child[i] = RoomsListPanel.transform.GetChild(i);
			}
			
			foreach(Transform t in child)
			{
				Destroy(t.gameObject);
			}
			
			
			RoomInfo[]  rooms = PhotonNetwork.GetRoomList();
			Debug.Log("Length" + rooms.Length);
			
			for(int i=0;i<rooms.Length;i++)
			{
				RoomInfo info = rooms[i];
				
				Row_Room_Container_Script element = Instantiate (Row_Room);
				
				string number = string.Empty + (i+1);
				string name = info.name;
				string players = info.playerCount + "/" + info.maxPlayers;		
				string status;
				
				if (info.open) {
					status = "Open";
				} else {
					status = "Race In Progress";
				}
				
				element.SetNumber (number);
				element.SetName (name);
				element.SetPlayers (players);
				element.SetStatus (status);	
				element.transform.SetParent(RoomsListPanel.transform);
				
				element.transform.localScale = Vector3.one;
				// z is reset to 0 so the row lies in the panel's plane after it is parented.
				element.transform.localPosition = new Vector3(element.transform.localPosition.x,element.transform.localPosition.y,0);
			}
			

			
			Fire = Time.time + FireRate;
		}
		

		
		if(Input.GetKeyDown(KeyCode.F))
		{
			Debug.Log("F is Pressed");
			
			Transform[] child = new Transform[RoomsListPanel.transform.childCount];
			Debug.Log("Child Count " + RoomsListPanel.transform.childCount);
			
			for(int i=0;i<RoomsListPanel.transform.childCount;i++)
			{
				child[i] = RoomsListPanel.transform.GetChild(i);
			}
			
			foreach(Transform t in child)
			{
				Destroy(t.gameObject);
			}
			
			
			RoomInfo[]  rooms = PhotonNetwork.GetRoomList();
			Debug.Log("Length" + rooms.Length);
			
			for(int i=0;i<rooms.Length;i++)
			{
				RoomInfo info = rooms[i];
				
				Row_Room_Container_Script element = Instantiate (Row_Room);
				
				string number = string.Empty + (i+1);
				string name = info.name;
				string players = info.playerCount + "/" + info.maxPlayers;		
				string status;
				
				if (info.open) {
					status = "Open";
				} else {
					status = "Race In Progress";
				}
				
				element.SetNumber (number);
				element.SetName (name);
				element.SetPlayers (players);
				element.SetStatus (status);	
				element.transform.parent = RoomsListPanel.transform;
				
				element.transform.localPosition = Vector3.zero;
				element.transform.localRotation = Quaternion.identity;
			}
			
			
		}
		
		
		
	}	
	
	/// <summary>
	/// Creates the room.
	/// </summary>
	public void CreateRoom() {
		
		// The name comes from only 14 values (1 to 14), so it can clash with an existing room, and
		// creation then fails. Like every room, it holds four players at most.
		string roomName = "Room" + Random.Range (1, 15);		
		
		PhotonNetwork.CreateRoom (roomName, new RoomOptions () { isVisible = true, maxPlayers = 4 }, TypedLobby.Default);
		
	}
	
	/// <summary>
	/// Creates the room lobby button.
	/// </summary>
	public void CreateRoomLobbyButton() {
		
		audio.PlayOneShot (BriefCaseSound);
		CreateRoomPanel.SetActive (true);
		LobbyPanel.SetActive (false);
		
	}
	
	/// <summary>
	/// Creates the room panel button.
	/// </summary>
	public void CreateRoomPanelButton() {
		
		audio.PlayOneShot (BriefCaseSound);
		
		string roomName;
		
		if (RoomNameField.text.Equals(string.Empty)) {
			// An empty field gives a random name from Room1 to Room89. A name clash ends in
			// OnPhotonCreateRoomFailed.
			roomName = "Room" + Random.Range (1, 90);
		} else {
			roomName = RoomNameField.text;
		}
		
		RoomOptions options = new RoomOptions (){
			isVisible = true,
			maxPlayers = 4
		};
		
		PhotonNetwork.CreateRoom (roomName, options, TypedLobby.Default);
		
		
		CreateRoomPanel.SetActive (false);
		CreateRoomNameLoadingPanel.SetActive (true);
	}
	
	
	
	/// <summary>
	/// Creates the room failed return button.
	/// </summary>
	public void CreateRoomFailedReturnButton() {
	
		audio.PlayOneShot (BriefCaseSound);
		LobbyPanel.SetActive (true);
		CreateRoomFailedPanel.SetActive (false);
	
	}
	
	/// <summary>
	/// Mains the menu button click.
	/// </summary>
	public void MainMenuButtonClick() {
		
		audio.PlayOneShot (BriefCaseSound);
	
		PhotonNetwork.Disconnect ();
		
		MultiPlayerSceneFlag.multiPlayerFlag = false;
		
		Application.LoadLevelAsync("MainMenu");
		
	}
	
	
	/// <summary>
	/// Clicks the connect button.
	/// </summary>
	public void ClickConnectButton()
	{
		
		audio.PlayOneShot (BriefCaseSound);	
		
		if (NameStartingPanel.text.Equals (string.Empty)) {
			// An empty field is saved as a Guest name with a number.
			PlayerPrefs.SetString ("MainMenuName", "Guest" + Random.Range (1, 90));
		} 
		
		else {
			PlayerPrefs.SetString ("MainMenuName", NameStartingPanel.text);
		}
		
		NamePanel.SetActive (false);
		LobbyPanel.SetActive (false);
		ConnectingPanel.SetActive (true);
		ConnectionFailedPanel.SetActive (false);

		PhotonNetwork.ConnectUsingSettings(Version);
	}
	
}
