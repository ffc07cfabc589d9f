using System;

public sealed partial class SessionController
{
    public bool akj;
    public int ajy;
    public int aix;
    public int aiy;
    public EncoderSession Encoder = new EncoderSession();
    public PreviewPlayer ake = new PreviewPlayer();

    public void akl(string job, int step, string output) { throw new NotImplementedException(); }
    public bool akl(string job, int pass, string options, string output, string extra, bool twoPass) { throw new NotImplementedException(); }
    public void akm(string job, string output) { throw new NotImplementedException(); }
    public void akn(string job, string output) { throw new NotImplementedException(); }
    public void Abort() { throw new NotImplementedException(); }
}
