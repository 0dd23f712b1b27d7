using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Main menu buttons controller script.
/// </summary>
public class MainMenuButtonsControllerScript : MonoBehaviour {
	
	public Canvas MainMenuCanvas;
	
	public GameObject LoadingPanel;
	
	public GameObject Play;
	public GameObject MultiPlayer;
	public GameObject Upgrades;
	public GameObject Store;
	public GameObject Quit;
	
	
	public GameObject Play_Disabled;
	public GameObject MultiPlayer_Disabled;
	public GameObject Upgrades_Disabled;
	public GameObject Store_Disabled;	
	public GameObject Quit_Disabled;
	
	public float ButtonPositionDelay;
	
	
	public GameObject Store_Menu;
	public GameObject Upgrades_Menu;
	
	public GameObject VirtualCurrencyContainer;
	public Text virtualCurrencyText;
	
	public GameObject PlayerNameContainer;
	public Text PlayerName;
	
	public GameObject TopScoreContainer;
	public Text topScoreText;
	
	public GameObject GettingNamePanel;
	public InputField NameField;
	
	/// <summary>
	/// Static, so it survives scene loads. The lobby reads it to decide whether to connect straight
	/// away.
	/// </summary>
	public static bool MainMenuNameBoolean;
	
	public GameObject CarsCollectionStoreMenu;
	public GameObject CarsCollectionMainPage;
	
	public GameObject RivalCar1;
	public GameObject RivalCar2;
	public GameObject RivalCar3;

	public AudioClip BriefCaseSound;
	public AudioSource audio;

	public static bool MainMenuGuiAdjustmentFlag;
	public static bool Lobby2GuiAdjustmentFlag;
	public static bool GrassLandGuiAdjustmentFlag;
	public static bool GrassLandMultiPlayerGuiAdjustmentFlag;

	/// <summary>
	/// Raises the awake event.
	/// </summary>
	void Awake () {	

	}


	/// <summary>
	/// Sets up the menu depending on whether a name was already given.
	/// </summary>
	void Start () {	

		audio.volume = 0.9f;
		CarsCollectionMainPage.SetActive (true);

		// Before a name is given, the canvas is switched to world space and the name entry panel
		// is shown.
		if(MainMenuNameBoolean == false)
		{
			MainMenuCanvas.renderMode = RenderMode.WorldSpace;
			
			VirtualCurrencyContainer.SetActive (false);
			PlayerNameContainer.SetActive (false);
			TopScoreContainer.SetActive (false);
			
			GettingNamePanel.SetActive(true);
		}

		if(MainMenuNameBoolean == true)
		{	
			MainMenuCanvas.renderMode = RenderMode.ScreenSpaceOverlay;

			GettingNamePanel.SetActive(false);
			
			PlayerName.text = "Welcome: " + PlayerPrefs.GetString("MainMenuName" , "Guest");
			
			
			VirtualCurrencyContainer.SetActive (true);
			virtualCurrencyText.text = string.Empty + PlayerPrefs.GetInt("TotalCoins" , 0);
			
			PlayerNameContainer.SetActive (true);
			TopScoreContainer.SetActive (true);
			topScoreText.text = "High Score: " + PlayerPrefs.GetInt("HighScore", 0);
			
			Debug.Log ("Start Animation");
			StartCoroutine (StartButtonsAnimation ());

			
		}
		
	
	}
	
