using System;

internal sealed partial class FilterForm
{
    private void InitializeComponent() { throw new NotImplementedException(); }
}
