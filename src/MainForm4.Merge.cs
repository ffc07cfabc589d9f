using System;
using System.IO;

public sealed partial class MainForm4
{
    /// <summary>
    /// Writes the inputs of the list, one after the other, into its last entry, the output. A
    /// cancelled merge (empty list) or one with nothing ticked (the output alone) writes nothing.
    /// </summary>
    public static void MergeFiles(ColumnGrid list)
    {
        int last = list.GetRowCount() - 1;
        if (last < 1)
        {
            return;
        }
        using (FileStream output = File.Create(list.GetValue(last)))
        {
            for (int i = 0; i < last; i++)
            {
                using (FileStream input = File.OpenRead(list.GetValue(i)))
                {
                    input.CopyTo(output);
                }
            }
        }
    }
}
