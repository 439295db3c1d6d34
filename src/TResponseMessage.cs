/// <summary>
/// The response side of a SocketCallBack pair.
/// </summary>
public class TResponseMessage
{
}
