using UnityEngine;

public class CoinRotatorScript : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
       

        // 4 degrees per frame, about 240 degrees a second at 60 fps.
        gameObject.transform.Rotate(new Vector3(0, 4f, 0));
        
    }
}
