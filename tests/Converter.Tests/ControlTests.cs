using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

public class ControlTests : TestSupport
{
    private static List<int> DecodeAll(HuffmanTree tree, BitReader input, int count)
    {
        List<int> symbols = new List<int>();
        while (symbols.Count < count)
        {
            // Decoding stops after exactly count symbols, so the end-of-block code must be counted
            // by the caller.
            symbols.Add(tree.Decode(input));
        }
        return symbols;
    }

    [Fact]
    public void FixedLiteralTreeDecodesAFixedBlockThatDeflateStreamWrote()
    {
        byte[] text = Encoding.ASCII.GetBytes("Pack my box with five dozen liquor jugs");
        MemoryStream packed = new MemoryStream();
        using (DeflateStream deflate = new DeflateStream(packed, CompressionMode.Compress))
        {
            deflate.Write(text, 0, text.Length);
        }
        byte[] data = packed.ToArray();
        BitReader input = new BitReader(data, 0, data.Length);
        // BFINAL = 1, then BTYPE = 01 (fixed Huffman codes).
        Assert.Equal(3, input.PeekBits(3));
        input.DropBits(3);
        // The extra symbol is the end-of-block code, 256.
        List<int> symbols = DecodeAll(HuffmanTree.FixedLiteralTree, input, text.Length + 1);
        Assert.Equal(text.Select(b => (int)b).Concat(new[] { 256 }), symbols);
        // After end-of-block only padding up to a byte boundary is left, fewer than 8 bits.
        Assert.True(input.AvailableBits() < 8);
    }

    [Fact]
    public void TreeBuiltFromCodeLengthsDecodesCodesOfTenToFifteenBits()
    {
        // A complete code: 3 codes of 2 bits, 201 of 10, 101 of 11, 33 of 13, 5 of 14, 2 of 15,
        // spread over the symbols so that each length's symbols are not neighbours.
        int[] counts = { 3, 201, 101, 33, 5, 2 };
        int[] widths = { 2, 10, 11, 13, 14, 15 };
        byte[] lengths = new byte[counts.Sum()];
        int n = 0;
        for (int i = 0; i < counts.Length; i++)
        {
            for (int j = 0; j < counts[i]; j++, n++)
            {
                // 345 = 3 * 5 * 23 shares no factor with 7, so n * 7 % 345 fills every slot
                // exactly once. The lengths also satisfy Kraft's sum exactly: 24576 + 6432 + 1616
                // + 132 + 10 + 2 = 32768.
                lengths[n * 7 % lengths.Length] = (byte)widths[i];
            }
        }
        // Canonical codes as RFC 1951 3.2.2 gives them.
        int[] next = new int[16];
        for (int bits = 1, code = 0; bits <= 15; bits++)
        {
            // The l > 0 test stops unused symbols from counting when bits - 1 is 0.
            code = (code + lengths.Count(l => l == bits - 1 && l > 0)) << 1;
            next[bits] = code;
        }
        // Symbols of the same length take consecutive codes in symbol order.
        int[] codes = lengths.Select(l => l == 0 ? 0 : next[l]++).ToArray();
        // Writes every symbol once, last symbol first, each code's first bit first.
        byte[] data = new byte[lengths.Length * 2];
        int position = 0;
        for (int symbol = lengths.Length - 1; symbol >= 0; symbol--)
        {
            for (int bit = lengths[symbol] - 1; bit >= 0; bit--, position++)
            {
                // Deflate fills each byte from its lowest bit, while a Huffman code goes out most
                // significant bit first.
                data[position >> 3] |= (byte)((codes[symbol] >> bit & 1) << (position & 7));
            }
        }
        // Rounding up keeps a partly filled last byte.
        BitReader input = new BitReader(data, 0, (position + 7) / 8);
        List<int> symbols = DecodeAll(new HuffmanTree(lengths), input, lengths.Length);
        Assert.Equal(Enumerable.Range(0, lengths.Length).Reverse(), symbols);
    }

