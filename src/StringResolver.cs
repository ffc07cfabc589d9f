/*
 * Returns program strings by numeric id from a binary resource embedded in the assembly, reading
 * each entry once and caching the result. The first uncached call opens the resource and reads a
 * header that holds either one key for all entries or a per-entry key length. Each id is turned
 * into a stream offset, the entry's key and length are read there, and StringCipher.Decrypt
 * restores the bytes before they become text. Resolve is synchronized, so the reader, key fields
 * and cache are used by one thread at a time.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Reads the program's strings from the embedded string table.
/// </summary>
internal static class StringResolver
{
    /// <summary>
    /// When the cache reaches this count the reader and key fields are dropped; an uncached id
    /// after that opens the resource again.
    /// </summary>
    private const int CacheSize = 1396;

    private static BinaryReader reader;
    private static byte[] sharedKey;
    private static short fixedKeyLength;
    private static bool hashOnly;
    private static byte[] publicKeyToken;
    private static readonly Dictionary<int, string> cache = new Dictionary<int, string>(CacheSize);

    [MethodImpl(MethodImplOptions.Synchronized)]
    public static string Resolve(int id)
    {
        string result;
        // Cached ids return the interned string without touching the stream.
        if (cache.TryGetValue(id, out result))
        {
            return result;
        }

        if (reader == null)
        {
            Assembly executing = Assembly.GetExecutingAssembly();
            Assembly calling = Assembly.GetCallingAssembly();
            hashOnly = false;
            reader = new BinaryReader(executing.GetManifestResourceStream("\u2000\u2000\u2000\u2001\u200A\u2000\u200B\u2000\u2008\u2005"));
            // A zero header length means no shared key; the next value is then a fixed per-entry
            // key length, where -1 means every entry stores its own.
            short headerLength = (short)(reader.ReadInt16() ^ -11941);
            if (headerLength == 0)
            {
                fixedKeyLength = (short)(reader.ReadInt16() ^ -21116);
            }
            else
            {
                sharedKey = reader.ReadBytes(headerLength);
            }
            publicKeyToken = calling.GetName().GetPublicKeyToken();
            // An empty token is treated like no token, so the byte mixing below is skipped.
            if (publicKeyToken != null && publicKeyToken.Length == 0)
            {
                publicKeyToken = null;
            }
        }

        // The id XORed with a constant is the absolute stream position of the entry, so ids are
        // not sequential indices.
        int offset = id ^ 963747117;
        reader.BaseStream.Position = offset;

        byte[] key;
        if (sharedKey != null)
        {
            key = sharedKey;
        }
        else
        {
            short keyLength;
            if (fixedKeyLength == -1)
            {
                keyLength = (short)(reader.ReadInt16() ^ -11274 ^ offset);
            }
            else
            {
                keyLength = fixedKeyLength;
            }
            key = keyLength == 0 ? null : reader.ReadBytes(keyLength);
        }

        int length = reader.ReadInt32() ^ offset ^ -378017848;
        // The top bit of the stored length marks a one-byte-per-character entry; clearing it
        // leaves the byte count.
        bool singleByte = (length & int.MinValue) != 0;
        if (singleByte)
        {
            length &= int.MaxValue;
        }

        byte[] data = StringCipher.Decrypt(key, reader.ReadBytes(length));

        // With hashOnly false this runs whenever a token is present: byte i is XORed with token
        // byte i modulo 8, rotated left by three bits.
        if ((publicKeyToken != null) != hashOnly)
        {
            for (int i = 0; i < length; i++)
            {
                byte tokenByte = publicKeyToken[i & 7];
                tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
                data[i] = (byte)(data[i] ^ tokenByte);
            }
        }

        // One-byte entries widen each byte to a char; other entries are read as UTF-16
        // little-endian.
        if (singleByte && !hashOnly)
        {
            char[] chars = new char[length];
            for (int i = 0; i < length; i++)
            {
                chars[i] = (char)data[i];
            }
            result = new string(chars);
        }
        else
        {
            result = Encoding.Unicode.GetString(data, 0, data.Length);
        }

        if (hashOnly)
        {
            result = (id + length ^ 936568).ToString("X");
        }

        // Interning lets the same text reached through different ids share one instance.
        result = string.Intern(result);
        cache.Add(id, result);

        if (cache.Count == CacheSize)
        {
            reader.Close();
            reader = null;
            publicKeyToken = null;
            sharedKey = null;
        }
        return result;
    }
}

/// <summary>
/// Decodes one entry of the embedded string table.
/// </summary>
internal static class StringCipher
{
    /// <summary>
    /// Uses key bytes 0, 1 and 2, so the key must hold at least three. Each output byte is the
    /// input XORed with the seed, the previous encrypted byte plus 3 and a mask byte; previous
    /// starts from (length + 11) XOR (seed + 7).
    /// </summary>
    public static byte[] Decrypt(byte[] key, byte[] data)
    {
        byte seed = key[1];
        int length = data.Length;
        byte previous = (byte)(length + 11 ^ seed + 7);
        uint state = (key[0] | (uint)key[2] << 8) + ((uint)previous << 3);
        ushort bits = 0;

        for (int i = 0; i < length; i++)
        {
            if ((i & 1) == 0)
            {
                // One linear congruential step yields 16 bits that serve as mask bytes for two
                // positions, low byte first, so the state advances only on even indices.
                state = state * 214013u + 2531011u;
                bits = (ushort)(state >> 16);
            }
            byte mask = (byte)bits;
            bits >>= 8;
            byte encrypted = data[i];
            data[i] = (byte)(encrypted ^ seed ^ previous + 3 ^ mask);
            // The chain uses the encrypted byte, so decoding in place works; the input array is
            // overwritten and returned.
            previous = encrypted;
        }
        return data;
    }
}
