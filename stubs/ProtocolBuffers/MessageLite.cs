// Stands in for the protobuf-csharp-port lite runtime (Google.ProtocolBuffers): the base of every
// generated message, as CCStatus.cs and the classes ProtoGen makes from pool.proto derive from it.
using System.IO;

namespace Google.ProtocolBuffers
{
    public interface IMessageLite
    {
        int SerializedSize { get; }
        void WriteTo(ICodedOutputStream output);
        byte[] ToByteArray();
        void PrintTo(TextWriter writer);
    }

    public abstract class GeneratedMessageLite<TMessage, TBuilder> : IMessageLite
        where TMessage : GeneratedMessageLite<TMessage, TBuilder>
        where TBuilder : GeneratedBuilderLite<TMessage, TBuilder>
    {
        protected abstract TMessage ThisMessage { get; }
        public abstract TMessage DefaultInstanceForType { get; }
        public abstract bool IsInitialized { get; }
        public abstract int SerializedSize { get; }
        public abstract void WriteTo(ICodedOutputStream output);
        public abstract void PrintTo(TextWriter writer);
        public abstract TBuilder ToBuilder();
        public abstract TBuilder CreateBuilderForType();

        public byte[] ToByteArray()
        {
            byte[] data = new byte[SerializedSize];
            CodedOutputStream output = new CodedOutputStream(data);
            WriteTo(output);
            return data;
        }

        public override string ToString()
        {
            StringWriter writer = new StringWriter();
            PrintTo(writer);
            return writer.ToString();
        }

        /// <summary>Writes one set field in text form; a message value is written as a nested block.</summary>
        protected static void PrintField(string name, bool hasValue, object value, TextWriter writer)
        {
            if (!hasValue) return;
            IMessageLite message = value as IMessageLite;
            if (message != null)
            {
                writer.WriteLine(name + " {");
                message.PrintTo(writer);
                writer.WriteLine("}");
            }
            else if (value is string)
            {
                writer.WriteLine(name + ": \"" + value + "\"");
            }
            else
            {
                writer.WriteLine(name + ": " + value);
            }
        }
    }
}
