/*
 * Counts LoadingTime down by one for each elapsed whole second since Start, shows it in Timer, and
 * turns LoadingText by -4 degrees about Z every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitingPanelScript : MonoBehaviour {

    public int LoadingTime;
    public GameObject LoadingText;
    public Text Timer;

    public float SceneStartTime;
    int elapsedSeconds, countedSeconds;


    // Use this for initialization
    void Start ()
    {
        SceneStartTime = Time.time;
        elapsedSeconds = 0;
        countedSeconds = 0;
    }

    // Update is called once per frame
    void Update ()
    {
        elapsedSeconds = ((int)(Time.time - SceneStartTime));

        // Runs once per second boundary; a frame that spans several seconds still subtracts only
        // one.
        if (countedSeconds != elapsedSeconds)
        {
            LoadingTime = LoadingTime - 1;
            Timer.text = "" + LoadingTime;

            countedSeconds = elapsedSeconds;
        }

        LoadingText.transform.Rotate(new Vector3(0, 0, -4));
    }
}
