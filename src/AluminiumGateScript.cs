/*
 * Turns the container three degrees per frame about its local up axis.
 */
using UnityEngine;

public class AluminiumGateScript : MonoBehaviour
{
    public GameObject AluminiumGateContainer;
  
    void Start()
    {
        
    }

    void Update()
    {
     
        AluminiumGateContainer.transform.Rotate (new Vector3 (0, 3f, 0));
    }
}
