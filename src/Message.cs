///////////////////////
///Message Event form
//////////////////////
//Opens up a window with a message and delays the program, if the event has specified an allocated time.

public class Message
{
    //Retrieves values from event handler.
    public float allocatedTime { get; set; }

    public string message { get; set; }

    /// <summary>
    /// disableControls and type are copied into Event when this message starts.
    /// </summary>
    public bool disableControls { get; set; }

    public int type { get; set; }
}
