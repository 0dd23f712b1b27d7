using UnityEngine;
using UnityEngine.UI;

public class LoadingPanel : MonoBehaviour {

    public int LoadingTime;
    public GameObject LoadingText;
    public Text Timer;
    public float SceneStartTime;
    int n, m;
    void Start()
    {
        SceneStartTime = Time.time;
        n = 0;
        m = 0;
    }
    void Update()
    {
        // Whole seconds since the scene started; the label drops by one each time this number
        // changes.
        n = (int)(Time.time - SceneStartTime);
        if (m != n)
        {
            // There is no lower bound, so the count goes negative if the panel stays up past
            // LoadingTime seconds.
            LoadingTime = LoadingTime - 1;
            Timer.text = "" + LoadingTime;
            m = n;
        }
    }
}
