// Stands in for the protobuf-csharp-port lite runtime (Google.ProtocolBuffers): writes the protobuf
// wire format and computes the encoded size of each field.
using System;
using System.Text;

namespace Google.ProtocolBuffers
{
    public interface ICodedOutputStream
    {
        void WriteInt32(int fieldNumber, string fieldName, int value);
        void WriteInt64(int fieldNumber, string fieldName, long value);
        void WriteFloat(int fieldNumber, string fieldName, float value);
        void WriteBool(int fieldNumber, string fieldName, bool value);
        void WriteString(int fieldNumber, string fieldName, string value);
        void WriteMessage(int fieldNumber, string fieldName, IMessageLite value);
    }

    /// <summary>Writes into a buffer sized beforehand from the message's SerializedSize.</summary>
    public sealed class CodedOutputStream : ICodedOutputStream
    {
        private readonly byte[] buffer;
        private int pos;

        /// <summary>
        /// The library checks the space left and throws OutOfSpaceException when a write does not
        /// fit; this stub writes by index with no check, so a buffer smaller than the message fails
        /// with a runtime exception instead.
        /// </summary>
        internal CodedOutputStream(byte[] buffer)
        {
            this.buffer = buffer;
        }

        public void WriteInt32(int fieldNumber, string fieldName, int value)
        {
            WriteTag(fieldNumber, WireFormat.WireType.Varint);
            // A negative int32 is sign-extended to ten bytes, as int64.
            WriteRawVarint64((ulong) (long) value);
        }

        public void WriteInt64(int fieldNumber, string fieldName, long value)
        {
            WriteTag(fieldNumber, WireFormat.WireType.Varint);
            WriteRawVarint64((ulong) value);
        }

        public void WriteFloat(int fieldNumber, string fieldName, float value)
        {
            WriteTag(fieldNumber, WireFormat.WireType.Fixed32);
            uint bits = (uint) BitConverter.SingleToInt32Bits(value);
            buffer[pos++] = (byte) bits;
            buffer[pos++] = (byte) (bits >> 8);
            buffer[pos++] = (byte) (bits >> 16);
            buffer[pos++] = (byte) (bits >> 24);
        }

        public void WriteBool(int fieldNumber, string fieldName, bool value)
        {
            WriteTag(fieldNumber, WireFormat.WireType.Varint);
            buffer[pos++] = (byte) (value ? 1 : 0);
        }

        public void WriteString(int fieldNumber, string fieldName, string value)
        {
            WriteTag(fieldNumber, WireFormat.WireType.LengthDelimited);
            int size = Encoding.UTF8.GetByteCount(value);
            WriteRawVarint64((ulong) size);
            pos += Encoding.UTF8.GetBytes(value, 0, value.Length, buffer, pos);
        }

        public void WriteMessage(int fieldNumber, string fieldName, IMessageLite value)
        {
            WriteTag(fieldNumber, WireFormat.WireType.LengthDelimited);
            WriteRawVarint64((ulong) value.SerializedSize);
            value.WriteTo(this);
        }

        private void WriteTag(int fieldNumber, WireFormat.WireType type)
        {
            WriteRawVarint64(WireFormat.MakeTag(fieldNumber, type));
        }

        private void WriteRawVarint64(ulong value)
        {
            while (value > 0x7f)
            {
                buffer[pos++] = (byte) ((value & 0x7f) | 0x80);
                value >>= 7;
            }
            buffer[pos++] = (byte) value;
        }

        public static int ComputeInt32Size(int fieldNumber, int value)
        {
            return ComputeTagSize(fieldNumber) + (value < 0 ? 10 : ComputeRawVarint64Size((ulong) value));
        }

        public static int ComputeInt64Size(int fieldNumber, long value)
        {
            return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((ulong) value);
        }

        public static int ComputeFloatSize(int fieldNumber, float value)
        {
            return ComputeTagSize(fieldNumber) + 4;
        }

        public static int ComputeBoolSize(int fieldNumber, bool value)
        {
            return ComputeTagSize(fieldNumber) + 1;
        }

        public static int ComputeStringSize(int fieldNumber, string value)
        {
            int size = Encoding.UTF8.GetByteCount(value);
            return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((ulong) size) + size;
        }

        public static int ComputeMessageSize(int fieldNumber, IMessageLite value)
        {
            int size = value.SerializedSize;
            return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((ulong) size) + size;
        }

        private static int ComputeTagSize(int fieldNumber)
        {
            return ComputeRawVarint64Size(WireFormat.MakeTag(fieldNumber, WireFormat.WireType.Varint));
        }

        private static int ComputeRawVarint64Size(ulong value)
        {
            int size = 1;
            while (value > 0x7f)
            {
                value >>= 7;
                size++;
            }
            return size;
        }
    }
}
