/*
 * Defines a protocol-buffer message holding one weekly score entry: a required user id plus an
 * optional name, level, region, 64-bit weekly winnings and icon id, each paired with a flag that
 * records whether it was set. Instances are read-only from outside, and all changes go through the
 * nested Builder. The Builder shares an existing message until the first change, then copies it
 * into a private instance and edits that. Parsing runs through the Builder's stream merge and then
 * BuildParsed, while writing emits only flagged fields in field-number order and memoizes the
 * encoded size.
 */
#pragma warning disable 1591, 0612, 0649
#region Designer generated code
using pb = global::Google.ProtocolBuffers;
#region CSWeekScoreItem
namespace com.zenradex.proto {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CCWeekScoreItem : pb::GeneratedMessageLite<CCWeekScoreItem, CCWeekScoreItem.Builder> {
    /// <summary>
    /// Shared empty message, used as the starting point for every new Builder and as the reset
    /// target of Clear; MakeReadOnly returns the same instance.
    /// </summary>
    private static readonly CCWeekScoreItem defaultInstance = new CCWeekScoreItem().MakeReadOnly();
    /// <summary>
    /// Field names sorted in ordinal order so the parser's binary search can look them up; this
    /// array and the tag array below are parallel, so a new field must keep both aligned and the
    /// names sorted.
    /// </summary>
    private static readonly string[] _cCWeekScoreItemFieldNames = new string[] { "icon_id", "lv", "name", "region", "user_id", "weekly_winnings" };
    /// <summary>
    /// Wire tags are the field number shifted left three bits plus the wire type, e.g. user_id is
    /// 1&lt;&lt;3|2 = 10 (length-delimited) and lv is 3&lt;&lt;3|0 = 24 (varint), listed in the
    /// same order as the names above.
    /// </summary>
    private static readonly uint[] _cCWeekScoreItemFieldTags = new uint[] { 48, 24, 18, 32, 10, 40 };
    
    /// <summary>
    /// Private so outside code gets instances only from DefaultInstance, the parse methods or a
    /// Builder.
    /// </summary>
    private CCWeekScoreItem() { }
    public static CCWeekScoreItem DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override CCWeekScoreItem DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    protected override CCWeekScoreItem ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// Each field below keeps a presence flag next to its value; the value getter returns the
    /// default ("" or 0) when the flag is false, so callers check the Has property to tell "unset"
    /// from "set to default".
    /// </summary>
    public const int UserIdFieldNumber = 1;
    private bool hasUserId;
    private string userId_ = "";
    public bool HasUserId {
      get { return hasUserId; }
    }
    public string UserId {
      get { return userId_; }
    }
    
    public const int NameFieldNumber = 2;
    private bool hasName;
    private string name_ = "";
    public bool HasName {
      get { return hasName; }
    }
    public string Name {
      get { return name_; }
    }
    
    public const int LvFieldNumber = 3;
    private bool hasLv;
    private int lv_;
    public bool HasLv {
      get { return hasLv; }
    }
    public int Lv {
      get { return lv_; }
    }
    
    public const int RegionFieldNumber = 4;
    private bool hasRegion;
    private int region_;
    public bool HasRegion {
      get { return hasRegion; }
    }
    public int Region {
      get { return region_; }
    }
    
    public const int WeeklyWinningsFieldNumber = 5;
    private bool hasWeeklyWinnings;
    private long weeklyWinnings_;
    public bool HasWeeklyWinnings {
      get { return hasWeeklyWinnings; }
    }
    public long WeeklyWinnings {
      get { return weeklyWinnings_; }
    }
    
    public const int IconIdFieldNumber = 6;
    private bool hasIconId;
    private int iconId_;
    public bool HasIconId {
      get { return hasIconId; }
    }
    public int IconId {
      get { return iconId_; }
    }
    
