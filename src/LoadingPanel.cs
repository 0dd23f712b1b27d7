/*
 * Counts LoadingTime down by one for each new whole second since Start and shows the result in
 * Timer; Time.time is scaled, so the count stops while timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanel : MonoBehaviour {

    public int LoadingTime;
    public GameObject LoadingText;
    public Text Timer;
    public float SceneStartTime;
    int elapsedSeconds, countedSeconds;
    void Start()
    {
        SceneStartTime = Time.time;
        elapsedSeconds = 0;
        countedSeconds = 0;
    }
    void Update()
    {
        elapsedSeconds = (int)(Time.time - SceneStartTime);
        if (countedSeconds != elapsedSeconds)
        {
            LoadingTime = LoadingTime - 1;
            Timer.text = "" + LoadingTime;
            countedSeconds = elapsedSeconds;
        }
    }
}
