/*
 * Tests for the main menu and the game-mode screen. Each test builds a fresh Play on a scene with
 * its own saved values and drives it with shell commands such as type, click, key and wait. It
 * then checks panel visibility, text fields and PlayerPrefs. Command output is returned as text,
 * so scene loads and quitting are checked by looking for strings like "scene GameMode" or "quit".
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void NameEntryWelcomesSavesAndSlidesTheButtonsIn()
    {
        // The coin and score values are saved before the scene starts, so the first frame of the
        // menu can already read them.
        using var play = new Play("MainMenu", ("TotalCoins", 70), ("HighScore", 900));
        // Play resets MainMenuButtonsControllerScript.MainMenuNameBoolean to false, so each run
        // starts on the name panel.
        Assert.True(play.Active("GettingNamePanel"));
        play.Run("type NameField Bob", "click EnterButtonClick");
        Assert.Equal("Welcome: Bob", play.Text("PlayerName"));
        Assert.Equal("70", play.Text("virtualCurrencyText"));
        Assert.Equal("High Score: 900", play.Text("topScoreText"));
        // The typed name is saved under MainMenuName as well as being shown.
        Assert.Equal("Bob", PlayerPrefs.GetString("MainMenuName"));
        play.Run("wait 2.5");
        // After 2.5 seconds the Quit button has reached the Quit_Disabled marker's position, which
        // is where the slide-in should end.
        Assert.Equal(Shell.Find("Quit_Disabled").transform.position, Shell.Find("Quit").transform.position);

        // This goes to the game-mode screen and back within one run, with a wait long enough for
        // the delayed load.
        play.Run("click PlayButtonClick", "wait 1.1", "click MainMenuButtonClick", "wait 0.1");
        // On the second visit in the same run the name panel stays hidden and the saved name is
        // shown again.
        Assert.False(play.Active("GettingNamePanel"));
        Assert.Equal("Welcome: Bob", play.Text("PlayerName"));
    }

    [Fact]
    public void AnEmptyNameIsGuestAndTheHighScoreShowsAtOnce()
    {
        // No name is typed here, so Enter is pressed with an empty field.
        using var play = new Play("MainMenu", ("HighScore", 640));
        // Called as the button does, before any later frame can redraw the text.
        Shell.Find("MainMenuCanvas").GetComponent<MainMenuButtonsControllerScript>().EnterButtonClick();
        // The high score has to be right straight after the click, not only after a later frame.
        Assert.Equal("High Score: 640", play.Text("topScoreText"));
        Assert.Equal("Welcome: Guest", play.Text("PlayerName"));
    }

    [Fact]
    public void KeysAddCoinsWipeTheSaveAndQuitAndTheSelectedCarIsShown()
    {
        // SelectedCar 2 is saved so the main page has to show RivalCar2 rather than the default
        // car.
        using var play = new Play("MainMenu", ("SelectedCar", 2));
        // An R typed into the name on the name panel wipes nothing.
        play.Run("key R");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedCar"));
        // Starting from no coins, the C key followed by the CheatCoins button leaves exactly 2000.
        play.Run("click EnterButtonClick", "key C", "click CheatCoins");
        Assert.Equal(2000, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(play.Active("CarsCollectionMainPage/RivalCar2"));
        Assert.False(play.Active("CarsCollectionMainPage/RivalCar1"));
        // With the name panel gone, R deletes every saved key, and the main page falls back to
        // RivalCar1.
        play.Run("key R");
        Assert.Empty(PlayerPrefs.All());
        Assert.True(play.Active("CarsCollectionMainPage/RivalCar1"));
        // Escape prints "quit", which Run returns among its output.
        Assert.Contains("quit", play.Run("key Escape"));
    }

    /// <summary>
    /// Each button leaves the menu only after a delay, so every case waits 1.1 seconds before its
    /// printed output is checked.
    /// </summary>
    [Theory]
    [InlineData("PlayButtonClick", "scene GameMode")]
    [InlineData("MultiPlayerButtonClick", "scene Lobby2Scene")]
    [InlineData("QuitButtonClick", "quit")]
    public void MenuButtonsLeaveTheMenu(string button, string printed)
    {
        using var play = new Play();
        Assert.Contains(printed, play.Run("click " + button, "wait 1.1"));
    }

    [Fact]
    public void UpgradesAndStoreButtonsOpenTheirMenus()
    {
        using var play = new Play();
        // The 0.4-second wait lets the menu switch finish before visibility is read.
        play.Run("click UpgradesButtonClick", "wait 0.4");
        Assert.True(play.Active("Upgrades_Menu"));
        Assert.False(play.Active("Play"));
        // Back closes Upgrades before Store opens, so both menus are checked one after the other
        // in the same run.
        play.Run("click UpgradesMenuBackButton", "click StoreButtonClick", "wait 0.4");
        Assert.True(play.Active("Store_Menu"));
        Assert.True(play.Active("CarsCollectionStoreMenu"));
    }

    [Fact]
    public void StoreBrowsesBuysAndSelects()
    {
        using var play = new Play("MainMenu", ("TotalCoins", 2500));
        // After one Left from the first car, the store shows RivalCar3. Two Rights from there land
        // on RivalCar2.
        play.Run("click StoreButtonClick", "wait 0.4", "click LeftArrowClick");
        Assert.True(play.Active("CarsCollectionStoreMenu/RivalCar3"));
        play.Run("click RightArrowClick", "click RightArrowClick");
        Assert.True(play.Active("CarsCollectionStoreMenu/RivalCar2"));
        // A car that has not been bought has no Select button.
        Assert.False(play.Active("RivalCar2SelectButton"));

        // Buying RivalCar2 costs 1000, taking 2500 down to 1500, and reveals its Select button.
        play.Run("click RivalCar2Purchase");
        Assert.Equal(1500, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(play.Active("RivalCar2SelectButton"));

        // RivalCar3 costs more than the 1500 left, so coins stay the same and NotEnoughCoins
        // appears. After 1.1 seconds it is gone.
        play.Run("click RivalCar3Purchase");
        Assert.Equal(1500, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(play.Active("Store_Menu/NotEnoughCoins"));
        play.Run("wait 1.1");
        Assert.False(play.Active("Store_Menu/NotEnoughCoins"));

        // Selecting the car saves it, closes the store and shows it on the main page.
        play.Run("click RivalCar2Select");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedCar"));
        Assert.False(play.Active("Store_Menu"));
        Assert.True(play.Active("Play"));
        Assert.True(play.Active("CarsCollectionMainPage/RivalCar2"));
    }

    [Fact]
    public void UpgradesFillStepByStepUpToFull()
    {
        using var play = new Play("MainMenu", ("TotalCoins", 260));
        // The first two Nitro steps cost 75 in total (260 down to 185), and the price label then
        // shows 75 for the next step.
        play.Run("click UpgradesButtonClick", "wait 0.4", "click NitroBuyButton", "click NitroBuyButton");
        Assert.Equal(185, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(play.Active("NitroFill2"));
        Assert.False(play.Active("NitroFill3"));
        Assert.Equal("75", play.Text("NitroBuyText"));
        // Three more clicks take another 175, leaving 10. A click on a full bar raises no
        // NotEnoughCoins panel.
        play.Run("click NitroBuyButton", "click NitroBuyButton", "click NitroBuyButton");
        Assert.Equal(10, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("FULL", play.Text("NitroBuyText"));
        Assert.True(play.Active("NitroFill4"));
        Assert.False(play.Active("Upgrades_Menu/NotEnoughCoins"));

        // With only 10 coins the engine step is refused, so its level stays 0 and NotEnoughCoins
        // shows.
        play.Run("click EngineBuyButton");
        Assert.Equal(0, PlayerPrefs.GetInt("EngineFilledValue"));
        Assert.True(play.Active("Upgrades_Menu/NotEnoughCoins"));
        play.Run("click UpgradesMenuBackButton");
        Assert.False(play.Active("Upgrades_Menu"));
    }

    [Theory]
    [InlineData("GameModeEasyClick", 1)]
    [InlineData("GameModeHardClick", 3)]
    public void GameModeSavesTheDifficultyAndStartsTheRace(string button, int level)
    {
        // Easy saves level 1 and Hard saves level 3, and either one loads GrassLandScene
        // immediately.
        using var play = new Play("GameMode");
        Assert.Contains("scene GrassLandScene", play.Run("click " + button));
        Assert.Equal(level, PlayerPrefs.GetInt("DifficultyLevel"));
        // Play sets this flag only for GrassLandMultiPlayerScene, so it must still be false after
        // a single-player start.
        Assert.False(MultiPlayerSceneFlag.multiPlayerFlag);
    }

    [Fact]
    public void GameModeReturnsToTheMenuOrQuits()
    {
        // On the game-mode screen Escape quits, while the main-menu button loads MainMenu.
        using var play = new Play("GameMode");
        Assert.Contains("quit", play.Run("key Escape"));
        Assert.Contains("scene MainMenu", play.Run("click MainMenuButtonClick"));
    }
}
