/// <summary>
/// Reads DEFLATE input bit by bit, least significant bit of each byte first.
/// </summary>
public sealed class BitReader
{
    private byte[] buffer;
    private int position;
    private int end;
    private uint bitBuffer;
    private int bitsInBuffer;

    public BitReader(byte[] buffer, int offset, int length)
    {
        this.buffer = buffer;
        position = offset;
        end = offset + length;
    }

    /// <summary>
    /// Returns the next count bits (at most 24), the first one read in the lowest bit, without
    /// using them up; -1 when fewer than count bits are left.
    /// </summary>
    public int PeekBits(int count)
    {
        while (bitsInBuffer < count)
        {
            if (position == end)
            {
                return -1;
            }
            bitBuffer |= (uint)buffer[position++] << bitsInBuffer;
            bitsInBuffer += 8;
        }
        return (int)(bitBuffer & ((1u << count) - 1));
    }

    /// <summary>
    /// Uses up count bits that an earlier PeekBits returned.
    /// </summary>
    public void DropBits(int count)
    {
        bitBuffer >>= count;
        bitsInBuffer -= count;
    }

    public int AvailableBits()
    {
        return bitsInBuffer + (end - position) * 8;
    }
}

public static class BitReverser
{
    /// <summary>
    /// Reverses the low 16 bits of code, so a code kept left-aligned in 16 bits comes back with
    /// its first bit lowest, the order PeekBits gives.
    /// </summary>
    public static int Reverse(int code)
    {
        int reversed = 0;
        for (int i = 0; i < 16; i++)
        {
            reversed = reversed << 1 | code >> i & 1;
        }
        return reversed;
    }
}