	void Update () {

		// Shows the rival car model that matches the saved SelectedCar, where 1 is the default.
		// Any other value leaves the current models as they are.
		if(PlayerPrefs.GetInt("SelectedCar",1) == 1)
		{
			RivalCar1.SetActive(true);
			RivalCar2.SetActive(false);
			RivalCar3.SetActive(false);

		}
		
		if(PlayerPrefs.GetInt("SelectedCar",1) == 2)
		{
			RivalCar1.SetActive(false);
			RivalCar2.SetActive(true);
			RivalCar3.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("SelectedCar",1) == 3)
		{
			RivalCar1.SetActive(false);
			RivalCar2.SetActive(false);
			RivalCar3.SetActive(true);
		}
		
		// Refreshed every frame so that purchases or coin changes made elsewhere show at once.
		virtualCurrencyText.text = string.Empty + PlayerPrefs.GetInt("TotalCoins", 0);
		topScoreText.text = "High Score: " + PlayerPrefs.GetInt("HighScore" , 0);
		
		// Quit on ESC Press
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
		
		// Add Coins
		if (Input.GetKeyDown (KeyCode.C) && !GettingNamePanel.activeSelf) {			
			// The C key adds 1000 coins to TotalCoins, but not on the name panel, where a C is
			// part of a typed name.
			PlayerPrefs.SetInt("TotalCoins" , PlayerPrefs.GetInt("TotalCoins" , 0) + 1000);	
			
		}
		
		// Delete Player Prefs
		if (Input.GetKeyDown (KeyCode.R) && !GettingNamePanel.activeSelf) {			
			
			// The R key wipes all saved prefs, including name, coins, high score and selected car.
			// It does nothing while the name panel is up, where an R is part of a typed name.
			PlayerPrefs.DeleteAll();

		}

	}
	
	/// <summary>
	/// Enters the button click.
	/// </summary>
	public void EnterButtonClick () {
		MainMenuCanvas.renderMode = RenderMode.ScreenSpaceOverlay;

		string name = NameField.text;
		
		
		if(name.Equals(string.Empty))
		{
			name = "Guest";
		}					
		PlayerPrefs.SetString ("MainMenuName" , name);
		

		
		PlayerName.text = "Welcome: " + PlayerPrefs.GetString("MainMenuName" , "Guest");
		
		
		VirtualCurrencyContainer.SetActive (true);
		virtualCurrencyText.text = string.Empty + PlayerPrefs.GetInt("TotalCoins" , 0);
		
		PlayerNameContainer.SetActive (true);
		TopScoreContainer.SetActive (true);
		topScoreText.text = "High Score: " + PlayerPrefs.GetInt("HighScore", 0);
		
		
		GettingNamePanel.SetActive(false);
		
		MainMenuNameBoolean = true;
		

		StartCoroutine (StartButtonsAnimation ());

		

	}
	
	
	/// <summary>
	/// Starts the buttons animation.
	/// </summary>
	/// <returns>The buttons animation.</returns>
	IEnumerator StartButtonsAnimation () {
		// The buttons slide in one after another. Each move starts only when the previous one,
		// lasting ButtonPositionDelay, has finished.
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (Play, Play_Disabled.transform.position, ButtonPositionDelay);
		yield return new WaitForSeconds (ButtonPositionDelay);
		iTween.MoveTo (MultiPlayer, MultiPlayer_Disabled.transform.position, ButtonPositionDelay);
		yield return new WaitForSeconds (ButtonPositionDelay);
		iTween.MoveTo (Upgrades, Upgrades_Disabled.transform.position, ButtonPositionDelay);
		yield return new WaitForSeconds (ButtonPositionDelay);
		iTween.MoveTo (Store, Store_Disabled.transform.position, ButtonPositionDelay);
		yield return new WaitForSeconds (ButtonPositionDelay);
		iTween.MoveTo (Quit, Quit_Disabled.transform.position, ButtonPositionDelay);
		yield return new WaitForSeconds (ButtonPositionDelay);
		
		iTween.PunchRotation (Play, new Vector3 (0, 0, 0+200) , 3.0f);
	}
		
	/// <summary>
	/// Plaies the button click.
	/// </summary>
		public void PlayButtonClick () {	

			CarsCollectionMainPage.SetActive (false);
				
			audio.PlayOneShot(BriefCaseSound);	
			StartCoroutine ("PlayButtonClickCoroutine");
		
			
	}
		
	/// <summary>
	/// Multis the player button click.
	/// </summary>
	public void MultiPlayerButtonClick () {	
		
		CarsCollectionMainPage.SetActive (false);
		
		audio.PlayOneShot(BriefCaseSound);
		StartCoroutine ("MultiPlayerButtonClickCoroutine");
		
		
		
	}
	
	/// <summary>
	/// Upgrades the button click.
	/// </summary>
	public void UpgradesButtonClick () {	

		CarsCollectionMainPage.SetActive (false);
			
			audio.PlayOneShot(BriefCaseSound);
			StartCoroutine ("UpgradesButtonClickCoroutine");

	}	

