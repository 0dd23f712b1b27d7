/*
 * Sets up one networked car differently for its owner and for everyone else. On the owning client,
 * it labels the car with the saved menu name, sends that name to other clients, enables the camera
 * and driving script, and routes the on-screen buttons to this car. It then announces the car's
 * lobby slot with a buffered RPC that sets NetworkManagerGrassLand's joined flag on every client.
 * On other clients, a coroutine eases the car toward poses received in OnPhotonSerializeView. On
 * every client, the physics parts are turned on each frame once the controller's countdown passes
 * -1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerEnablerGrassLand : Photon.MonoBehaviour, IPunObservable {
    
    public GameObject MainCamera;
    public PlayerCarScript playerCarScript;

    public BoxCollider MainCollider;
    public MeshCollider colliderMesh;
    public Rigidbody PlayerRigidBody;
    public WheelCollider FL, FR, RL, RR;


    /// <summary>
    /// This is the target pose for a remote copy. OnPhotonSerializeView writes it, and the Alive
    /// coroutine reads it.
    /// </summary>
    private Vector3 position;
    private Quaternion rotation;

    public TextMesh PlayerCarName;

    private bool isAlive = true;
    /// <summary>
    /// Each frame, a remote car closes Time.deltaTime times 5 of the remaining gap. At 60 fps that
    /// is about 8 percent per frame.
    /// </summary>
    private float LerpSmothing = 5f;

   


    void Start()
    {
        // The yaw of -90 is set first, so on a remote copy it also becomes the first target
        // rotation.
        transform.rotation = Quaternion.Euler(0, -90, 0);
        PhotonView view = PhotonView.Get(this);
        if (photonView.isMine)
        {
            PlayerCarName.text = PlayerPrefs.GetString("MainMenuName", string.Empty);
            // OthersBuffered keeps the call on the server, so clients that join later still get
            // the name. The view id argument lets ReceivePlayerName apply it only to the matching
            // car.
            view.RPC("ReceivePlayerName", PhotonTargets.OthersBuffered, photonView.viewID, PlayerPrefs.GetString("MainMenuName", string.Empty));
            Debug.Log("My Photon VIew Executed");
            MainCamera.SetActive(true);
            playerCarScript.enabled = true;

            PointerTrackerAccelarator.obj = gameObject.GetComponent<PlayerCarScript>();
            PointerTrackerBrake.obj = gameObject.GetComponent<PlayerCarScript>();
            PointerTrackerLeftArrow.obj = gameObject.GetComponent<PlayerCarScript>();
            PointerTrackerRightArrow.obj = gameObject.GetComponent<PlayerCarScript>();
            PointerTrackerMegaPunch.obj = gameObject.GetComponent<PlayerCarScript>();
            // GetComponentInParent checks the object itself first and always finds its own
            // Transform, so this renames the car object itself.
            gameObject.GetComponentInParent<Transform>().gameObject.name = "Meeeee";

            // Only a lobby name of exactly "Player1" to "Player4" announces a slot. With any other
            // name, no joined flag is set for this car.
            if (NetworkManagerGrassLand.PlayerNameGivenAtLobby == "Player1")
            {
                view = PhotonView.Get(this);
                // AllBufferedViaServer routes the call through the server to every client,
                // including this one, and keeps it buffered so late joiners also set the flag.
                view.RPC("EnablePlayer1", PhotonTargets.AllBufferedViaServer);
            }

            if (NetworkManagerGrassLand.PlayerNameGivenAtLobby == "Player2")
            {
                view = PhotonView.Get(this);
                view.RPC("EnablePlayer2", PhotonTargets.AllBufferedViaServer);
            }

            if (NetworkManagerGrassLand.PlayerNameGivenAtLobby == "Player3")
            {
                view = PhotonView.Get(this);
                view.RPC("EnablePlayer3", PhotonTargets.AllBufferedViaServer);
            }

            if (NetworkManagerGrassLand.PlayerNameGivenAtLobby == "Player4")
            {
                view = PhotonView.Get(this);
                view.RPC("EnablePlayer4", PhotonTargets.AllBufferedViaServer);
            }

        }
        else
        {
            gameObject.GetComponentInParent<Transform>().gameObject.name = "NetworkPlayer";
            // Remote cars are never simulated locally; the coroutine moves them toward the last
            // received pose, which is the spawn pose until the first one arrives.
            position = transform.position;
            rotation = transform.rotation;
            StartCoroutine("Alive");
        }
    }

    void Update()
    {
        // This runs for local and remote cars alike. After the countdown passes -1, the same parts
        // are re-enabled every frame, which changes nothing further.
        if (GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().RaceStartTime <-1)
        {
            MainCollider.enabled = true;
            colliderMesh.enabled = true;
            PlayerRigidBody.useGravity = true;
            FL.enabled = true;
            FR.enabled = true;
            RL.enabled = true;
            RR.enabled = true;
        }
    }

    [PunRPC]
    public void ReceivePlayerName(int id, string name)
    {
        // Buffered calls reach every copy of this script on the receiver, so the id check makes
        // sure only the car that sent the name shows it.
        if (photonView.viewID == id)
        {
            PlayerCarName.text = name;
        }

    }

    [PunRPC]
    public void EnablePlayer1()
    {
        NetworkManagerGrassLand.Player1Joined = true;
    }

    [PunRPC]
    public void EnablePlayer2()
    {
        NetworkManagerGrassLand.Player2Joined = true;
    }

    [PunRPC]
    public void EnablePlayer3()
    {
        NetworkManagerGrassLand.Player3Joined = true;
    }

    [PunRPC]
    public void EnablePlayer4()
    {
        NetworkManagerGrassLand.Player4Joined = true;
    }

    // This function is for collider

    [PunRPC]
    void OnTriggerEnter(Collider collider)
    {
        Debug.Log("Collider tag= " + collider.tag);
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            // Only x, z and yaw are sent. The receiver keeps its own height, pitch and roll.
            stream.SendNext(transform.position.x);
            stream.SendNext(transform.position.z);
            stream.SendNext(transform.rotation.eulerAngles.y);
        }
        else
        {
            // Values must be read in the same order they were written: x, z, then yaw.
            float posX = (float)stream.ReceiveNext();
            float posZ = (float)stream.ReceiveNext();

            position = new Vector3(posX, transform.position.y, posZ);
            float rotY = (float)stream.ReceiveNext();

            rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, rotY, transform.rotation.eulerAngles.z);
        }
    }

    IEnumerator Alive()
    {
        // This runs while isAlive is true and steps once per frame through yield return null.
        while (isAlive)
        {
            transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime * LerpSmothing);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * LerpSmothing);
            yield return null;
        }
    }
}
