// Stands in for the protobuf-csharp-port lite runtime (Google.ProtocolBuffers): ByteString,
// ExtensionRegistry, InvalidProtocolBufferException and ThrowHelper as the generated code calls them.
using System;
using System.IO;

namespace Google.ProtocolBuffers
{
    /// <summary>Immutable bytes; a copy is taken in and handed out.</summary>
    public sealed class ByteString
    {
        private readonly byte[] bytes;

        private ByteString(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public static ByteString CopyFrom(byte[] bytes)
        {
            return new ByteString((byte[]) bytes.Clone());
        }

        public byte[] ToByteArray()
        {
            return (byte[]) bytes.Clone();
        }
    }

    /// <summary>pool.proto declares no extensions, so the registry is always empty.</summary>
    public sealed class ExtensionRegistry
    {
        private static readonly ExtensionRegistry empty = new ExtensionRegistry();

        private ExtensionRegistry()
        {
        }

        public static ExtensionRegistry Empty
        {
            get { return empty; }
        }
    }

    public class InvalidProtocolBufferException : IOException
    {
        private InvalidProtocolBufferException(string message) : base(message)
        {
        }

        public static InvalidProtocolBufferException InvalidTag()
        {
            return new InvalidProtocolBufferException("Protocol message contained an invalid tag (zero).");
        }

        internal static InvalidProtocolBufferException TruncatedMessage()
        {
            return new InvalidProtocolBufferException("The input ended in the middle of a field.");
        }

        internal static InvalidProtocolBufferException MalformedVarint()
        {
            return new InvalidProtocolBufferException("The input contained a malformed varint.");
        }

        internal static InvalidProtocolBufferException InvalidWireType()
        {
            return new InvalidProtocolBufferException("Protocol message tag had an invalid wire type.");
        }

        internal static InvalidProtocolBufferException MissingFields(string messageName)
        {
            return new InvalidProtocolBufferException("Message " + messageName + " is missing required fields.");
        }
    }

    public static class ThrowHelper
    {
        public static void ThrowIfNull(object value, string name)
        {
            if (value == null) throw new ArgumentNullException(name);
        }
    }
}