    private static void Send(Slider slider, int msg, int x, int y)
    {
        // 0x201, 0x200 and 0x202 are the Win32 left-button-down, mouse-move and left-button-up
        // messages. A wParam of 1 marks the left button as held, and lParam packs y into the high
        // word and x into the low word.
        Message m = Message.Create(slider.Handle, msg, (IntPtr)(msg == 0x202 ? 0 : 1), (IntPtr)(y << 16 | x));
        // Calling WndProc by reflection drives the slider without real mouse input.
        typeof(Slider).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(slider, new object[] { m });
    }

    [Fact]
    public void DraggingTheSliderThumbMovesTheValueAndRaisesValueChanged()
    {
        using (Form form = new Form())
        {
            Slider slider = new Slider();
            form.Controls.Add(slider);
            form.Show();
            slider.Refresh();
            Application.DoEvents();
            int changes = 0;
            slider.AddValueChanged((s, e) => changes++);
            // Value 25 of 0..100 puts the 25-pixel thumb of the 150-pixel track at x = 31.
            Send(slider, 0x201, 40, 10);
            // A 30-pixel move drags the thumb's left edge from 31 to 61.
            Send(slider, 0x200, 70, 10);
            Assert.Equal(1, changes);
            // The thumb's left edge moved to 61: (61 - 1) * 100 / (150 - 25 - 2) = 48.
            Assert.Equal(48, slider.Value());
            Send(slider, 0x202, 70, 10);
            // After the button is released, moving the mouse no longer drags the thumb.
            Send(slider, 0x200, 100, 10);
            Assert.Equal(48, slider.Value());
            Assert.Equal(1, changes);

            // The range cannot be emptied, and setting the orientation it has keeps the size.
            Assert.Throws<ArgumentException>(() => slider.Maximum(0));
            Size size = slider.Size;
            slider.Orientation(Orientation.Horizontal);
            Assert.Equal(size, slider.Size);
        }
    }

    [Fact]
    public void RoundedGroupBoxPaintsItsBorderAndFillColours()
    {
        RoundedGroupBox box = new RoundedGroupBox();
        box.BorderColor(Color.Red);
        box.BorderWidth(3);
        box.GradientType(RoundedGroupBox.GradientType2.Solid);
        box.FillColor(Color.Blue);
        Bitmap bitmap = new Bitmap(box.Width, box.Height);
        box.DrawToBitmap(bitmap, new Rectangle(0, 0, box.Width, box.Height));
        int middle = box.Height / 2;
        // The path's left edge lies on Margin.Left (3); the 3-pixel pen covers 1.5 to 4.5.
        Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(2, middle).ToArgb());
        Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(box.Width / 2, middle).ToArgb());

        box.GradientType(RoundedGroupBox.GradientType2.Linear);
        box.GradientStartColor(Color.Black);
        box.GradientEndColor(Color.White);
        box.DrawToBitmap(bitmap, new Rectangle(0, 0, box.Width, box.Height));
        // At 90 degrees the gradient runs from the top (black) to the bottom (white).
        Color top = bitmap.GetPixel(box.Width / 2, 30), bottom = bitmap.GetPixel(box.Width / 2, box.Height - 10);
        // Loose bounds leave room for anti-aliasing and for where the gradient's ends fall.
        Assert.True(top.R < 110 && bottom.R > 145, top + " " + bottom);
    }

    [Fact]
    public void FormFaderBringsTheFormToFullOpacityAndCallsCompletedOnce()
    {
        using (Form form = new Form())
        {
            FormFader fader = new FormFader(form, 300);
            int calls = 0;
            fader.AddCompleted((s, e) => calls++);
            fader.Start();
            // Right after Start the form is still nearly transparent.
            Assert.True(form.Opacity < 0.2);
            Assert.True(WaitFor(() => calls > 0, 5000));
            // The extra 300 ms gives a second Completed call time to show up.
            WaitFor(() => false, 300);
            Assert.Equal(1, calls);
            Assert.Equal(1.0, form.Opacity);
        }
    }
}
