using System;
using System.Windows.Forms;

public sealed class SourceOptions
{
    public bool IsPreviewOpen;
    public CellList SourceFiles = new CellList();

    public void Reset() { throw new NotImplementedException(); }
    public void LoadFile(string path) { throw new NotImplementedException(); }
    public void Apply() { throw new NotImplementedException(); }
    public void SetSource(string source) { throw new NotImplementedException(); }
    public string GetSource() { throw new NotImplementedException(); }
    public void FillTitleList(ListView list, bool all) { throw new NotImplementedException(); }
    public void FillAuxList(ListView list) { throw new NotImplementedException(); }
    public void OpenPreview(IntPtr handle, int title, string source, int width, int height) { throw new NotImplementedException(); }
    public void SeekFrame(int frame) { throw new NotImplementedException(); }
    public bool IsConfigured() { throw new NotImplementedException(); }
    public void SetWorkFolder(string folder) { throw new NotImplementedException(); }
    public string GetFile() { throw new NotImplementedException(); }
    public void SetSourceFile(string file) { throw new NotImplementedException(); }
    public void Prepare() { throw new NotImplementedException(); }
    public void ScanFiles() { throw new NotImplementedException(); }
    public void kk() { throw new NotImplementedException(); }
    public void bxv() { throw new NotImplementedException(); }
    public string byf() { throw new NotImplementedException(); }
}
