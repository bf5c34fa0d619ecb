/// <summary>
/// What Messenger.Send passes to a channel's subscribers: the sent text.
/// </summary>
public class Message
{
    public string message;
}
