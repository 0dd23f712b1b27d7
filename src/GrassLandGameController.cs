/*
 * Runs the race flow: a start countdown counted in frames, which holds Time.timeScale at 0 until
 * it passes below -1, then a race timer that ticks once per second, plus the HUD texts for score,
 * timer and coins. Its public fields DuringGameScore, DuringGameCoins, DuringGameTimmer and
 * RaceStartTime are read and changed by the buttons controller when it shows and scores the end of
 * the race.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GrassLandGameController : MonoBehaviour {

    public GameObject SettingUpTheGamePanel;
    
    public Text GameScore;
    public Text GameTimer;
    public Text GameCoins;

    public float DuringGameScore;
    public float DuringGameTimmer;
    
    public bool DuringGameTimmerStartedFlag;
    public GameObject DuringGameTimerObject;

    public int DuringGameCoins;

    public GameObject RaceStartPanel;
    public Text StartTimmer;
    public float RaceStartTime;
    public bool RaceStartedFlag;

    public bool MegaPunchFlag;
    public GameObject MegaPunch;
	
	void Start () {
        DuringGameTimmerStartedFlag = false;
        MegaPunchFlag = false;
        DuringGameScore = 0;
        DuringGameTimmer = 1;
        DuringGameCoins = 0;

        if (MultiPlayerSceneFlag.multiPlayerFlag == true)
        {
            SettingUpTheGamePanel.SetActive(true);
            // A 90-unit countdown lasts 1125 frames at 0.08 per frame, while the setup panel is
            // shown.
            RaceStartTime = 90;
        }

        if (MultiPlayerSceneFlag.multiPlayerFlag == false)
        {
            // A 4-unit countdown reaches 0 after 50 frames.
            RaceStartTime = 4;
        }

        Time.timeScale = 0;
        RaceStartPanel.SetActive(true);
        RaceStartedFlag = false;
	}
	
	
	void Update ()
    {
        Debug.Log("Update working == mega punch = " + MegaPunchFlag);
        if (MegaPunchFlag == true)
        {
            MegaPunch.SetActive(true);
        }
        if (MegaPunchFlag == false)
        {
            MegaPunch.SetActive(false);
        }
        //These are the Debug inputs
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Application.LoadLevel("MainMenu");
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }// Escape

        // Counted per frame, not per second, so it keeps falling while timeScale is 0; at 60 fps
        // the 4-unit countdown takes about 0.8 s.
        RaceStartTime = RaceStartTime - 0.08f;
        if (RaceStartTime <= 0)
        {
            StartTimmer.text = "GO";
        }
        if (RaceStartTime > 0)
        {
            // The cast truncates, so 3.92 shows "3" and values between 0 and 1 show "0".
            StartTimmer.text = "" + (int)RaceStartTime;
        }
        // The window is 2 wide and the step is 0.08, so at least one frame lands inside it;
        // RaceStartedFlag then stays true.
        if (RaceStartTime < -1 && RaceStartTime > -3)
        {
            RaceStartPanel.SetActive(false);
            Time.timeScale = 1;
            RaceStartedFlag = true;
        }

        if (RaceStartedFlag == true)
        {
            // This flag keeps a second self-restarting timer coroutine from starting.
            if (DuringGameTimmerStartedFlag == false)
            {
                DuringGameTimerObject.SetActive(true);
                StartCoroutine("DuringGameTimmerIncrementer");
                DuringGameTimmerStartedFlag = true;
            }
        }
        if (RaceStartedFlag == false)
        {
            DuringGameTimerObject.SetActive(false);
        }


        GameScore.text = "" + (int)DuringGameScore;
        GameTimer.text = "" + (int)DuringGameTimmer;
        GameCoins.text = "" + DuringGameCoins;
	}

    IEnumerator DuringGameTimmerIncrementer ()
    {
        // Waits in scaled time, so pausing or the game-over freeze stops the timer; the coroutine
        // restarts itself while the race is running.
        yield return new WaitForSeconds(1);
        DuringGameTimmer = DuringGameTimmer + 1;
        if (RaceStartedFlag == true)
        {
            StartCoroutine("DuringGameTimmerIncrementer");
        }
    }

    IEnumerator MegaPunchSizing ()
    {
        // Grows MegaPunch from a (0, 2, 0) scale to its current scale over one second, and repeats
        // every second.
        iTween.ScaleFrom(MegaPunch, new Vector3(0, 2, 0), 1);
        yield return new WaitForSeconds(1);
        StartCoroutine("MegaPunchSizing");
    }

    IEnumerator RaceStartTimer()
    {
        Time.timeScale = 0;
        RaceStartPanel.SetActive(true);
        StartTimmer.text = "3";
        yield return new WaitForSeconds(1);
        StartTimmer.text = "2";
        yield return new WaitForSeconds(1);
        StartTimmer.text = "1";
        yield return new WaitForSeconds(1);
        RaceStartPanel.SetActive(false);
        Time.timeScale = 1;
    }
}
