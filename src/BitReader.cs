using System;

public sealed class BitReader
{
    public int PeekBits(int count) { throw new NotImplementedException(); }
    public void DropBits(int count) { throw new NotImplementedException(); }
    public int AvailableBits() { throw new NotImplementedException(); }
}

public static class BitReverser
{
    public static int Reverse(int code) { throw new NotImplementedException(); }
}
