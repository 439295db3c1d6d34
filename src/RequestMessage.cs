/// <summary>
/// A request handed to the socket layer: the api code, the protobuf bytes and the transaction id
/// travel in the frame; handle_time_out, quiet and time_time_out (milliseconds) stay on this side.
/// </summary>
public class RequestMessage
{
    public int api;
    public byte[] content;
    public long transaction_id;
    public bool handle_time_out;
    public bool quiet;
    public int time_time_out;
}
