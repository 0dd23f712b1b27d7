/*
 * Runs a shop for four car upgrades (nitro, shield, engine, brakes), each with a level from 0 to 4
 * stored in PlayerPrefs next to the shared TotalCoins balance. The public buy methods compare the
 * balance with the next level's price. If it is enough, they deduct the price and raise the level;
 * if not, they flash a not-enough-coins panel. Update reads the same keys every frame and redraws
 * four fill markers and the next price for each upgrade, so the display follows any change to
 * those keys without the class holding state. The back method swaps the upgrade menu for the main
 * menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps no game state in fields; every Inspector reference below must be assigned, because each
/// method uses them directly.
/// </summary>
public class UpgradeMenuScript : MonoBehaviour
{
    public GameObject CarsCollectionMainPage;
    public Canvas MainMenuCanvas;
    public GameObject Upgrades_Menu;
    /// <summary>
    /// Main menu objects that UpgradesMenuBackButton turns back on.
    /// </summary>
    public GameObject Play, MultiPlayer, Upgrades, Store, Quit, PlayerNameContainer, TopScoreContainer;
    /// <summary>
    /// Panel that NotEnoughCoinsFunction shows briefly when a buy fails.
    /// </summary>
    public GameObject NotEnoughCoins;
    /// <summary>
    /// Fill markers for levels 1 to 4: at level n, markers 1 through n are active and the rest
    /// inactive; the other three upgrades use the same layout.
    /// </summary>
    public GameObject NitroFill1, NitroFill2, NitroFill3, NitroFill4;
    /// <summary>
    /// Shows the price of the next nitro level, or FULL at level 4.
    /// </summary>
    public Text NitroBuyText;
    public GameObject ShieldFill1, ShieldFill2, ShieldFill3, ShieldFill4;
    public Text ShieldBuyText;
    public GameObject EngineFill1, EngineFill2, EngineFill3, EngineFill4;
    public Text EngineBuyText;
    public GameObject BrakesFill1, BrakesFill2, BrakesFill3, BrakesFill4;
    public Text BrakesBuyText;

    /// <summary>
    /// Plays BriefcaseSound on every buy and back press, including buys that fail or hit the cap.
    /// </summary>
    public AudioSource audio;
    public AudioClip BriefcaseSound;

    /// <summary>
    /// Shows NotEnoughCoins for one second and then hides it; each failed buy starts its own
    /// coroutine, so a second failure within that second is hidden when the first coroutine ends.
    /// </summary>
    IEnumerator NotEnoughCoinsFunction()
    {
        NotEnoughCoins.SetActive(true);
        // WaitForSeconds follows Time.timeScale, so with timeScale at 0 the panel stays up until
        // time resumes.
        yield return new WaitForSeconds(1);
        NotEnoughCoins.SetActive(false);
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Redraws all four upgrades every frame from PlayerPrefs; a stored level outside 0 to 4
    /// matches no branch and leaves that upgrade's markers and text as they were.
    /// </summary>
    void Update()
    {
        // GetInt defaults to 0, so a player with no saved key sees level 0 and a price of 25.
        if (PlayerPrefs.GetInt("NitroFilledValue", 0) == 0)
        {
            NitroFill1.SetActive(false);
            NitroFill2.SetActive(false);
            NitroFill3.SetActive(false);
            NitroFill4.SetActive(false);
            // The price of level n+1 is 25*(n+1): 25, 50, 75, 100, the same amounts the buy
            // methods deduct, so a price change must be made in both places.
            NitroBuyText.text = "" + 25;
        }

        if (PlayerPrefs.GetInt("NitroFilledValue", 0) == 1)
        {
            NitroFill1.SetActive(true);
            NitroFill2.SetActive(false);
            NitroFill3.SetActive(false);
            NitroFill4.SetActive(false);
            NitroBuyText.text = "" + 50;
        }

        if (PlayerPrefs.GetInt("NitroFilledValue", 0) == 2)
        {
            NitroFill1.SetActive(true);
            NitroFill2.SetActive(true);
            NitroFill3.SetActive(false);
            NitroFill4.SetActive(false);
            NitroBuyText.text = "" + 75;
        }

        if (PlayerPrefs.GetInt("NitroFilledValue", 0) == 3)
        {
            NitroFill1.SetActive(true);
            NitroFill2.SetActive(true);
            NitroFill3.SetActive(true);
            NitroFill4.SetActive(false);
            NitroBuyText.text = "" + 100;
        }

        if (PlayerPrefs.GetInt("NitroFilledValue", 0) == 4)
        {
            NitroFill1.SetActive(true);
            NitroFill2.SetActive(true);
            NitroFill3.SetActive(true);
            NitroFill4.SetActive(true);
            // Level 4 is the cap; NitroBuyButton has no branch for it, so later presses only play
            // the sound.
            NitroBuyText.text = "FULL";
        }

        //--------------------------------------------------------

        if (PlayerPrefs.GetInt("ShieldFilledValue", 0) == 0)
        {
            // Same level-to-display mapping as nitro, read from ShieldFilledValue.
            ShieldFill1.SetActive(false);
            ShieldFill2.SetActive(false);
            ShieldFill3.SetActive(false);
            ShieldFill4.SetActive(false);
            ShieldBuyText.text = "" + 25;
        }

        if (PlayerPrefs.GetInt("ShieldFilledValue", 0) == 1)
        {
            ShieldFill1.SetActive(true);
            ShieldFill2.SetActive(false);
            ShieldFill3.SetActive(false);
            ShieldFill4.SetActive(false);
            ShieldBuyText.text = "" + 50;
        }

        if (PlayerPrefs.GetInt("ShieldFilledValue", 0) == 2)
        {
            ShieldFill1.SetActive(true);
            ShieldFill2.SetActive(true);
            ShieldFill3.SetActive(false);
            ShieldFill4.SetActive(false);
            ShieldBuyText.text = "" + 75;
        }

        if (PlayerPrefs.GetInt("ShieldFilledValue", 0) == 3)
        {
            ShieldFill1.SetActive(true);
            ShieldFill2.SetActive(true);
            ShieldFill3.SetActive(true);
            ShieldFill4.SetActive(false);
            ShieldBuyText.text = "" + 100;
        }

        if (PlayerPrefs.GetInt("ShieldFilledValue", 0) == 4)
        {
            ShieldFill1.SetActive(true);
            ShieldFill2.SetActive(true);
            ShieldFill3.SetActive(true);
            ShieldFill4.SetActive(true);
            ShieldBuyText.text = "FULL";
        }

        //--------------------------------------------------------

        if (PlayerPrefs.GetInt("EngineFilledValue", 0) == 0)
        {
            // Same mapping again, read from EngineFilledValue.
            EngineFill1.SetActive(false);
            EngineFill2.SetActive(false);
            EngineFill3.SetActive(false);
            EngineFill4.SetActive(false);
            EngineBuyText.text = "" + 25;
        }

        if (PlayerPrefs.GetInt("EngineFilledValue", 0) == 1)
        {
            EngineFill1.SetActive(true);
            EngineFill2.SetActive(false);
            EngineFill3.SetActive(false);
            EngineFill4.SetActive(false);
            EngineBuyText.text = "" + 50;
        }

        if (PlayerPrefs.GetInt("EngineFilledValue", 0) == 2)
        {
            EngineFill1.SetActive(true);
            EngineFill2.SetActive(true);
            EngineFill3.SetActive(false);
            EngineFill4.SetActive(false);
            EngineBuyText.text = "" + 75;
        }

        if (PlayerPrefs.GetInt("EngineFilledValue", 0) == 3)
        {
            EngineFill1.SetActive(true);
            EngineFill2.SetActive(true);
            EngineFill3.SetActive(true);
            EngineFill4.SetActive(false);
            EngineBuyText.text = "" + 100;
        }

        if (PlayerPrefs.GetInt("EngineFilledValue", 0) == 4)
        {
            EngineFill1.SetActive(true);
            EngineFill2.SetActive(true);
            EngineFill3.SetActive(true);
            EngineFill4.SetActive(true);
            EngineBuyText.text = "FULL";
        }

        //--------------------------------------------------------

        if (PlayerPrefs.GetInt("BrakesFilledValue", 0) == 0)
        {
            // Same mapping again, read from BrakesFilledValue.
            BrakesFill1.SetActive(false);
            BrakesFill2.SetActive(false);
            BrakesFill3.SetActive(false);
            BrakesFill4.SetActive(false);
            BrakesBuyText.text = "" + 25;
        }

        if (PlayerPrefs.GetInt("BrakesFilledValue", 0) == 1)
        {
            BrakesFill1.SetActive(true);
            BrakesFill2.SetActive(false);
            BrakesFill3.SetActive(false);
            BrakesFill4.SetActive(false);
            BrakesBuyText.text = "" + 50;
        }

        if (PlayerPrefs.GetInt("BrakesFilledValue", 0) == 2)
        {
            BrakesFill1.SetActive(true);
            BrakesFill2.SetActive(true);
            BrakesFill3.SetActive(false);
            BrakesFill4.SetActive(false);
            BrakesBuyText.text = "" + 75;
        }

        if (PlayerPrefs.GetInt("BrakesFilledValue", 0) == 3)
        {
            BrakesFill1.SetActive(true);
            BrakesFill2.SetActive(true);
            BrakesFill3.SetActive(true);
            BrakesFill4.SetActive(false);
            BrakesBuyText.text = "" + 100;
        }

        if (PlayerPrefs.GetInt("BrakesFilledValue", 0) == 4)
        {
            BrakesFill1.SetActive(true);
            BrakesFill2.SetActive(true);
            BrakesFill3.SetActive(true);
            BrakesFill4.SetActive(true);
            BrakesBuyText.text = "FULL";
        }
    }

    /// <summary>
    /// Buys the next nitro level: if TotalCoins covers 25*(level+1), it subtracts that amount and
    /// stores level+1; otherwise it flashes NotEnoughCoins. Example: 60 coins at level 1 gives 60
    /// &gt;= 50, so coins become 10 and the level becomes 2; the next press needs 75 and only shows
    /// the panel.
    /// </summary>
    public void NitroBuyButton()
    {
        audio.PlayOneShot(BriefcaseSound);

        // The else-if chain lets only one branch run per press; with separate ifs, storing level 1
        // would make the following test match and buy level 2 in the same press.
        if (PlayerPrefs.GetInt("NitroFilledValue", 0) == 0)
        {
            // The check uses >=, so an exact balance of 25 buys the level and leaves 0.
            if(PlayerPrefs.GetInt("TotalCoins", 0) >= 25)
            {
                // Both keys change through PlayerPrefs, and Update shows the new level and price
                // on the next frame.
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 25);
                PlayerPrefs.SetInt("NitroFilledValue", 1);
            }
            else
            {
                // The coroutine is started by its name string, which must match
                // NotEnoughCoinsFunction exactly or the panel never appears.
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
        else if (PlayerPrefs.GetInt("NitroFilledValue", 0) == 1)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 50)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 50);
                PlayerPrefs.SetInt("NitroFilledValue", 2);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
        else if (PlayerPrefs.GetInt("NitroFilledValue", 0) == 2)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 75)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 75);
                PlayerPrefs.SetInt("NitroFilledValue", 3);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
        else if (PlayerPrefs.GetInt("NitroFilledValue", 0) == 3)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 100);
                // Reaching 4 ends the ladder; later presses fall through every branch.
                PlayerPrefs.SetInt("NitroFilledValue", 4);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
    }

    /// <summary>
    /// Same price ladder and flow as NitroBuyButton, applied to ShieldFilledValue and drawing on
    /// the same TotalCoins balance.
    /// </summary>
    public void ShieldBuyButton()
    {
        audio.PlayOneShot(BriefcaseSound);

        if (PlayerPrefs.GetInt("ShieldFilledValue", 0) == 0)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 25)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 25);
                PlayerPrefs.SetInt("ShieldFilledValue", 1);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
        else if (PlayerPrefs.GetInt("ShieldFilledValue", 0) == 1)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 50)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 50);
                PlayerPrefs.SetInt("ShieldFilledValue", 2);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
        else if (PlayerPrefs.GetInt("ShieldFilledValue", 0) == 2)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 75)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 75);
                PlayerPrefs.SetInt("ShieldFilledValue", 3);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
        else if (PlayerPrefs.GetInt("ShieldFilledValue", 0) == 3)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 100);
                PlayerPrefs.SetInt("ShieldFilledValue", 4);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
    }

    /// <summary>
    /// Same ladder, applied to EngineFilledValue.
    /// </summary>
    public void EngineBuyButton()
    {
        audio.PlayOneShot(BriefcaseSound);

        if (PlayerPrefs.GetInt("EngineFilledValue", 0) == 0)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 25)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 25);
                PlayerPrefs.SetInt("EngineFilledValue", 1);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
        else if (PlayerPrefs.GetInt("EngineFilledValue", 0) == 1)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 50)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 50);
                PlayerPrefs.SetInt("EngineFilledValue", 2);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
        else if (PlayerPrefs.GetInt("EngineFilledValue", 0) == 2)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 75)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 75);
                PlayerPrefs.SetInt("EngineFilledValue", 3);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
        else if (PlayerPrefs.GetInt("EngineFilledValue", 0) == 3)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 100);
                PlayerPrefs.SetInt("EngineFilledValue", 4);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
    }

    /// <summary>
    /// Same ladder, applied to BrakesFilledValue.
    /// </summary>
    public void BrakesBuyButton()
    {
        audio.PlayOneShot(BriefcaseSound);

        if (PlayerPrefs.GetInt("BrakesFilledValue", 0) == 0)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 25)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 25);
                PlayerPrefs.SetInt("BrakesFilledValue", 1);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
        else if (PlayerPrefs.GetInt("BrakesFilledValue", 0) == 1)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 50)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 50);
                PlayerPrefs.SetInt("BrakesFilledValue", 2);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
        else if (PlayerPrefs.GetInt("BrakesFilledValue", 0) == 2)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 75)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 75);
                PlayerPrefs.SetInt("BrakesFilledValue", 3);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
        else if (PlayerPrefs.GetInt("BrakesFilledValue", 0) == 3)
        {
            if (PlayerPrefs.GetInt("TotalCoins", 0) >= 100)
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 100);
                PlayerPrefs.SetInt("BrakesFilledValue", 4);
            }
            else
            {
                StartCoroutine("NotEnoughCoinsFunction");
            }
        }
    }

    /// <summary>
    /// Returns to the main menu: it turns on the car collection page and the seven main menu
    /// objects, then hides Upgrades_Menu; it changes no PlayerPrefs, so completed purchases stay.
    /// </summary>
    public void UpgradesMenuBackButton()
    {
        CarsCollectionMainPage.SetActive(true);
        audio.PlayOneShot(BriefcaseSound);

        Play.SetActive(true);
        MultiPlayer.SetActive(true);
        Upgrades.SetActive(true);
        Store.SetActive(true);
        Quit.SetActive(true);
        PlayerNameContainer.SetActive(true);
        TopScoreContainer.SetActive(true);
        Upgrades_Menu.SetActive(false);
    }
}
