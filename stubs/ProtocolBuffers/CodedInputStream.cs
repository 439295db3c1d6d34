// Stands in for the protobuf-csharp-port lite runtime (Google.ProtocolBuffers): reads the protobuf
// wire format (varints, fixed32/fixed64, length-delimited strings and messages, packed arrays).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Google.ProtocolBuffers.Descriptors;

namespace Google.ProtocolBuffers
{
    public interface ICodedInputStream
    {
        /// <summary>False at the end of the input or of the current nested message.</summary>
        bool ReadTag(out uint fieldTag, out string fieldName);
        bool ReadInt32(ref int value);
        bool ReadInt64(ref long value);
        bool ReadFloat(ref float value);
        bool ReadBool(ref bool value);
        bool ReadString(ref string value);
        void ReadMessage(IBuilderLite builder, ExtensionRegistry extensionRegistry);
        /// <summary>Reads one element of a repeated scalar field, or all of them when the field is packed.</summary>
        void ReadPrimitiveArray<T>(FieldType fieldType, uint fieldTag, string fieldName, ICollection<T> list);
        /// <summary>Reads past the field whose tag was read last; false for an end-group tag.</summary>
        bool SkipField();
    }

    public sealed class CodedInputStream : ICodedInputStream
    {
        private readonly byte[] buffer;
        private int pos;
        private int limit;
        private uint lastTag;

        private CodedInputStream(byte[] buffer)
        {
            this.buffer = buffer;
            limit = buffer.Length;
        }

        public static CodedInputStream CreateInstance(byte[] data)
        {
            return new CodedInputStream(data);
        }

        /// <summary>A message read from a stream runs to the stream's end.</summary>
        public static CodedInputStream CreateInstance(Stream input)
        {
            // The library reads a stream lazily through a small buffer and caps the total input at
            // 64 MB by default; this stub copies the whole stream into memory first and sets no
            // cap.
            MemoryStream copy = new MemoryStream();
            input.CopyTo(copy);
            return new CodedInputStream(copy.ToArray());
        }

        public bool ReadTag(out uint fieldTag, out string fieldName)
        {
            fieldName = null;
            if (pos == limit)
            {
                fieldTag = lastTag = 0;
                return false;
            }
            // The library throws InvalidTag when a tag's field number is zero; this stub accepts
            // such a tag and hands it to the caller.
            fieldTag = lastTag = ReadRawVarint32();
            return true;
        }

        public bool ReadInt32(ref int value)
        {
            value = (int) ReadRawVarint64();
            return true;
        }

        public bool ReadInt64(ref long value)
        {
            value = (long) ReadRawVarint64();
            return true;
        }

        public bool ReadFloat(ref float value)
        {
            value = BitConverter.Int32BitsToSingle((int) ReadRawLittleEndian32());
            return true;
        }

        public bool ReadBool(ref bool value)
        {
            value = ReadRawVarint64() != 0;
            return true;
        }

        public bool ReadString(ref string value)
        {
            int size = ReadLength();
            value = Encoding.UTF8.GetString(buffer, pos, size);
            pos += size;
            return true;
        }

        /// <summary>The nested message is read inside a limit at its declared length.</summary>
        public void ReadMessage(IBuilderLite builder, ExtensionRegistry extensionRegistry)
        {
            int size = ReadLength();
            int oldLimit = limit;
            limit = pos + size;
            // The library counts nesting depth here and throws once its recursion limit of 64 is
            // passed; this stub keeps no depth count and sets no limit.
            builder.WeakMergeFrom(this, extensionRegistry);
            pos = limit;
            limit = oldLimit;
        }

        public void ReadPrimitiveArray<T>(FieldType fieldType, uint fieldTag, string fieldName, ICollection<T> list)
        {
            if (WireFormat.GetTagWireType(fieldTag) == WireFormat.WireType.LengthDelimited && fieldType != FieldType.String)
            {
                int size = ReadLength();
                int end = pos + size;
                while (pos < end)
                {
                    list.Add((T) ReadPrimitiveField(fieldType));
                }
            }
            else
            {
                list.Add((T) ReadPrimitiveField(fieldType));
            }
        }

        private object ReadPrimitiveField(FieldType fieldType)
        {
            switch (fieldType)
            {
                case FieldType.Int32: { int v = 0; ReadInt32(ref v); return v; }
                case FieldType.Int64: { long v = 0; ReadInt64(ref v); return v; }
                case FieldType.Float: { float v = 0; ReadFloat(ref v); return v; }
                case FieldType.Bool: { bool v = false; ReadBool(ref v); return v; }
                default: { string v = null; ReadString(ref v); return v; }
            }
        }

        public bool SkipField()
        {
            uint tag = lastTag;
            switch (WireFormat.GetTagWireType(tag))
            {
                case WireFormat.WireType.Varint:
                    ReadRawVarint64();
                    return true;
                case WireFormat.WireType.Fixed64:
                    Skip(8);
                    return true;
                case WireFormat.WireType.LengthDelimited:
                    Skip(ReadLength());
                    return true;
                case WireFormat.WireType.StartGroup:
                    uint inner;
                    string name;
                    while (ReadTag(out inner, out name) && SkipField())
                    {
                    }
                    if (WireFormat.GetTagFieldNumber(lastTag) != WireFormat.GetTagFieldNumber(tag)
                        || WireFormat.GetTagWireType(lastTag) != WireFormat.WireType.EndGroup)
                    {
                        throw InvalidProtocolBufferException.TruncatedMessage();
                    }
                    return true;
                case WireFormat.WireType.EndGroup:
                    return false;
                case WireFormat.WireType.Fixed32:
                    Skip(4);
                    return true;
                default:
                    throw InvalidProtocolBufferException.InvalidWireType();
            }
        }

        private void Skip(int size)
        {
            if (size > limit - pos) throw InvalidProtocolBufferException.TruncatedMessage();
            pos += size;
        }

        private int ReadLength()
        {
            int size = (int) ReadRawVarint32();
            if (size < 0 || size > limit - pos) throw InvalidProtocolBufferException.TruncatedMessage();
            return size;
        }

        private byte ReadRawByte()
        {
            if (pos == limit) throw InvalidProtocolBufferException.TruncatedMessage();
            return buffer[pos++];
        }

        private uint ReadRawVarint32()
        {
            return (uint) ReadRawVarint64();
        }

        private ulong ReadRawVarint64()
        {
            ulong result = 0;
            for (int shift = 0; shift < 64; shift += 7)
            {
                byte b = ReadRawByte();
                result |= (ulong) (b & 0x7f) << shift;
                if ((b & 0x80) == 0) return result;
            }
            throw InvalidProtocolBufferException.MalformedVarint();
        }

        private uint ReadRawLittleEndian32()
        {
            uint b1 = ReadRawByte(), b2 = ReadRawByte(), b3 = ReadRawByte(), b4 = ReadRawByte();
            return b1 | (b2 << 8) | (b3 << 16) | (b4 << 24);
        }

        /// <summary>The varint length before a delimited message, read from a stream byte by byte.</summary>
        internal static uint ReadRawVarint32(Stream input)
        {
            uint result = 0;
            for (int shift = 0; shift < 35; shift += 7)
            {
                int b = input.ReadByte();
                if (b < 0) throw InvalidProtocolBufferException.TruncatedMessage();
                result |= (uint) (b & 0x7f) << shift;
                if ((b & 0x80) == 0) return result;
            }
            throw InvalidProtocolBufferException.MalformedVarint();
        }
    }
}
