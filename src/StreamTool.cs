/*
 * Extends MemoryStream with typed writes and reads for a binary protocol. Nothing in the data
 * marks a field's type, so the reads must come in the same order as the writes. BitConverter fixes
 * the byte order to the machine's own. Any read throws EndOfStreamException when fewer bytes
 * remain than the field needs.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// The protocol's stream: ushort, int, bool and UTF-8 strings (a ushort byte count, then the bytes),
/// each read back as written.
/// </summary>
public class StreamTool : MemoryStream
{
    public StreamTool()
    {
    }

    public StreamTool(byte[] buffer) : base(buffer)
    {
    }

    public void WriteUShort(ushort value)
    {
        Write(BitConverter.GetBytes(value), 0, 2);
    }

    public void WriteInt(int value)
    {
        Write(BitConverter.GetBytes(value), 0, 4);
    }

    public void WriteBool(bool value)
    {
        WriteByte((byte)(value ? 1 : 0));
    }

    public void WriteUTF8String(string value)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(value);
        // The prefix counts encoded bytes, not characters, so ReadUTF8String knows exactly how
        // many bytes to take.
        WriteUShort((ushort)bytes.Length);
        Write(bytes, 0, bytes.Length);
    }

    public ushort ReadUShort()
    {
        return BitConverter.ToUInt16(ReadBytes(2), 0);
    }

    public int ReadInt()
    {
        return BitConverter.ToInt32(ReadBytes(4), 0);
    }

    public bool ReadBool()
    {
        // Any byte other than 1 reads as false.
        return ReadBytes(1)[0] == 1;
    }

    public string ReadUTF8String()
    {
        int length = ReadUShort();
        return Encoding.UTF8.GetString(ReadBytes(length));
    }

    private byte[] ReadBytes(int count)
    {
        byte[] bytes = new byte[count];
        if (Read(bytes, 0, count) < count)
        {
            throw new EndOfStreamException();
        }
        return bytes;
    }
}
