/*
 * Tests of the UPC-A bar code generator. One test draws a known eleven-digit code and compares
 * each pixel column with the expected module pattern. Others check which inputs produce an image
 * at all, that fixed sizes too small for the code throw, and where Align places the code inside a
 * larger bitmap. IsDark counts any pixel with brightness under one half as part of a bar.
 */
using System;
using System.Drawing;
using FSLib.Drawing.BarCode;
using Xunit;

public class BarCodeTests
{
    static bool IsDark(Bitmap image, int x, int y)
    {
        return image.GetPixel(x, y).GetBrightness() < 0.5f;
    }

    [Fact]
    public void UpcaCodeIsDrawnWithCheckDigitAndBarsInTheirColumns()
    {
        // guard, L-codes of 0 3 6 0 0 0, centre guard, R-codes of 2 9 1 4 5 2, guard
        string modules = "101" + "0001101" + "0111101" + "0101111" + "0001101" + "0001101" + "0001101" + "01010"
            + "1101100" + "1110100" + "1100110" + "1011100" + "1001110" + "1101100" + "101";
        // Check digit for 0 3 6 0 0 0 2 9 1 4 5: the odd positions sum to 14, and 14 times 3 is
        // 42. Adding the even positions' 16 gives 58, and 10 - 8 = 2, hence FormatedCode
        // 036000291452.
        var generator = new BarCodeGenerator { RawCode = "03600029145", LineWidth = 2, Height = 60 };

        using (var image = (Bitmap)generator.CreateBarCodeImage())
        {
            // The 95 modules (3 + 42 + 5 + 42 + 3) are each LineWidth = 2 pixels wide, which gives
            // 190 pixels.
            Assert.Equal(new Size(95 * 2, 60), image.Size);
            Assert.Equal("036000291452", generator.FormatedCode);
            Assert.Equal(2, generator.ValidateCode);
            // Both pixels of each two-pixel module are sampled on row 5 and must be dark exactly
            // where the bit is 1.
            for (int i = 0; i < 95; i++)
            {
                Assert.True(modules[i] == '1' == IsDark(image, 2 * i, 5), "module " + i);
                Assert.True(modules[i] == '1' == IsDark(image, 2 * i + 1, 5), "module " + i);
            }
        }
    }

    [Theory]
    [InlineData("0360002914a", false)]
    [InlineData("0360002914", false)]
    [InlineData("0360002914520", false)]
    [InlineData("036000291453", false)]
    [InlineData("036000291452", true)]
    public void OnlyElevenDigitsOrTwelveWithTheRightCheckDigitAreDrawn(string code, bool drawn)
    {
        // A null image means the code was refused: a letter, ten digits, thirteen digits, or a
        // twelfth digit other than 2.
        using (var image = new BarCodeGenerator { RawCode = code }.CreateBarCodeImage())
        {
            Assert.Equal(drawn, image != null);
        }
    }

    [Theory]
    [InlineData(94, 50)]
    [InlineData(95, 10)]
    public void FixedWidthBelowModuleCountOrHeightBelowLabelThrows(int width, int height)
    {
        // Width 94 is one module short of the 95 the code needs, and height 10 is the too-short
        // case the test name ties to the label.
        var generator = new BarCodeGenerator { RawCode = "03600029145", AutoDeterminSize = false, Width = width, Height = height };

        var error = Assert.Throws<ArgumentException>(() => generator.CreateBarCodeImage());
        Assert.Equal(FSLib.SR.E_BarCode_001, error.Message);
    }

    [Theory]
    [InlineData(195, 150, ContentAlignment.TopLeft, 0, 0)]
    [InlineData(195, 150, ContentAlignment.MiddleCenter, 50, 50)]
    [InlineData(195, 150, ContentAlignment.BottomRight, 100, 100)]
    [InlineData(10, 10, ContentAlignment.BottomRight, 0, 0)]
    public void AlignPlacesTheCodeInALargerBitmap(int bitmapWidth, int bitmapHeight, ContentAlignment align, int left, int top)
    {
        var generator = new BarCodeGenerator
        {
            RawCode = "03600029145", AutoSizeBitmapSize = false, BitmapWidth = bitmapWidth, BitmapHeight = bitmapHeight, Align = align
        };

        using (var image = (Bitmap)generator.CreateBarCodeImage())
        {
            // With default sizing the code is 95 by 50, and a smaller bitmap is grown to that
            // size. A 195 by 150 bitmap leaves 100 spare pixels each way, so MiddleCenter puts the
            // code at 50,50 and BottomRight at 100,100.
            Assert.Equal(new Size(Math.Max(bitmapWidth, 95), Math.Max(bitmapHeight, 50)), image.Size);
            int darkLeft = int.MaxValue, darkTop = int.MaxValue;
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    if (IsDark(image, x, y))
                    {
                        darkLeft = Math.Min(darkLeft, x);
                        darkTop = Math.Min(darkTop, y);
                    }
                }
            }
            Assert.Equal(new Point(left, top), new Point(darkLeft, darkTop));
        }
    }
}
