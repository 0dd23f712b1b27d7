// Replacement for Photon's Unity networking client: views, RPCs and observed values. Written from
// its callers; see the README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets
{
    All,
    AllBufferedViaServer,
    OthersBuffered
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

/// <summary>
/// This is empty in this stub; Photon's carries the sender and the time the message was sent.
/// </summary>
public struct PhotonMessageInfo
{
}

public class PhotonStream
{
    readonly List<object> values;
    int next;

    public PhotonStream(bool writing, object[] received)
    {
        isWriting = writing;
        values = new List<object>(received ?? new object[0]);
    }

    public bool isWriting { get; private set; }

    internal object[] Values { get { return values.ToArray(); } }

    public void SendNext(object value)
    {
        values.Add(value);
    }

    public object ReceiveNext()
    {
        return values[next++];
    }
}

public class PhotonView : Photon.MonoBehaviour
{
    public int viewID;
    public bool isMine;
    public List<Component> ObservedComponents = new List<Component>();

    public static PhotonView Get(Component component)
    {
        return component.GetComponent<PhotonView>();
    }

    internal static PhotonView Find(int viewID)
    {
        return FindObjectsOfType<PhotonView>().FirstOrDefault(v => v.viewID == viewID);
    }

    /// <summary>
    /// All runs here at once; AllBufferedViaServer comes back from the server on a later frame;
    /// OthersBuffered runs only on the other players' clients.
    /// </summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        // Nothing is kept here for players who join later, unlike Photon's buffered targets, which
        // the server replays to them.
        if (target == PhotonTargets.All)
        {
            Invoke(methodName, parameters);
        }
        else if (target == PhotonTargets.AllBufferedViaServer)
        {
            int id = viewID;
            PhotonNetwork.Later(() => Find(id)?.Invoke(methodName, parameters));
        }
    }

    /// <summary>Calls the [PunRPC] methods of that name on this view's object.</summary>
    internal void Invoke(string methodName, object[] parameters)
    {
        foreach (UnityEngine.MonoBehaviour script in gameObject.components.OfType<UnityEngine.MonoBehaviour>().ToList())
        {
            MethodInfo method = Engine.Method(script.GetType(), methodName, parameters.Length);
            if (method == null || method.GetCustomAttribute<PunRPC>() == null) continue;
            ParameterInfo[] wanted = method.GetParameters();
            object[] args = parameters.Select((p, i) => p is string s && wanted[i].ParameterType != typeof(string)
                ? Convert.ChangeType(s, wanted[i].ParameterType, CultureInfo.InvariantCulture) : p).ToArray();
            method.Invoke(script, args);
        }
    }

    internal void Serialize(PhotonStream stream)
    {
        foreach (IPunObservable observed in ObservedComponents.OfType<IPunObservable>())
        {
            observed.OnPhotonSerializeView(stream, new PhotonMessageInfo());
        }
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}
