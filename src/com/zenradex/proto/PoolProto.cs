/*
 * Holds the descriptor object that CCStatus's static constructor reads; it is set to null, and
 * RegisterAllExtensions registers nothing.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace com.zenradex.proto {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class PoolProto {
    internal static readonly object Descriptor;
    static PoolProto() {
      Descriptor = null;
    }
    public static void RegisterAllExtensions(global::Google.ProtocolBuffers.ExtensionRegistry registry) {
    }
  }
  #endregion
}

#endregion Designer generated code
