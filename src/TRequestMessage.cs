/// <summary>
/// The request side of a SocketCallBack pair.
/// </summary>
public class TRequestMessage
{
}
