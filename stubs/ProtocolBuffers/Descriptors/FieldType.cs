// Stands in for the protobuf-csharp-port lite runtime (Google.ProtocolBuffers.Descriptors): the
// scalar field types a repeated field is read as.
namespace Google.ProtocolBuffers.Descriptors
{
    public enum FieldType
    {
        Int32,
        Int64,
        Float,
        Bool,
        String,
    }
}
