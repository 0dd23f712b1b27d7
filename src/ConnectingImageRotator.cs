using UnityEngine;

public class ConnectingImageRotator : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // 2.5 degrees per frame about Z, 150 degrees a second at 60 fps.
        gameObject.transform.Rotate(new Vector3( 0,0,-2.5f));

    }
}
