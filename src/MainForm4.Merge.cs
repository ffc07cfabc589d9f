using System;

public sealed partial class MainForm4
{
    public static void MergeFiles(ColumnGrid list) { throw new NotImplementedException(); }
}