    /// <summary>
    /// Only user_id is required, so a message with just a user id counts as initialized, while one
    /// with every other field but no user id does not.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasUserId) return false;
        return true;
      }
    }
    
    /// <summary>
    /// Fields are written in ascending field-number order, and unset fields are skipped entirely.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      // Running the size calculation first fills memoizedSerializedSize, so a later SerializedSize
      // read is served from the cache.
      CalcSerializedSize();
      string[] field_names = _cCWeekScoreItemFieldNames;
      if (hasUserId) {
        // Names are indexed by the alphabetical array, so user_id is index 4, not 0; the name goes
        // to streams that use it, and binary writers rely on the number.
        output.WriteString(1, field_names[4], UserId);
      }
      if (hasName) {
        output.WriteString(2, field_names[2], Name);
      }
      if (hasLv) {
        output.WriteInt32(3, field_names[1], Lv);
      }
      if (hasRegion) {
        output.WriteInt32(4, field_names[3], Region);
      }
      if (hasWeeklyWinnings) {
        output.WriteInt64(5, field_names[5], WeeklyWinnings);
      }
      if (hasIconId) {
        output.WriteInt32(6, field_names[0], IconId);
      }
    }
    
    /// <summary>
    /// -1 marks the size as not yet computed, since a real encoded size is never negative.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Sums the tag-plus-payload length of each present field; for example lv = 7 alone gives 1 tag
    /// byte + 1 varint byte = 2, and a negative Int32 is encoded as a 10-byte varint, so it costs
    /// 11.
    /// </summary>
    private int CalcSerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (hasUserId) {
        size += pb::CodedOutputStream.ComputeStringSize(1, UserId);
      }
      if (hasName) {
        size += pb::CodedOutputStream.ComputeStringSize(2, Name);
      }
      if (hasLv) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Lv);
      }
      if (hasRegion) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, Region);
      }
      if (hasWeeklyWinnings) {
        size += pb::CodedOutputStream.ComputeInt64Size(5, WeeklyWinnings);
      }
      if (hasIconId) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, IconId);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// Starts from the type's hash and XORs in only present fields, so a message with a field set
    /// to its default hashes differently from one with that field unset, matching Equals.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasUserId) hash ^= userId_.GetHashCode();
      if (hasName) hash ^= name_.GetHashCode();
      if (hasLv) hash ^= lv_.GetHashCode();
      if (hasRegion) hash ^= region_.GetHashCode();
      if (hasWeeklyWinnings) hash ^= weeklyWinnings_.GetHashCode();
      if (hasIconId) hash ^= iconId_.GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// Two messages are equal only if each field has the same presence flag and, when present, the
    /// same value; a non-CCWeekScoreItem or null argument returns false.
    /// </summary>
    public override bool Equals(object obj) {
      CCWeekScoreItem other = obj as CCWeekScoreItem;
      if (other == null) return false;
      if (hasUserId != other.hasUserId || (hasUserId && !userId_.Equals(other.userId_))) return false;
      if (hasName != other.hasName || (hasName && !name_.Equals(other.name_))) return false;
      if (hasLv != other.hasLv || (hasLv && !lv_.Equals(other.lv_))) return false;
      if (hasRegion != other.hasRegion || (hasRegion && !region_.Equals(other.region_))) return false;
      if (hasWeeklyWinnings != other.hasWeeklyWinnings || (hasWeeklyWinnings && !weeklyWinnings_.Equals(other.weeklyWinnings_))) return false;
      if (hasIconId != other.hasIconId || (hasIconId && !iconId_.Equals(other.iconId_))) return false;
      return true;
    }
    
    /// <summary>
    /// Passes every field with its flag, so PrintField receives the presence information and
    /// decides what to print for unset fields.
    /// </summary>
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("user_id", hasUserId, userId_, writer);
      PrintField("name", hasName, name_, writer);
      PrintField("lv", hasLv, lv_, writer);
      PrintField("region", hasRegion, region_, writer);
      PrintField("weekly_winnings", hasWeeklyWinnings, weeklyWinnings_, writer);
      PrintField("icon_id", hasIconId, iconId_, writer);
    }
    #region MessageLite methods
    /// <summary>
    /// Every ParseFrom overload builds through a fresh Builder, merges the input, then calls
    /// BuildParsed, so the result never shares state with a caller's builder.
    /// </summary>
    public static CCWeekScoreItem ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static CCWeekScoreItem ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static CCWeekScoreItem ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static CCWeekScoreItem ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static CCWeekScoreItem ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static CCWeekScoreItem ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// Expects a length prefix before the message bytes, which lets several messages follow one
    /// another in a single stream.
    /// </summary>
    public static CCWeekScoreItem ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    public static CCWeekScoreItem ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    public static CCWeekScoreItem ParseFrom(pb::ICodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static CCWeekScoreItem ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// Returns the same instance without copying; the Builder's resultIsReadOnly flag is what stops
    /// further edits through that builder.
    /// </summary>
    private CCWeekScoreItem MakeReadOnly() {
      return this;
    }
    
    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// The new builder starts by sharing this message and copies it only when first modified, so
    /// ToBuilder alone allocates no copy.
    /// </summary>
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(CCWeekScoreItem prototype) {
      return new Builder(prototype);
    }
    #endregion
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class Builder : pb::GeneratedBuilderLite<CCWeekScoreItem, Builder> {
      /// <summary>
      /// True while result may be shared with another holder (the default instance, a prototype or
      /// an already-built message) and must be copied before any write.
      /// </summary>
      private bool resultIsReadOnly;
      private CCWeekScoreItem result;
      public Builder() {
        result = CCWeekScoreItem.DefaultInstance;
        resultIsReadOnly = true;
      }
      internal Builder(CCWeekScoreItem cloneFrom) {
        result = cloneFrom;
        resultIsReadOnly = true;
      }
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      /// <summary>
      /// Copy-on-write step: if result is shared, a fresh message is created and the old values are
      /// merged into it, so edits never reach a message someone else holds; every setter, clearer
      /// and merge calls this first.
      /// </summary>
      private CCWeekScoreItem PrepareBuilder() {
        if (resultIsReadOnly) {
          CCWeekScoreItem original = result;
          result = new CCWeekScoreItem();
          resultIsReadOnly = false;
          // Runs after resultIsReadOnly is set to false; otherwise MergeFrom's own PrepareBuilder
          // call would copy again.
          MergeFrom(original);
        }
        return result;
      }
      
      /// <summary>
      /// Checks the current result without copying it, since reading needs no private instance.
      /// </summary>
      public override bool IsInitialized {
        get { return result.IsInitialized; }
      }
      
      protected override CCWeekScoreItem MessageBeingBuilt {
        get { return PrepareBuilder(); }
      }
      
      /// <summary>
      /// Goes back to sharing the default instance instead of clearing fields in place, so a
      /// message returned by an earlier build is left untouched.
      /// </summary>
      public override Builder Clear() {
        result = CCWeekScoreItem.DefaultInstance;
        resultIsReadOnly = true;
        return this;
      }
      
      /// <summary>
      /// A shared result can be shared again by the clone; a private one is copied through
      /// MergeFrom so the two builders never edit the same object.
      /// </summary>
      public override Builder Clone() {
        if (resultIsReadOnly) {
          return new Builder(result);
        } else {
          return new Builder().MergeFrom(result);
        }
      }
      
      public override CCWeekScoreItem DefaultInstanceForType {
        get { return global::com.zenradex.proto.CCWeekScoreItem.DefaultInstance; }
      }
      
      /// <summary>
      /// Hands out result and marks it shared, so the next edit through this builder copies it
      /// first and the returned message keeps its values.
      /// </summary>
      public override CCWeekScoreItem BuildPartial() {
        if (resultIsReadOnly) {
          return result;
        }
        resultIsReadOnly = true;
        return result.MakeReadOnly();
      }
      
      /// <summary>
      /// Messages of this type take the field-by-field path; other message types go to the base
      /// class merge.
      /// </summary>
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is CCWeekScoreItem) {
          return MergeFrom((CCWeekScoreItem) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      /// <summary>
      /// Copies only fields that are present in other, so absent fields keep this builder's values;
      /// merging the default instance is skipped by a reference check without copying.
      /// </summary>
      public override Builder MergeFrom(CCWeekScoreItem other) {
        if (other == global::com.zenradex.proto.CCWeekScoreItem.DefaultInstance) return this;
        PrepareBuilder();
        if (other.HasUserId) {
          UserId = other.UserId;
        }
        if (other.HasName) {
          Name = other.Name;
        }
        if (other.HasLv) {
          Lv = other.Lv;
        }
        if (other.HasRegion) {
          Region = other.Region;
        }
        if (other.HasWeeklyWinnings) {
          WeeklyWinnings = other.WeeklyWinnings;
        }
        if (other.HasIconId) {
          IconId = other.IconId;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::ICodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Reads tags until the stream ends or an end-group tag appears, storing each known field's
      /// value and presence flag directly in the private result.
      /// </summary>
      public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        PrepareBuilder();
        uint tag;
        string field_name;
        while (input.ReadTag(out tag, out field_name)) {
          // A zero tag with a name comes from input that identifies fields by name; the name is
          // mapped to its wire tag through the sorted name array, and unknown names are handed to
          // ParseUnknownField.
          if(tag == 0 && field_name != null) {
            int field_ordinal = global::System.Array.BinarySearch(_cCWeekScoreItemFieldNames, field_name, global::System.StringComparer.Ordinal);
            if(field_ordinal >= 0)
              tag = _cCWeekScoreItemFieldTags[field_ordinal];
            else {
              ParseUnknownField(input, extensionRegistry, tag, field_name);
              continue;
            }
          }
          switch (tag) {
            case 0: {
              // A zero tag without a name is not a valid field key, so parsing stops with an
              // exception.
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            default: {
              // An end-group tag means this message was nested as a group and its content ends
              // here, so control returns to the enclosing parser.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag, field_name);
              break;
            }
            case 10: {
              // The read call fills the field through the ref argument and its return value
              // becomes the presence flag, so a repeated field in the input overwrites the earlier
              // value.
              result.hasUserId = input.ReadString(ref result.userId_);
              break;
            }
            case 18: {
              result.hasName = input.ReadString(ref result.name_);
              break;
            }
            case 24: {
              result.hasLv = input.ReadInt32(ref result.lv_);
              break;
            }
            case 32: {
              result.hasRegion = input.ReadInt32(ref result.region_);
              break;
            }
            case 40: {
              result.hasWeeklyWinnings = input.ReadInt64(ref result.weeklyWinnings_);
              break;
            }
            case 48: {
              result.hasIconId = input.ReadInt32(ref result.iconId_);
              break;
            }
          }
        }
        
        return this;
      }
      
      
      public bool HasUserId {
        get { return result.hasUserId; }
      }
      public string UserId {
        get { return result.UserId; }
        set { SetUserId(value); }
      }
      public Builder SetUserId(string value) {
        // Null strings are rejected before PrepareBuilder, so a failed call leaves the builder
        // unchanged; use ClearUserId to unset the field.
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasUserId = true;
        result.userId_ = value;
        return this;
      }
      /// <summary>
      /// Clearing resets both the flag and the value, so the field drops out of serialization,
      /// equality and hashing.
      /// </summary>
      public Builder ClearUserId() {
        PrepareBuilder();
        result.hasUserId = false;
        result.userId_ = "";
        return this;
      }
      
      public bool HasName {
        get { return result.hasName; }
      }
      public string Name {
        get { return result.Name; }
        set { SetName(value); }
      }
      public Builder SetName(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        PrepareBuilder();
        result.hasName = true;
        result.name_ = value;
        return this;
      }
      public Builder ClearName() {
        PrepareBuilder();
        result.hasName = false;
        result.name_ = "";
        return this;
      }
      
      public bool HasLv {
        get { return result.hasLv; }
      }
      public int Lv {
        get { return result.Lv; }
        set { SetLv(value); }
      }
      /// <summary>
      /// Numeric setters accept any value, including zero; zero with the flag set is still written
      /// and compared as present.
      /// </summary>
      public Builder SetLv(int value) {
        PrepareBuilder();
        result.hasLv = true;
        result.lv_ = value;
        return this;
      }
      public Builder ClearLv() {
        PrepareBuilder();
        result.hasLv = false;
        result.lv_ = 0;
        return this;
      }
      
      public bool HasRegion {
        get { return result.hasRegion; }
      }
      public int Region {
        get { return result.Region; }
        set { SetRegion(value); }
      }
      public Builder SetRegion(int value) {
        PrepareBuilder();
        result.hasRegion = true;
        result.region_ = value;
        return this;
      }
      public Builder ClearRegion() {
        PrepareBuilder();
        result.hasRegion = false;
        result.region_ = 0;
        return this;
      }
      
      public bool HasWeeklyWinnings {
        get { return result.hasWeeklyWinnings; }
      }
      public long WeeklyWinnings {
        get { return result.WeeklyWinnings; }
        set { SetWeeklyWinnings(value); }
      }
      /// <summary>
      /// Stored as a 64-bit value and written as an Int64 varint with tag 40, so it holds totals
      /// that exceed the Int32 range of the other numeric fields.
      /// </summary>
      public Builder SetWeeklyWinnings(long value) {
        PrepareBuilder();
        result.hasWeeklyWinnings = true;
        result.weeklyWinnings_ = value;
        return this;
      }
      public Builder ClearWeeklyWinnings() {
        PrepareBuilder();
        result.hasWeeklyWinnings = false;
        result.weeklyWinnings_ = 0L;
        return this;
      }
      
      public bool HasIconId {
        get { return result.hasIconId; }
      }
      public int IconId {
        get { return result.IconId; }
        set { SetIconId(value); }
      }
      public Builder SetIconId(int value) {
        PrepareBuilder();
        result.hasIconId = true;
        result.iconId_ = value;
        return this;
      }
      public Builder ClearIconId() {
        PrepareBuilder();
        result.hasIconId = false;
        result.iconId_ = 0;
        return this;
      }
    }
    /// <summary>
    /// Reading PoolProto.Descriptor forces that class's static initialization to run before this
    /// type is first used; the comparison result itself is discarded.
    /// </summary>
    static CCWeekScoreItem() {
      object.ReferenceEquals(com.zenradex.proto.PoolProto.Descriptor, null);
    }
  }
  
  #endregion
  
}

#endregion Designer generated code
