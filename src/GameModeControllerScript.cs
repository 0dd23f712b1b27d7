/*
 * Runs the game mode menu: each button clears the multiplayer flag, plays the briefcase sound,
 * swaps the mode panel for the loading panel, and starts loading a scene in the background, while
 * Escape quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameModeControllerScript : MonoBehaviour
{
	public GameObject ModePanel, LoadingPanel;
    public AudioSource audio;
    public AudioClip BriefCaseSound;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}

    public void GameModeEasyClick()
    {
        MultiPlayerSceneFlag.multiPlayerFlag = false;
        audio.PlayOneShot(BriefCaseSound);
        ModePanel.SetActive(false);
		LoadingPanel.SetActive (true);
        // The chosen difficulty is saved under DifficultyLevel as 1, 2 or 3 before the race scene
        // loads.
        PlayerPrefs.SetInt("DifficultyLevel", 1);
        Application.LoadLevelAsync("GrassLandScene");
    }

    public void GameModeNormalClick()
    {
        MultiPlayerSceneFlag.multiPlayerFlag = false;
        audio.PlayOneShot(BriefCaseSound);
        ModePanel.SetActive(false);
		LoadingPanel.SetActive (true);
        PlayerPrefs.SetInt("DifficultyLevel", 2);
        Application.LoadLevelAsync("GrassLandScene");
    }

    public void GameModeHardClick()
    {
        MultiPlayerSceneFlag.multiPlayerFlag = false;
        audio.PlayOneShot(BriefCaseSound);
        ModePanel.SetActive(false);
		LoadingPanel.SetActive (true);
        PlayerPrefs.SetInt("DifficultyLevel", 3);
        Application.LoadLevelAsync("GrassLandScene");
    }

    public void MainMenuButtonClick()
    {
        MultiPlayerSceneFlag.multiPlayerFlag = false;
        audio.PlayOneShot(BriefCaseSound);
        ModePanel.SetActive(false);
		LoadingPanel.SetActive (true);
        // Going back to the main menu leaves the saved DifficultyLevel unchanged.
        Application.LoadLevelAsync("MainMenu");
    }
}
