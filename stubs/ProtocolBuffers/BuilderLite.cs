// Stands in for the protobuf-csharp-port lite runtime (Google.ProtocolBuffers): the base of every
// generated message builder, with the MergeFrom overloads that parse the wire format.
using System;
using System.IO;

namespace Google.ProtocolBuffers
{
    public interface IBuilderLite
    {
        IBuilderLite WeakMergeFrom(ICodedInputStream input, ExtensionRegistry extensionRegistry);
    }

    public abstract class GeneratedBuilderLite<TMessage, TBuilder> : IBuilderLite
        where TMessage : GeneratedMessageLite<TMessage, TBuilder>
        where TBuilder : GeneratedBuilderLite<TMessage, TBuilder>
    {
        protected abstract TBuilder ThisBuilder { get; }
        protected abstract TMessage MessageBeingBuilt { get; }
        public abstract bool IsInitialized { get; }
        public abstract TMessage DefaultInstanceForType { get; }
        public abstract TBuilder Clear();
        public abstract TBuilder Clone();
        public abstract TMessage BuildPartial();
        public abstract TBuilder MergeFrom(TMessage other);
        public abstract TBuilder MergeFrom(ICodedInputStream input, ExtensionRegistry extensionRegistry);

        public virtual TBuilder MergeFrom(ICodedInputStream input)
        {
            return MergeFrom(input, ExtensionRegistry.Empty);
        }

        /// <summary>A message of another type merges through its wire form: fields of the same number combine.</summary>
        public virtual TBuilder MergeFrom(IMessageLite other)
        {
            return MergeFrom(other.ToByteArray());
        }

        public TBuilder MergeFrom(byte[] data)
        {
            return MergeFrom(data, ExtensionRegistry.Empty);
        }

        public TBuilder MergeFrom(byte[] data, ExtensionRegistry extensionRegistry)
        {
            CodedInputStream input = CodedInputStream.CreateInstance(data);
            // The library, after merging from bytes, also checks that the input did not end on a
            // stray end-group tag; this stub returns the builder straight after the merge, with no
            // such check.
            return MergeFrom(input, extensionRegistry);
        }

        public TBuilder MergeFrom(ByteString data)
        {
            return MergeFrom(data.ToByteArray(), ExtensionRegistry.Empty);
        }

        public TBuilder MergeFrom(ByteString data, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(data.ToByteArray(), extensionRegistry);
        }

        public TBuilder MergeFrom(Stream input)
        {
            return MergeFrom(CodedInputStream.CreateInstance(input), ExtensionRegistry.Empty);
        }

        public TBuilder MergeFrom(Stream input, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(CodedInputStream.CreateInstance(input), extensionRegistry);
        }

        public TBuilder MergeDelimitedFrom(Stream input)
        {
            return MergeDelimitedFrom(input, ExtensionRegistry.Empty);
        }

        /// <summary>Reads a varint length, then exactly that many bytes as one message.</summary>
        public TBuilder MergeDelimitedFrom(Stream input, ExtensionRegistry extensionRegistry)
        {
            int size = (int) CodedInputStream.ReadRawVarint32(input);
            byte[] data = new byte[size];
            int read = 0;
            while (read < size)
            {
                int n = input.Read(data, read, size - read);
                if (n <= 0) throw InvalidProtocolBufferException.TruncatedMessage();
                read += n;
            }
            return MergeFrom(data, extensionRegistry);
        }

        public virtual TMessage Build()
        {
            // The library throws UninitializedMessageException for missing required fields; this
            // stub throws InvalidOperationException instead, so a catch written for the library's
            // type will not see it.
            if (!IsInitialized)
            {
                throw new InvalidOperationException("Message " + typeof(TMessage).Name + " is missing required fields.");
            }
            return BuildPartial();
        }

        /// <summary>Like Build, for parsed input: a message missing required fields is invalid data.</summary>
        public TMessage BuildParsed()
        {
            if (!IsInitialized)
            {
                throw InvalidProtocolBufferException.MissingFields(typeof(TMessage).Name);
            }
            return BuildPartial();
        }

        /// <summary>An unknown field is read past and dropped.</summary>
        protected virtual bool ParseUnknownField(ICodedInputStream input, ExtensionRegistry extensionRegistry, uint tag, string fieldName)
        {
            return input.SkipField();
        }

        IBuilderLite IBuilderLite.WeakMergeFrom(ICodedInputStream input, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(input, extensionRegistry);
        }
    }
}
