// Replacement for the iTween animation plug-in, with the four calls the scripts make, animating
// on the engine stand-in's frames. Written from its callers; see the README.
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Scale, PunchScale, PunchRotation }

    Kind kind;
    Vector3 target;
    float time, elapsed;
    Vector3 fromPosition, ownScale;
    Quaternion ownRotation;

    /// <summary>Moves the object from where it is to the position over the time.</summary>
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Add(target, Kind.Move, position, time);
    }

    /// <summary>Sets the scale, then brings the object back to its own scale over the time.</summary>
    public static void ScaleFrom(GameObject target, Vector3 scale, float time)
    {
        Add(target, Kind.Scale, scale, time);
        target.transform.localScale = scale;
    }

    /// <summary>Pushes the scale by the amount and lets it swing back to where it was.</summary>
    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        Add(target, Kind.PunchScale, amount, time);
    }

    /// <summary>Pushes the rotation by the amount in degrees and lets it swing back.</summary>
    public static void PunchRotation(GameObject target, Vector3 amount, float time)
    {
        Add(target, Kind.PunchRotation, amount, time);
    }

    static iTween Add(GameObject target, Kind kind, Vector3 value, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.target = value;
        tween.time = time;
        tween.fromPosition = target.transform.position;
        tween.ownScale = target.transform.localScale;
        tween.ownRotation = target.transform.localRotation;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
        // A swing that fades out and is back at zero when the time is up.
        float punch = (float)System.Math.Sin(t * System.Math.PI * 4) * (1 - t);
        switch (kind)
        {
            case Kind.Move:
                transform.position = Vector3.Lerp(fromPosition, target, t);
                break;
            case Kind.Scale:
                transform.localScale = Vector3.Lerp(target, ownScale, t);
                break;
            case Kind.PunchScale:
                transform.localScale = ownScale + target * punch;
                break;
            case Kind.PunchRotation:
                transform.localRotation = ownRotation * Quaternion.Euler(target * punch);
                break;
        }
        if (t >= 1)
        {
            Destroy(this);
        }
    }
}
