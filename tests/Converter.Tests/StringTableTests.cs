/*
 * Checks the string table behind StringResolver against each literal id that the program's sources
 * pass to it. The ids are gathered by scanning the text of the src .cs files with a regex. Each
 * resolved value must fit a fixed shape, be unique, and not contain another value's letters. A
 * second test checks that a few resolved values work as a format string, a number format and a
 * one-character separator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class StringTableTests
{
    private static IEnumerable<int> IdsInSources()
    {
        string folder = AppDomain.CurrentDomain.BaseDirectory;
        // Climbs parent folders from the test binaries until one holds src/StringResolver.cs. If
        // none does, the climb passes the root and Path.Combine throws on null.
        while (!File.Exists(Path.Combine(folder, "src", "StringResolver.cs")))
        {
            folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
        }
        string text = string.Concat(Directory.GetFiles(Path.Combine(folder, "src"), "*.cs").Select(File.ReadAllText));
        // Only integer literals inside the call match; Distinct drops ids that are used more than
        // once.
        return Regex.Matches(text, @"StringResolver\.Resolve\(\s*(\d+)\s*\)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).Distinct();
    }

    // Values are never printed: a failure names the id only.
    [Fact]
    public void EveryIdResolvesToADistinctTokenOfAccentedLetters()
    {
        Dictionary<int, string> values = IdsInSources().ToDictionary(id => id, id => StringResolver.Resolve(id));
        Assert.True(values.Count > 300);
        // The shape is a run of accented lowercase letters from U+00E0 to U+00FF without U+00F7,
        // then any {n} placeholders, then an optional trailing 0.
        Regex shape = new Regex(@"^([\u00E0-\u00F6\u00F8-\u00FF]*)((\{\d+\})*)0?$");
        HashSet<string> seen = new HashSet<string>();
        foreach (KeyValuePair<int, string> pair in values)
        {
            Match match = shape.Match(pair.Value);
            Assert.True(match.Success, "shape of id " + pair.Key);
            Assert.True(seen.Add(pair.Value), "duplicate at id " + pair.Key);
            string letters = match.Groups[1].Value;
            // Only the bare "{0}" may carry no letters.
            Assert.True(letters.Length > 0 || pair.Value == "{0}", "no letters at id " + pair.Key);
            foreach (KeyValuePair<int, string> other in values)
            {
                string otherLetters = shape.Match(other.Value).Groups[1].Value;
                // No value's letter run may appear inside another value's letter run, so no value
                // can be found as part of a longer one. The check compares every pair of ids, of
                // which there are more than 300.
                Assert.True(other.Key == pair.Key || letters.Length == 0 || !otherLetters.Contains(letters), "id " + pair.Key + " inside id " + other.Key);
            }
        }
    }

    [Fact]
    public void FormatsCarryTheirPlaceholdersAndNumberFormatsTheirDigit()
    {
        // 963745255 is the format of two values in SessionController, 963745426 a number format.
        string formatted = string.Format(StringResolver.Resolve(963745255), "first", 42);
        // The placeholders must keep the first value ahead of the second.
        Assert.True(formatted.IndexOf("first", StringComparison.Ordinal) < formatted.IndexOf("42", StringComparison.Ordinal));
        Assert.EndsWith("7", 7.ToString(StringResolver.Resolve(963745426)));
        Assert.Equal(1, StringResolver.Resolve(963747113).Length);
    }
}
