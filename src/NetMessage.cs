namespace MMNet
{
    /// <summary>
    /// A reply from the server: its api code and protobuf bytes.
    /// </summary>
    public class NetMessage
    {
        public int api;
        public byte[] content;

        public NetMessage(int api, byte[] content)
        {
            this.api = api;
            this.content = content;
        }
    }
}
