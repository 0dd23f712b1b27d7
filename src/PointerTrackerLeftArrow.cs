/*
 * Forwards presses and releases on a UI element to the left-steer handlers of the car last stored
 * in the shared static obj.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PointerTrackerLeftArrow : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public static PlayerCarScript obj = new PlayerCarScript();
    public void OnPointerDown(PointerEventData eventData)
    {
        obj.OnLeftArrowDown();

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        obj.OnLeftUp();

    }
}
