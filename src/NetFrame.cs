using System.IO;

namespace MMNet
{
    /// <summary>
    /// One message on the TCP stream, the same both ways: a big-endian int32 length of what follows,
    /// then the int32 api, the int64 transaction id and the protobuf bytes.
    /// </summary>
    public static class NetFrame
    {
        const int HEAD = 12;

        /// <summary>
        /// The api of the reply to a request (ApiCode): +100 up to 23, +270 for 30-39, +300 for 40-48.
        /// </summary>
        public static int ReplyApi(int api)
        {
            if (api < 30)
                return api + 100;
            if (api < 40)
                return api + 270;
            return api + 300;
        }

        public static void Write(Stream stream, int api, long transactionId, byte[] content)
        {
            int len = content == null ? 0 : content.Length;
            byte[] buf = new byte[4 + HEAD + len];
            PutInt(buf, 0, HEAD + len);
            PutInt(buf, 4, api);
            PutInt(buf, 8, (int)(transactionId >> 32));
            PutInt(buf, 12, (int)transactionId);
            if (len > 0)
                System.Array.Copy(content, 0, buf, 4 + HEAD, len);
            stream.Write(buf, 0, buf.Length);
            stream.Flush();
        }

        /// <summary>
        /// Blocks until a whole frame is read; false when the stream ends.
        /// </summary>
        public static bool Read(Stream stream, out int api, out long transactionId, out byte[] content)
        {
            api = 0;
            transactionId = 0;
            content = null;
            byte[] size = new byte[4];
            if (!ReadFully(stream, size))
                return false;
            int len = GetInt(size, 0);
            if (len < HEAD)
                throw new IOException("bad frame length " + len);
            byte[] body = new byte[len];
            if (!ReadFully(stream, body))
                return false;
            api = GetInt(body, 0);
            transactionId = ((long)GetInt(body, 4) << 32) | (uint)GetInt(body, 8);
            content = new byte[len - HEAD];
            System.Array.Copy(body, HEAD, content, 0, content.Length);
            return true;
        }

        static bool ReadFully(Stream stream, byte[] buf)
        {
            int off = 0;
            while (off < buf.Length)
            {
                int n = stream.Read(buf, off, buf.Length - off);
                if (n <= 0)
                    return false;
                off += n;
            }
            return true;
        }

        static void PutInt(byte[] buf, int off, int v)
        {
            buf[off] = (byte)(v >> 24);
            buf[off + 1] = (byte)(v >> 16);
            buf[off + 2] = (byte)(v >> 8);
            buf[off + 3] = (byte)v;
        }

        static int GetInt(byte[] buf, int off)
        {
            return (buf[off] << 24) | (buf[off + 1] << 16) | (buf[off + 2] << 8) | buf[off + 3];
        }
    }
}
