/// <summary>
/// Implementers expose a read-only 16-bit unsigned code, from 0 to 65535.
/// </summary>
public interface IProto
{
  ushort ProtoCode { get; }
}
