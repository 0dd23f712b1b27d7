/*
 * Drives a three-car store screen. currentRivalCarIndicator, changed by the arrow handlers with
 * wraparound, decides in each Update which car model and button group is shown. The purchase flags
 * in PlayerPrefs decide whether each car shows a price button or a select button. A purchase
 * deducts coins from the TotalCoins pref and sets a purchased flag, which the next Update picks
 * up; with too few coins, a one-second notice shows instead. Selecting a car stores its number in
 * SelectedCar and, like the back button, restores the main menu objects and hides the store.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StoreMenuScript : MonoBehaviour {

	public Canvas MainMenuCanvas;
	public GameObject CoinImage1;
	public GameObject CoinImage2;
	public GameObject CoinImage3;
	public GameObject Store_Menu;
	public GameObject Play;
	public GameObject MultiPlayer;
	public GameObject Upgrades;
	public GameObject Store;
	public GameObject Quit;
	public GameObject PlayerNameContainer;
	public GameObject TopScoreContainer;
	public GameObject CarsCollectionMainPage;
	public GameObject CarsCollectionStoreMenu;

	public GameObject RivalCar1;
	public GameObject RivalCar1Buttons;
	public GameObject RivalCar1PriceButton;
	public GameObject RivalCar1SelectButton;

	public GameObject RivalCar2;
	public GameObject RivalCar2Buttons;
	public GameObject RivalCar2PriceButton;
	public GameObject RivalCar2SelectButton;

	public GameObject RivalCar3;
	public GameObject RivalCar3Buttons;
	public GameObject RivalCar3PriceButton;
	public GameObject RivalCar3SelectButton;

	/// <summary>
	/// Which car is on display, from 1 to 3; any other value leaves the car and button visibility
	/// in Update as it was.
	/// </summary>
	public int currentRivalCarIndicator;

	public GameObject NotEnoughCoins;

	public AudioSource audio;
	public AudioClip BriefcaseSound;


	// Use this for initialization
	void Start () {
		// Display begins at car 1 when the component starts.
		currentRivalCarIndicator = 1;
	}
	
	// Update is called once per frame
	void Update () {
		// Visibility is reapplied every frame rather than on change, so the arrow handlers need
		// only change the indicator.
		if (currentRivalCarIndicator == 1) {
			RivalCar1.SetActive(true);
			RivalCar1Buttons.SetActive(true);
			RivalCar2.SetActive(false);
			RivalCar2Buttons.SetActive(false);
			RivalCar3.SetActive(false);
			RivalCar3Buttons.SetActive(false);
		}
		if (currentRivalCarIndicator == 2) {
			RivalCar2.SetActive(true);
			RivalCar2Buttons.SetActive(true);
			RivalCar1.SetActive(false);
			RivalCar1Buttons.SetActive(false);
			RivalCar3.SetActive(false);
			RivalCar3Buttons.SetActive(false);
		}
		if (currentRivalCarIndicator == 3) {
			RivalCar3.SetActive(true);
			RivalCar3Buttons.SetActive(true);
			RivalCar1.SetActive(false);
			RivalCar1Buttons.SetActive(false);
			RivalCar2.SetActive(false);
			RivalCar2Buttons.SetActive(false);
		}

		// Car 1 defaults to purchased (default 1), and cars 2 and 3 default to not purchased
		// (default 0). A stored value other than 0 or 1 leaves that car's buttons untouched.
		if (PlayerPrefs.GetInt ("RivalCar1Purchased", 1) == 0) {
			RivalCar1PriceButton.SetActive(true);
			RivalCar1SelectButton.SetActive(false);
		}
		if (PlayerPrefs.GetInt ("RivalCar1Purchased", 1) == 1) {
			RivalCar1PriceButton.SetActive(false);
			RivalCar1SelectButton.SetActive(true);
		}

		if (PlayerPrefs.GetInt ("RivalCar2Purchased", 0) == 0) {
			RivalCar2PriceButton.SetActive(true);
			RivalCar2SelectButton.SetActive(false);
		}
		if (PlayerPrefs.GetInt ("RivalCar2Purchased", 0) == 1) {
			RivalCar2PriceButton.SetActive(false);
			RivalCar2SelectButton.SetActive(true);
		}

		if (PlayerPrefs.GetInt ("RivalCar3Purchased", 0) == 0) {
			RivalCar3PriceButton.SetActive(true);
			RivalCar3SelectButton.SetActive(false);
		}
		if (PlayerPrefs.GetInt ("RivalCar3Purchased", 0) == 1) {
			RivalCar3PriceButton.SetActive(false);
			RivalCar3SelectButton.SetActive(true);
		}
	}

	public void RightArrowClick()
	{
		audio.PlayOneShot (BriefcaseSound);
		// Example: 3 wraps to 1, while values above 3 fall through both branches and stay
		// unchanged.
		if (currentRivalCarIndicator < 3) {
			currentRivalCarIndicator = currentRivalCarIndicator + 1;		
		} 
		else if (currentRivalCarIndicator == 3) {
			currentRivalCarIndicator = 1;
		}

	}
	public void LeftArrowClick()
	{
		audio.PlayOneShot (BriefcaseSound);
		// Example: 1 wraps to 3, while values below 1 are left unchanged.
		if (currentRivalCarIndicator > 1) {
			currentRivalCarIndicator = currentRivalCarIndicator - 1;		
		} 
		else if (currentRivalCarIndicator == 1) {
			currentRivalCarIndicator = 3;
		}
	}

	/// <summary>
	/// The three select handlers differ only in the number written to SelectedCar.
	/// </summary>
	public void RivalCar1Select()
	{
		audio.PlayOneShot (BriefcaseSound);
		PlayerPrefs.SetInt ("SelectedCar", 1);
		Play.SetActive(true);
		MultiPlayer.SetActive(true);
		Upgrades.SetActive(true);
		Store.SetActive(true);
		Quit.SetActive(true);
		PlayerNameContainer.SetActive(true);
		TopScoreContainer.SetActive(true);
		CarsCollectionMainPage.SetActive (true);
		CarsCollectionStoreMenu.SetActive (false);
		Store_Menu.SetActive(false);
	}
	public void RivalCar2Select()
	{
		audio.PlayOneShot (BriefcaseSound);
		PlayerPrefs.SetInt ("SelectedCar", 2);
		Play.SetActive(true);
		MultiPlayer.SetActive(true);
		Upgrades.SetActive(true);
		Store.SetActive(true);
		Quit.SetActive(true);
		PlayerNameContainer.SetActive(true);
		TopScoreContainer.SetActive(true);
		CarsCollectionMainPage.SetActive (true);
		CarsCollectionStoreMenu.SetActive (false);
		Store_Menu.SetActive(false);
	}
	public void RivalCar3Select()
	{
		audio.PlayOneShot (BriefcaseSound);
		PlayerPrefs.SetInt ("SelectedCar", 3);
		Play.SetActive(true);
		MultiPlayer.SetActive(true);
		Upgrades.SetActive(true);
		Store.SetActive(true);
		Quit.SetActive(true);
		PlayerNameContainer.SetActive(true);
		TopScoreContainer.SetActive(true);
		CarsCollectionMainPage.SetActive (true);
		CarsCollectionStoreMenu.SetActive (false);
		Store_Menu.SetActive(false);
	}

	public void RivalCar2Purchase()
	{
		audio.PlayOneShot (BriefcaseSound);
		// Car 2 costs 1000 coins. With 1200 coins the balance becomes 200 and the purchased flag
		// is set; with 999, nothing is charged and the notice appears.
		if (PlayerPrefs.GetInt ("TotalCoins", 0) >= 1000) {
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) - 1000);
			PlayerPrefs.SetInt ("RivalCar2Purchased", 1);
		} else {
			StartCoroutine("NotEnoughCoinsFunction");
		}
	}
	public void RivalCar3Purchase()
	{
		audio.PlayOneShot (BriefcaseSound);
		// Car 3 costs 3000 coins and follows the same steps as car 2.
		if (PlayerPrefs.GetInt ("TotalCoins", 0) >= 3000) {
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) - 3000);
			PlayerPrefs.SetInt ("RivalCar3Purchased", 1);
		} else {
			StartCoroutine("NotEnoughCoinsFunction");
		}
	}

	/// <summary>
	/// Runs the same restore steps as the select handlers, without changing SelectedCar.
	/// </summary>
	public void StoreMenuBackButton ()
	{
		audio.PlayOneShot (BriefcaseSound);
		Play.SetActive(true);
		MultiPlayer.SetActive(true);
		Upgrades.SetActive(true);
		Store.SetActive(true);
		Quit.SetActive(true);
		PlayerNameContainer.SetActive(true);
		TopScoreContainer.SetActive(true);
		CarsCollectionMainPage.SetActive (true);
		CarsCollectionStoreMenu.SetActive (false);
		Store_Menu.SetActive(false);
	}

	/// <summary>
	/// Hides the store car collection and the coin images for one second while the notice shows,
	/// then shows them again. If it is started again within that second, the earlier run's end
	/// restores the images and hides the notice before the later run finishes.
	/// </summary>
	IEnumerator NotEnoughCoinsFunction()
	{
		CarsCollectionStoreMenu.SetActive (false);
		CoinImage1.SetActive (false);
		CoinImage2.SetActive (false);
		CoinImage3.SetActive (false);
		NotEnoughCoins.SetActive (true);
		yield return new WaitForSeconds(1f);
		NotEnoughCoins.SetActive (false);
		CoinImage1.SetActive (true);
		CoinImage2.SetActive (true);
		CoinImage3.SetActive (true);
		CarsCollectionStoreMenu.SetActive (true);
	}
}
