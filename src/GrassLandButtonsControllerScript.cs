/*
 * Shows the race HUD and the game-over, pause and main-menu screens, reading the live coins,
 * score, timer and countdown from the GrassLandGameController object, which it looks up by name on
 * each use. When the static GameOverFlag is raised, Update clears it and grants a coin and score
 * bonus. The bonus depends on the PlayerCarScript position and on whether MultiPlayerSceneFlag
 * marks a multiplayer race. Update then adds the race's coins to the saved TotalCoins and calls
 * UpdateGameOverValues, which refreshes the texts, saves any new HighScore and freezes time. The
 * click handlers switch Time.timeScale between 0 and 1 and leave the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GrassLandButtonsControllerScript : MonoBehaviour {
    public GameObject GameOverPanel;
    /// <summary>
    /// Static, so it is shared by every instance and survives scene loads; raising it triggers the
    /// one-time end-of-race scoring in Update.
    /// </summary>
    public static bool GameOverFlag;
    public Text GameResultText;
    public Text PositionText;
    public Text RewardText;
    public Text ScoreText;
    public GameObject PauseButton;
    public GameObject GamePausePanel;

    void Start ()
    {
        // Cleared on scene start because a static value from an earlier race would otherwise end
        // this race at once.
        GameOverFlag = false;
	}
	
	void Update () 
    {
        
        // Refreshed every frame, even while Time.timeScale is 0, because Update still runs when
        // time is frozen.
        RewardText.text = "" + GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins;
        ScoreText.text = "Score: " + GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore;

        if (GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().RaceStartTime < 0)
        {
        }

        // This check runs before any end-of-race bonus is added, so UpdateGameOverValues repeats
        // it after the bonus; the float score is truncated when stored, so 987.6 is saved as 987.
        if (GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore > PlayerPrefs.GetInt("HighScore", 0))
        {
            PlayerPrefs.SetInt("HighScore", (int)GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore);
        }

        if (GameOverFlag)
        {
            // Cleared first so the bonus below is granted once; left set, coins and score would
            // grow every frame.
            GameOverFlag = false;
            GameOverPanel.SetActive(true);
            ScoreText.text = "Score: " + GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore;
            RewardText.text = "" + GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins;

            // Single-player races pick one of five reward branches by finishing position.
            if (MultiPlayerSceneFlag.multiPlayerFlag == false)
            {
                // First place adds 500 coins and 1000 minus a tenth of the race timer to the
                // score, e.g. a timer of 120 adds 1000 - 12 = 988.
                if (GameObject.Find("PlayerCarObject").GetComponent<PlayerCarScript>().CarPosition == 1)
                {
                    GameResultText.text = "Winner";
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins + 500;
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore + (1000 - (0.1f * GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameTimmer));
                    // TotalCoins receives the whole DuringGameCoins, coins picked up during the
                    // race plus the bonus, e.g. 120 collected + 500 = 620 added.
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins);
                    // Returning skips the G key check for this frame.
                    UpdateGameOverValues();
                    return;
                }
                else if (GameObject.Find("PlayerCarObject").GetComponent<PlayerCarScript>().CarPosition == 2)
                {
                    // Second place is also labelled "Winner" but gets 300 coins and a steeper time
                    // penalty, e.g. a timer of 120 adds 1000 - 24 = 976.
                    GameResultText.text = "Winner";
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins + 300;
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore + (1000 - (0.2f * GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameTimmer));
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins);
                    UpdateGameOverValues();
                    return;
                }
                else if (GameObject.Find("PlayerCarObject").GetComponent<PlayerCarScript>().CarPosition == 3)
                {
                    // Third place gives 200 coins and a penalty of 0.3 per timer second.
                    GameResultText.text = "Winner";
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins + 200;
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore + (1000 - (0.3f * GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameTimmer));
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins);
                    UpdateGameOverValues();
                    return;
                }
                else if (GameObject.Find("PlayerCarObject").GetComponent<PlayerCarScript>().CarPosition > 3)
                {
                    // Any position past third is reset to 0 so UpdateGameOverValues shows
                    // "Position: Last"; it still earns 40 coins, more than position 0.
                    GameObject.Find("PlayerCarObject").GetComponent<PlayerCarScript>().CarPosition = 0;
                    GameResultText.text = "Losser";
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins + 40;
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore + (1000 - (0.4f * GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameTimmer));
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins);
                    UpdateGameOverValues();
                    return;
                }
                else if (GameObject.Find("PlayerCarObject").GetComponent<PlayerCarScript>().CarPosition == 0)
                {
                    // Position 0 gives the smallest reward: 5 coins and a penalty of 0.5 per timer
                    // second.
                    GameObject.Find("PlayerCarObject").GetComponent<PlayerCarScript>().CarPosition = 0;
                    GameResultText.text = "Losser";
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins + 5;
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore + (1000 - (0.5f * GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameTimmer));
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins);
                    UpdateGameOverValues();
                    return;
                }
            }

            // In multiplayer only positions 1 and 0 are matched; for any other position the panel
            // is shown without bonus, saved coins, position text or time freeze.
            if (MultiPlayerSceneFlag.multiPlayerFlag == true)
            {
                if (GameObject.Find("PlayerCarObject").GetComponent<PlayerCarScript>().CarPosition == 1)
                {
                    GameResultText.text = "Winner";
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins + 500;
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore + (1000 - (0.1f * GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameTimmer));
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins);
                    UpdateGameOverValues();
                    return;
                }
                else if (GameObject.Find("PlayerCarObject").GetComponent<PlayerCarScript>().CarPosition == 0)
                {
                    GameObject.Find("PlayerCarObject").GetComponent<PlayerCarScript>().CarPosition = 0;
                    GameResultText.text = "Losser";
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins + 5;
                    // A multiplayer loss uses a 0.7 factor, e.g. a timer of 100 adds 1000 - 70 =
                    // 930.
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore + (1000 - (0.7f * GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameTimmer));
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins);
                    UpdateGameOverValues();
                    return;
                }
            }
        }
        // Opens the game-over panel directly, with no reward, saved coins or time freeze.
        if (Input.GetKeyDown(KeyCode.G))
        {
            GameOverPanel.SetActive(true);
        }
	}

    /// <summary>
    /// Called after a bonus is applied so the panel shows the final coins and score, then stops the
    /// game.
    /// </summary>
    public void UpdateGameOverValues ()
    {
        RewardText.text = "" + GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins;
        ScoreText.text = "Score: " + GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore;
        // The position text is written only once the start countdown has gone below 0.
        if (GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().RaceStartTime < 0)
        {
            if (GameObject.Find("PlayerCarObject").GetComponent<PlayerCarScript>().CarPosition == 0)
            {
                PositionText.text = "Position: Last";
            }
            else
            {
                PositionText.text = "Position: " + GameObject.Find("PlayerCarObject").GetComponent<PlayerCarScript>().CarPosition;
            }
        }

        if (GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore > PlayerPrefs.GetInt("HighScore", 0))
        {
            PlayerPrefs.SetInt("HighScore", (int)GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore);
        }
        // Freezes physics and scaled-time waits, including the race timer coroutine; Update keeps
        // running, so the panel's buttons still work.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Hides the pause button while paused, so the game cannot be paused a second time.
    /// </summary>
    public void PauseButtonCLick ()
    {
        PauseButton.SetActive(false);
        GamePausePanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void ResumeButtonClick()
    {
        GamePausePanel.SetActive(false);
        PauseButton.SetActive(true);
        // Sets time back to normal speed whatever the scale was before the pause.
        Time.timeScale = 1;
    }

    public void GameOverMainMenuButtonClick()
    {
        // Time.timeScale persists across scene loads, so it is reset here; otherwise the main menu
        // would open frozen from the game-over freeze.
        Time.timeScale = 1;
        if (MultiPlayerSceneFlag.multiPlayerFlag == false)
        {
            Application.LoadLevel("MainMenu");
        }
        
        if (MultiPlayerSceneFlag.multiPlayerFlag == true)
        {
            // Leaves the Photon session and clears the static flag, so the next race started from
            // the menu runs as single player.
            PhotonNetwork.Disconnect();
            MultiPlayerSceneFlag.multiPlayerFlag = false;
            Application.LoadLevel("MainMenu");
        }
    }
}
