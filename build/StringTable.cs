// Build task: writes the embedded string table that StringResolver reads. Every id that a
// StringResolver.Resolve(N) call in the sources names gets a token of lowercase letters from
// U+00E0 to U+00FF (never text), plus {0}..{k-1} where the id is the format of a string.Format
// with k arguments, plus one 0 where it is the format of a number's ToString.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Build.Framework;

public class BuildStringTable : Microsoft.Build.Utilities.Task
{
    const int OffsetMask = 963747117;
    const int LengthMask = -378017848;
    const int KeyLength = 3;

    [Required] public ITaskItem[] Sources { get; set; }
    [Required] public string Output { get; set; }

    public override bool Execute()
    {
        var text = new StringBuilder();
        foreach (var item in Sources)
            text.Append(File.ReadAllText(item.GetMetadata("FullPath"))).Append('\n');
        string src = text.ToString();

        var ids = new SortedSet<int>();
        foreach (Match m in Regex.Matches(src, @"StringResolver\.Resolve\(\s*(\d+)\s*\)"))
            ids.Add(int.Parse(m.Groups[1].Value));
        var formats = new Dictionary<int, int>();
        foreach (Match m in Regex.Matches(src, @"string\.Format\(\s*\(*\s*StringResolver\.Resolve\(\s*(\d+)\s*\)\s*\)*"))
        {
            int id = int.Parse(m.Groups[1].Value), count = CountArguments(src, m.Index + m.Length);
            int known;
            formats[id] = formats.TryGetValue(id, out known) ? Math.Max(known, count) : count;
        }
        var numbers = new HashSet<int>();
        foreach (Match m in Regex.Matches(src, @"\.ToString\(\s*\(*\s*StringResolver\.Resolve\(\s*(\d+)\s*\)"))
            numbers.Add(int.Parse(m.Groups[1].Value));

        var entries = ids.Select(id => new { Id = id, Offset = id ^ OffsetMask }).OrderBy(e => e.Offset).ToList();
        var suffix = new Dictionary<int, string>();
        var room = new Dictionary<int, int>();
        for (int i = 0; i < entries.Count; i++)
        {
            int id = entries[i].Id, k;
            var extra = new StringBuilder();
            if (formats.TryGetValue(id, out k))
                for (int j = 0; j < k; j++) extra.Append('{').Append(j).Append('}');
            if (numbers.Contains(id)) extra.Append('0');
            suffix[id] = extra.ToString();
            int end = i + 1 < entries.Count ? entries[i + 1].Offset : int.MaxValue / 2;
            room[id] = end - entries[i].Offset - KeyLength - 4 - extra.Length;
            if (room[id] < 0) { Log.LogError("No room for the string table entry of id {0}", id); return false; }
        }

        // Single letters go first to the ids with room for one letter only, then in offset order
        // while the letters left still give every other id a distinct pair. No single letter
        // occurs in another token, and pairs are all of one length, so no token is inside another.
        var letters = Enumerable.Range(0xE0, 32).Where(c => c != 0xF7).Select(c => (char)c).ToList();
        var tokens = new Dictionary<int, string>();
        var order = entries.Select(e => e.Id).Where(id => room[id] <= 1)
            .Concat(entries.Select(e => e.Id).Where(id => room[id] > 1)).ToList();
        int singles = 0;
        foreach (int id in order)
        {
            int left = letters.Count - singles - 1, others = order.Count - tokens.Count - 1;
            if (room[id] == 0) tokens[id] = string.Empty;
            else if (room[id] == 1 || left * left >= others) tokens[id] = letters[singles++].ToString();
            else break;
        }
        var pairLetters = letters.Skip(singles).ToList();
        int next = 0;
        foreach (int id in order.Where(id => !tokens.ContainsKey(id)))
        {
            tokens[id] = new string(new[] { pairLetters[next / pairLetters.Count], pairLetters[next % pairLetters.Count] });
            next++;
        }

        int size = entries.Max(e => e.Offset + KeyLength + 4 + tokens[e.Id].Length + suffix[e.Id].Length);
        byte[] table = new byte[size];
        using (var writer = new BinaryWriter(new MemoryStream(table)))
        {
            writer.Write((short)(0 ^ -11941));
            writer.Write((short)(KeyLength ^ -21116));
            foreach (var e in entries)
            {
                string value = tokens[e.Id] + suffix[e.Id];
                byte[] key = { (byte)e.Offset, (byte)(e.Offset >> 8), (byte)(e.Id >> 3) };
                writer.Seek(e.Offset, SeekOrigin.Begin);
                writer.Write(key);
                writer.Write((value.Length | int.MinValue) ^ e.Offset ^ LengthMask);
                writer.Write(Encipher(key, value.Select(c => (byte)c).ToArray()));
            }
        }
        File.WriteAllBytes(Output, table);
        return true;
    }

    // Counts the arguments that follow the format, up to the parenthesis closing string.Format.
    static int CountArguments(string src, int position)
    {
        int depth = 0, count = 0;
        for (int p = position; p < src.Length; p++)
        {
            char c = src[p];
            if (c == '"') { while (src[++p] != '"') if (src[p] == '\\') p++; }
            else if (c == '(' || c == '[' || c == '{') depth++;
            else if (c == ')' || c == ']' || c == '}') { if (depth-- == 0) break; }
            else if (c == ',' && depth == 0) count++;
        }
        return count;
    }

    // The inverse of StringCipher.Decrypt for this table's own entries.
    static byte[] Encipher(byte[] key, byte[] data)
    {
        byte seed = key[1];
        byte previous = (byte)(data.Length + 11 ^ seed + 7);
        uint state = (key[0] | (uint)key[2] << 8) + ((uint)previous << 3);
        ushort bits = 0;
        for (int i = 0; i < data.Length; i++)
        {
            if ((i & 1) == 0)
            {
                state = state * 214013u + 2531011u;
                bits = (ushort)(state >> 16);
            }
            byte mask = (byte)bits;
            bits >>= 8;
            data[i] = (byte)(data[i] ^ seed ^ previous + 3 ^ mask);
            previous = data[i];
        }
        return data;
    }
}