	/// <summary>
	/// Stores the button click.
	/// </summary>
	public void StoreButtonClick () {	
		
		audio.PlayOneShot(BriefCaseSound);
			StartCoroutine ("StoreButtonClickCoroutine");
			

	}
		
	/// <summary>
	/// Quits the button click.
	/// </summary>
	public void QuitButtonClick () {	
		
			StartCoroutine ("QuitButtonClickCoroutine");

	}

	/// <summary>
	/// Cheats the coins.
	/// </summary>
	public void CheatCoins() {	
		PlayerPrefs.SetInt("TotalCoins" , PlayerPrefs.GetInt("TotalCoins" , 0) + 1000);
		
	}

	/// <summary>
	/// Plaies the button click coroutine.
	/// </summary>
	/// <returns>The button click coroutine.</returns>
	IEnumerator PlayButtonClickCoroutine () {

		// The punch is played on Play and then the buttons are hidden at once, so the effect
		// barely shows before the scene loads.
		iTween.PunchScale (Play, new Vector3 (0 -0.7f, 0 -0.7f, 0), 1.0f);
		
		Play.SetActive (false);
		MultiPlayer.SetActive (false);
		Upgrades.SetActive (false);
		Store.SetActive (false);
		Quit.SetActive (false);
		
		LoadingPanel.SetActive (true);

		yield return new WaitForSeconds (1);
		Application.LoadLevelAsync ("GameMode");
	}		

	/// <summary>
	/// Multis the player button click coroutine.
	/// </summary>
	/// <returns>The player button click coroutine.</returns>
	IEnumerator MultiPlayerButtonClickCoroutine () {
		
		iTween.PunchScale (Play, new Vector3 (0 -0.7f, 0 -0.7f, 0), 1.0f);
		
		Play.SetActive (false);
		MultiPlayer.SetActive (false);
		Upgrades.SetActive (false);
		Store.SetActive (false);
		Quit.SetActive (false);
		
		LoadingPanel.SetActive (true);
		
		yield return new WaitForSeconds (1);
		Application.LoadLevelAsync ("Lobby2Scene");
	}
	
	/// <summary>
	/// Upgradeses the button click coroutine.
	/// </summary>
	/// <returns>The button click coroutine.</returns>
	IEnumerator UpgradesButtonClickCoroutine () {
		
		iTween.PunchScale (Upgrades, new Vector3 (0 -0.7f, 0 -0.7f, 0), 0.3f);
		// The wait lets the 0.3 s punch finish before the buttons are hidden.
		yield return new WaitForSeconds (0.3f);
		Play.SetActive (false);
		MultiPlayer.SetActive (false);
		Upgrades.SetActive (false);
		Store.SetActive (false);
		Quit.SetActive (false);
		
		PlayerNameContainer.SetActive (false);
		TopScoreContainer.SetActive (false);
		
		Upgrades_Menu.SetActive (true);
	}	
	
	/// <summary>
	/// Stores the button click coroutine.
	/// </summary>
	/// <returns>The button click coroutine.</returns>
	IEnumerator StoreButtonClickCoroutine () {
		
		iTween.PunchScale (Store, new Vector3 (0 -0.7f, 0 -0.7f, 0), 0.3f);	
		yield return new WaitForSeconds (0.3f);
		CarsCollectionMainPage.SetActive (false);

		Play.SetActive (false);
		MultiPlayer.SetActive (false);
		Upgrades.SetActive (false);
		Store.SetActive (false);
		Quit.SetActive (false);
		
		PlayerNameContainer.SetActive (false);
		TopScoreContainer.SetActive (false);
		
		Store_Menu.SetActive (true);

		CarsCollectionStoreMenu.SetActive(true);
	}

	/// <summary>
	/// Quits the button click coroutine.
	/// </summary>
	/// <returns>The button click coroutine.</returns>
	IEnumerator QuitButtonClickCoroutine () {
		
		iTween.PunchScale (Quit, new Vector3 (0 -0.7f, 0 -0.7f, 0), 0.3f);	
		yield return new WaitForSeconds (0.3f);
		Application.Quit ();
	}

}
