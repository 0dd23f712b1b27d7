/*
 * Fills one row of a room list through the Set methods. On click, it reads the shown status and
 * player count to join or create that room by name, or to raise a lobby flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Row_Room_Container_Script : MonoBehaviour {

	public Text Number;
	public Text Name;
	public Text Players;
	public Text Status;

	public void JoinRoomClick ()
	{

		if (Status.text.Equals ("Open")) 
		{
			// Fullness is read from the displayed text, so this only matches when the row was set
			// with exactly the string "4/4".
			if (Players.text.Equals ("4/4")) 
			{
				Debug.Log("Room is full");
				Lobby2ManagerScript.RoomIsFullFlag = true;
			} 
			else 
			{
				PhotonPlayer[] players = PhotonNetwork.playerList;
				Debug.Log("Players Length: " + players.Length);
					if (Lobby2ManagerScript.RoomFilledFlag == false) {
						NetworkManagerGrassLand.CurrentlyJoinedRoomName = Name.text;
						RoomOptions roomOptions = new RoomOptions () { isVisible = false, maxPlayers = 4 };
						PhotonNetwork.JoinOrCreateRoom (Name.text, roomOptions, TypedLobby.Default);
					}
				if (Lobby2ManagerScript.RoomFilledFlag == true)
				{
					Debug.Log("Room is full");
					Lobby2ManagerScript.RoomIsFullFlag = true;
				}
			}
		}
		if (Status.text.Equals ("Race In Progress")) {
			Lobby2ManagerScript.GameInProgressFlag = true;
		}
	}


	// Use this for initialization
	void Start () {
		RectTransform rect = GetComponent<RectTransform>();
		// Width and height are forced to 0 and 1 here, and again every frame in Update.
		rect.sizeDelta = Vector2.up;
	}
	
	// Update is called once per frame
	void Update () {
		RectTransform rect = GetComponent<RectTransform>();
		rect.sizeDelta = Vector2.up;
	}

	public void SetNumber (string value)
	{
		// Joining with an empty string turns a null value into empty text rather than failing.
		Number.text = "" + value;
	}

	public void SetName (string value)
	{
		Name.text = "" + value;
	}

	public void SetPlayers (string value)
	{
		Players.text = "" + value;
	}

	public void SetStatus (string value)
	{
		Status.text = "" + value;
	}
}
