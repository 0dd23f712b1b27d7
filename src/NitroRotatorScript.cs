using UnityEngine;

/// <summary>
/// Spins the object 4 degrees around Y every frame, so the spin speed depends on frame rate.
/// </summary>
public class NitroRotatorScript : MonoBehaviour
{
    

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.Rotate(new Vector3(0, 4, 0));
    }
}
