/*
 * Defines a protocol-buffer-lite message holding a required int32 status (field 1) and an optional
 * string error_reason (field 2). Messages are read-only once built and are created through the
 * nested Builder, which copies on write. Every ParseFrom overload creates a Builder, merges input
 * through MergeFrom, which decodes tags from a coded stream, then calls BuildParsed. Serialization
 * writes only the fields that are present and stores the computed size for reuse.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace com.zenradex.proto {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CCStatus : pb::GeneratedMessageLite<CCStatus, CCStatus.Builder> {
    /// <summary>
    /// A shared empty message; new and cleared builders point at it read-only, and MergeFrom treats
    /// it as a no-op source.
    /// </summary>
    private static readonly CCStatus defaultInstance = new CCStatus().MakeReadOnly();
    /// <summary>
    /// Kept in ordinal order for the binary search in MergeFrom; _cCStatusFieldTags is parallel, so
    /// "error_reason" maps to 18 and "status" to 8.
    /// </summary>
    private static readonly string[] _cCStatusFieldNames = new string[] { "error_reason", "status" };
    /// <summary>
    /// Wire tags are field number &lt;&lt; 3 | wire type: 1 &lt;&lt; 3 | 0 = 8 for the varint
    /// status, and 2 &lt;&lt; 3 | 2 = 18 for the length-delimited string.
    /// </summary>
    private static readonly uint[] _cCStatusFieldTags = new uint[] { 18, 8 };

    private CCStatus() {
    }

    public static CCStatus DefaultInstance {
      get { return defaultInstance; }
    }

    public override CCStatus DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    protected override CCStatus ThisMessage {
      get { return this; }
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class Builder : pb::GeneratedBuilderLite<CCStatus, Builder> {
      /// <summary>
      /// While true, result may be shared or already returned by a build, so every setter goes
      /// through PrepareBuilder before it writes.
      /// </summary>
      private bool resultIsReadOnly;
      private CCStatus result;

      public Builder() {
        result = CCStatus.DefaultInstance;
        resultIsReadOnly = true;
      }
      internal Builder(CCStatus cloneFrom) {
        result = cloneFrom;
        resultIsReadOnly = true;
      }

      protected override Builder ThisBuilder {
        get { return this; }
      }

      /// <summary>
      /// Copy on write: fields are copied into a fresh message, so a built or default instance is
      /// never changed by later setters.
      /// </summary>
      private CCStatus PrepareBuilder() {
        if (resultIsReadOnly) {
          CCStatus original = result;
          result = new CCStatus();
          resultIsReadOnly = false;
          MergeFrom(original);
        }
        return result;
      }

      public override bool IsInitialized {
        get { return result.IsInitialized; }
      }
      protected override CCStatus MessageBeingBuilt {
        get { return PrepareBuilder(); }
      }

      public override Builder Clear() {
        result = CCStatus.DefaultInstance;
        resultIsReadOnly = true;
        return this;
      }

      /// <summary>
      /// A read-only result can be shared by both builders; a mutable one is copied so the two
      /// builders never write into the same message.
      /// </summary>
      public override Builder Clone() {
        if (resultIsReadOnly) {
          return new Builder(result);
        } else {
          return new Builder().MergeFrom(result);
        }
      }

      public override CCStatus DefaultInstanceForType {
        get { return global::com.zenradex.proto.CCStatus.DefaultInstance; }
      }

      /// <summary>
      /// Marks the result read-only so later setters copy it instead of changing the returned
      /// message; it does not check IsInitialized.
      /// </summary>
      public override CCStatus BuildPartial() {
        if (resultIsReadOnly) {
          return result;
        }
        resultIsReadOnly = true;
        return result.MakeReadOnly();
      }

      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is CCStatus) {
          return MergeFrom((CCStatus) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      public override Builder MergeFrom(CCStatus other) {
        // Reference comparison only; after that, only fields present on other overwrite this
        // builder's values.
        if (other == global::com.zenradex.proto.CCStatus.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasStatus) {
          Status = other.Status;
        }
        if (other.HasErrorReason) {
          ErrorReason = other.ErrorReason;
        }
        return this;
      }

      public override Builder MergeFrom(pb::ICodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }

      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        uint tag;
        string field_name;
        // Text-style input can give a field name with tag 0; the name is turned into its wire tag
        // by binary search, and unknown names are skipped as unknown fields.
        while (input.ReadTag(out tag, out field_name)) {
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_cCStatusFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0)
              tag = _cCStatusFieldTags[field_ordinal];
            else {
              ParseUnknownField(input, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: {
              // A tag of 0 with no field name is not valid on the wire.
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            default: {
              // An end-group tag ends this message inside an enclosing group, so parsing returns
              // without consuming more.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag, field_name);
              break;
            }
            case 8: {
              // ReadInt32 writes the value through the ref and returns whether it read one, which
              // becomes the presence flag.
              result.hasStatus = input.ReadInt32(ref result.status_);
              break;
            }
            case 18: {
              result.hasErrorReason = input.ReadString(ref result.errorReason_);
              break;
            }
          }
        }

        return this;
      }


      public bool HasStatus {
        get { return result.hasStatus; }
      }
      public int Status {
        get { return result.Status; }
        set { SetStatus(value); }
      }
      public Builder SetStatus(int value) {
        PrepareBuilder();
        result.hasStatus = true;
        result.status_ = value;
        return this;
      }
      public Builder ClearStatus() {
        PrepareBuilder();
        result.hasStatus = false;
        result.status_ = 0;
        return this;
      }

      public bool HasErrorReason {
        get { return result.hasErrorReason; }
      }
      public string ErrorReason {
        get { return result.ErrorReason; }
        set { SetErrorReason(value); }
      }
      public Builder SetErrorReason(string value) {
        // A null value is rejected before PrepareBuilder, so the builder is left unchanged.
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasErrorReason = true;
        result.errorReason_ = value;
        return this;
      }
      public Builder ClearErrorReason() {
        PrepareBuilder();
        result.hasErrorReason = false;
        // Resets to the same empty string as the field default, so ErrorReason is never null.
        result.errorReason_ = "";
        return this;
      }
    }
    /// <summary>
    /// Reading PoolProto.Descriptor forces that class's static initialization before CCStatus is
    /// used.
    /// </summary>
    static CCStatus() {
      // Force use of static initializers.
      object.ReferenceEquals(global::com.zenradex.proto.PoolProto.Descriptor, null);
    }
    #endregion


    public const int StatusFieldNumber = 1;
    /// <summary>
    /// Presence flags are separate from values, so a status of 0 that was set still counts as
    /// present and is serialized.
    /// </summary>
    private bool hasStatus;
    private int status_;

    public const int ErrorReasonFieldNumber = 2;
    private bool hasErrorReason;
    private string errorReason_ = @"";

    public bool HasStatus {
      get { return hasStatus; }
    }
    public int Status {
      get { return status_; }
    }

    public bool HasErrorReason {
      get { return hasErrorReason; }
    }
    public string ErrorReason {
      get { return errorReason_; }
    }

    public override bool IsInitialized {
      get {
        // status is the only required field; error_reason may be absent.
        if (!hasStatus) return false;
        return true;
      }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      string[] field_names = _cCStatusFieldNames;
      if (hasStatus) {
        // field_names is sorted by name, so index 1 is "status" and index 0 is "error_reason".
        output.WriteInt32(1, field_names[1], Status);
      }
      if (hasErrorReason) {
        output.WriteString(2, field_names[0], ErrorReason);
      }
    }

    /// <summary>
    /// -1 means not yet computed; after the first computation the stored value is returned.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;

        return CalcSerializedSize();
      }
    }

    private int CalcSerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (hasStatus) {
        // One tag byte plus a varint, e.g. status 5 takes 2 bytes, while any negative int32 is
        // sign-extended to a 10-byte varint, 11 bytes in total.
        size += pb::CodedOutputStream.ComputeInt32Size(1, Status);
      }
      if (hasErrorReason) {
        size += pb::CodedOutputStream.ComputeStringSize(2, ErrorReason);
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override int GetHashCode() {
      // Starts from the type's hash and XORs in only the fields that are present, so absent fields
      // add nothing.
      int hash = GetType().GetHashCode();
      if (hasStatus) hash ^= status_.GetHashCode();
      if (hasErrorReason) hash ^= errorReason_.GetHashCode();
      return hash;
    }

    public override bool Equals(object obj) {
      CCStatus other = obj as CCStatus;
      if (other == null) return false;
      // Presence must match, and values are compared only when both have the field.
      if (hasStatus != other.hasStatus || (hasStatus && !status_.Equals(other.status_))) return false;
      if (hasErrorReason != other.hasErrorReason || (hasErrorReason && !errorReason_.Equals(other.errorReason_))) return false;
      return true;
    }

    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("status", hasStatus, status_, writer);
      PrintField("error_reason", hasErrorReason, errorReason_, writer);
    }

    public static CCStatus ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static CCStatus ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static CCStatus ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static CCStatus ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static CCStatus ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static CCStatus ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    public static CCStatus ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    public static CCStatus ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    public static CCStatus ParseFrom(pb::ICodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static CCStatus ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// There are no nested collections to freeze, so the instance itself is returned.
    /// </summary>
    private CCStatus MakeReadOnly() {
      return this;
    }

    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    /// <summary>
    /// The builder shares the prototype until its first change, when PrepareBuilder copies it.
    /// </summary>
    public static Builder CreateBuilder(CCStatus prototype) {
      return new Builder(prototype);
    }
  }
  #endregion
}

#endregion Designer generated code
