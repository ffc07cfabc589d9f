/*
 * Installs the log under the product name, then runs MainForm4 until it closes.
 */
using System;
using System.Windows.Forms;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        MainForm4.Log.Install(Application.ProductName);
        Application.Run(new MainForm4());
    }
}
