using UnityEngine;

public partial class Util
{
    // Bit positions count from 1: position 1 is the lowest bit.
    public static byte setBit(byte bits, int pos)
    {
        return (byte)(bits | (1 << (pos - 1)));
    }

    public static byte resetBit(byte bits, int pos)
    {
        return (byte)(bits & ~(1 << (pos - 1)));
    }

    public static bool isBit(byte bits, int pos)
    {
        return 0 != (bits & (1 << (pos - 1)));
    }
}
