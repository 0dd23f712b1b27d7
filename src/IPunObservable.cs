/// <summary>
/// Implemented by a component that a PhotonView observes. On the owner the stream is writing, and
/// on other clients it is reading. The reader gets values back strictly in the order they were
/// sent, each as an object that must be cast to the type that was written. Writer and reader must
/// therefore agree on count, order and type, or later reads get the wrong values or fail their
/// cast. When a value is sent only sometimes, send a bool first, and read that bool before deciding
/// whether to read the value, as the flag example shows. PhotonNetwork.SerializationRate sets how
/// often this runs, and PhotonNetwork.SendRate sets how often packages leave.
/// </summary>
public interface IPunObservable
{
    /// <summary>
    /// Called by PUN several times per second, so that your script can write and read synchronization data for the PhotonView.
    /// </summary>
    /// <remarks>
    /// This method will be called in scripts that are assigned as Observed component of a PhotonView.<br/>
    /// PhotonNetwork.SerializationRate affects how often this method is called.<br/>
    /// PhotonNetwork.SendRate affects how often packages are sent by this client.<br/>
    /// <br/>
    /// Implementing this method, you can customize which data a PhotonView regularly synchronizes.<br/>
    /// Your code defines what is being sent (content) and how your data is used by receiving clients.
    /// <br/>
    /// Unlike other callbacks, <i>OnPhotonSerializeView</i> only gets called when it is assigned to a PhotonView.<br/>
    /// <br/>
    /// The <i>stream</i> parameter has methods to stream data in or out streams.<br/>
    /// It uses a binary data format in native code sent over the netsork.<br/>
    /// A range of typed data variables is supported, including read/writing arrays.<br/>
    /// Inside the block between if (stream.IsWriting) {...} you can put write any variables you want to send.<br/>
    /// Note that the number of variables transferred via network should always be the same.<br/>
    /// Also, the order of variables must be the same when reading and when writing.<br/>
    /// If you use else if (stream.IsReading) {...} block to read after the block where you wrote the variables.<br/>
    /// It means that you have to write variables which is read by else if (stream.IsReading) {...} block.<br/>
    /// The important aspect is to make sure all you write, gets written in the same sequence, so reading will get the correct values.<br/>
    /// <br/>
    /// C# script example of a:<br/>
    /// class MyClass : MonoBehaviour, IPunObservable {<br/>
    ///     public bool OnlyArrayExample = true;<br/>
    ///     public string AnotherPublicValue = "lock this in";<br/>
    ///     private int myValue = 0;<br/>
    ///     private string lastString;
    ///     private int[] lastArray;
    ///     public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {<br/>
    ///         if (stream.IsWriting) {                 // Sync from client to others (owner of this view)<br/>
    ///             if (OnlyArrayExample == false) {<br/>
    ///                 stream.SendNext(myValue);       // Copy value into out-stream<br/>
    ///                 if (AnotherPublicValue != lastString) {<br/>
    ///                     stream.SendNext(AnotherPublicValue);<br/>
    ///                     lastString = AnotherPublicValue;
    ///                 }<br/>
    ///             }<br/>
    ///             if (lastArray != null) {            // Edit lastArray somewhere or OnPhotonSerializeView won't ever stop sending<br/>
    ///                 stream.SendNext(lastArray);     // Sends complete array - no matter how many values it contains.<br/>
    ///             }<br/>
    ///         }<br/>
    ///         else {                                  // Received from someone else (not the owner)<br/>
    ///             if (OnlyArrayExample == false) {<br/>
    ///                 myValue = (int)stream.ReceiveNext(); // Copy bytes from stream into local var, known type needed for conversion<br/>
    ///                 if (stream.PeekNext() is string) {                  // Safety check: is the next object of type string?<br/>
    ///                     AnotherPublicValue = (string)stream.ReceiveNext(); // Copy bytes from stream into local var, known type needed for conversion<br/>
    ///                 }<br/>
    ///             }<br/>
    ///             int[] streamedArray = (int[])stream.ReceiveNext();           // Read data from stream and automatically convert/cast it to that type.<br/>
    ///             if (streamedArray != null) {                                 // check for null or you might get NullReferenceException<br/>
    ///                 lastArray = streamedArray;
    ///             }<br/>
    ///         }<br/>
    ///     }<br/>
    /// }<br/>
    /// <br/>
    /// Note that you can define your own rules for reading/writing.
    /// Send one bool that tells you if you'll send (for example) a float:<br/>
    ///         if (stream.IsWriting) {                                 // Sync from client to others (owner of this view)<br/>
    ///             stream.SendNext(LastWeapon != null);                // Send bool if LastWeapon exists or not<br/>
    ///             if (LastWeapon != null) {<br/>
    ///                 stream.SendNext(LastWeapon);                    // Send value because LastWeapon != null<br/>
    ///             }<br/>
    ///         }<br/>
    ///         else {                                                  // Received from someone else (not the owner)<br/>
    ///             if ((bool)stream.ReceiveNext()) {                   // We've received a bool we should read. It says we have a Float (!)<br/>
    ///                  float lastWeapon = (float)stream.ReceiveNext();// Getting a bool means: we got a weapon<br/>
    ///             }<br/>
    ///         }<br/>
    /// </remarks>
    /// <example>
    /// For examples, see this class' description above.
    /// </example>
    /// <param name="stream">Read stream to get new incoming data or write stream to send data updates.</param>
    /// <param name="info">Information about the sender and the secenario covered by PhotonMessageInfo.</param>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
