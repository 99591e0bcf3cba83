/*
 * Turns RawCode into a bitmap barcode by choosing a symbology class for Type, encoding through it
 * and then drawing the result. CreateBarCodeImage copies the encoder's outputs back into
 * ValidateCode, FormatedCode and DataEncoded, and may overwrite Width, LineWidth, BitmapWidth and
 * BitmapHeight, so these properties are both settings and results of the last call. Unless the
 * symbology draws itself, each nonzero entry of DataEncoded becomes one vertical line LineWidth
 * pixels wide, and the label characters are placed under the bars they map to.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace FSLib.Drawing.BarCode
{
    public class BarCodeGenerator
    {
        /// <summary>
        /// 设置 是否根据编码值自动决定图形（条码）的宽度
        /// </summary>
        public bool AutoDeterminSize
        {
            get;
            set;
        }

        public int Width
        {
            get;
            set;
        }

        public int Height
        {
            get;
            set;
        }

        /// <summary>
        /// 设置图形的位置是否自动决定
        /// </summary>
        public bool AutoSizeBitmapSize
        {
            get;
            set;
        }

        public int BitmapHeight
        {
            get;
            set;
        }

        public int BitmapWidth
        {
            get;
            set;
        }

        /// <summary>
        /// 设置条码程序的条码粗细
        /// </summary>
        public int LineWidth
        {
            get;
            set;
        }

        /// <summary>
        /// 设置条码位置对齐方式
        /// </summary>
        public ContentAlignment Align
        {
            get;
            set;
        }

        /// <summary>
        /// 设置条码的前景色
        /// </summary>
        public Color ForColor
        {
            get;
            set;
        }

        /// <summary>
        /// 设置条码背景色
        /// </summary>
        public Color BackColor
        {
            get;
            set;
        }

        /// <summary>
        /// 设置条码类型
        /// </summary>
        public BarCodeType Type
        {
            get;
            set;
        }

        public string RawCode
        {
            get;
            set;
        }

        public int ValidateCode
        {
            get;
            set;
        }

        /// <summary>
        /// 设置在条码下标的明文
        /// </summary>
        public string FormatedCode
        {
            get;
            set;
        }

        public byte[] DataEncoded
        {
            get;
            set;
        }

        /// <summary>
        /// 设置是否显示条码下面的的明文
        /// </summary>
        public bool ShowLabel
        {
            get;
            set;
        }

        /// <summary>
        /// 设置条码下面明文的字体
        /// </summary>
        public Font LableFont
        {
            get;
            set;
        }

        /// <summary>
        /// 设置条码和明文的间隔
        /// </summary>
        public int LineLabelSpace
        {
            get;
            set;
        }

        /// <summary>
        /// 设置延长高度
        /// </summary>
        public int ExtendHeight
        {
            get;
            set;
        }

        /// <summary>
        /// The defaults give 1-pixel modules, black on white, a 50-pixel total height that includes
        /// the label, and a width taken from the encoded data.
        /// </summary>
        public BarCodeGenerator()
        {
            LineWidth = 1;
            ForColor = Color.Black;
            BackColor = Color.White;
            Align = ContentAlignment.MiddleCenter;
            AutoDeterminSize = true;
            AutoSizeBitmapSize = true;
            Type = BarCodeType.UPCA;
            Height = 50;
            ShowLabel = true;
            LableFont = new Font("Arial", 12, GraphicsUnit.Pixel);
            ExtendHeight = 5;
        }

        /// <summary>
        /// 创建条码图像
        /// </summary>
        /// <returns>条码图片</returns>
        public Image CreateBarCodeImage()
        {
            // Each pair holds the matching attribute and a type name, and only the first pair is
            // used.
            KeyValuePair<BarCodeSymbologyAttribute, string>[] symbologyAttributes = SymbologiesManager.GetSymbologiesForType(Type);

            if (symbologyAttributes == null)
                throw new NotSupportedException();

            BarCodeSymbologyAttribute attribute = symbologyAttributes[0].Key;
            // The type name is resolved with Type.GetType and instantiated through its
            // parameterless constructor.
            IBarCodeSymbology symbology = System.Activator.CreateInstance(
                        System.Type.GetType(symbologyAttributes[0].Value)) as IBarCodeSymbology;

            symbology.RawData = RawCode;

            symbology.Encode();
            // A null Data result makes the method return null before any property is updated.
            if (symbology.Data == null)
                return null;

            //重新返回格式化后的编码值
            ValidateCode = symbology.ValidateCode;
            FormatedCode = symbology.FormatedData;
            DataEncoded = symbology.Data;
            int[] formatedDataIndexMap = symbology.FormatedDataIndexMap;

            if (attribute.OwnerDraw)
            {
                return symbology.DrawImage(this);
            }

            // With automatic sizing, Width follows the data: 95 modules at LineWidth 2 give Width
            // 190. Otherwise LineWidth is Width divided by the module count using integer
            // division. Width 200 over 95 modules gives 2 and leaves 10 pixels undrawn, while
            // Width 90 gives 0 and throws.
            if (AutoDeterminSize || Width == 0)
                Width = DataEncoded.Length * LineWidth;
            else
            {
                LineWidth = Width / DataEncoded.Length;
                if (LineWidth <= 0)
                    throw new System.ArgumentException(SR.E_BarCode_001); //条码宽度不能少于1个像素
            }

            // Height covers the bars and the label together, and barHeight is what remains for the
            // bars.
            int barHeight = Height;

            SizeF labelSize = SizeF.Empty;
            if (ShowLabel)
            {
                //先计算字符所占的区域大小数据
                using (Bitmap template = new Bitmap(1, 1))
                {
                    using (Graphics g = Graphics.FromImage(template))
                    {
                        // Only the height of one digit is needed, measured on a 1x1 scratch
                        // bitmap; with Height 50, LineLabelSpace 0 and a 14-pixel text height, the
                        // bars get 36 pixels.
                        labelSize = g.MeasureString("8", LableFont);
                    }
                }
                barHeight = Height - LineLabelSpace - (int)labelSize.Height;
            }

            if (barHeight <= 0)
                throw new System.ArgumentException(SR.E_BarCode_001);
            int left = 0;
            int top = 0;
            //计算条码在图像中的位置
            if (AutoSizeBitmapSize)
            {
                // Automatic bitmap sizing makes the image exactly the barcode size, so left and
                // top stay 0 and Align has no effect.
                BitmapHeight = Height;
                BitmapWidth = Width;
            }
            else
            {
                // A fixed bitmap is only ever enlarged to fit the barcode, and then Align picks
                // the offset: BitmapWidth 300, Width 190 and a centered alignment give left 55.
                if (BitmapWidth < Width)
                    BitmapWidth = Width;
                if (BitmapHeight < Height)
                    BitmapHeight = Height;
                if (Align == ContentAlignment.BottomLeft || Align == ContentAlignment.MiddleLeft || Align == ContentAlignment.TopLeft)
                    left = 0;
                else if (Align == ContentAlignment.BottomCenter || Align == ContentAlignment.MiddleCenter || Align == ContentAlignment.TopCenter)
                    left = (BitmapWidth - Width) / 2;
                else
                    left = BitmapWidth - Width;
                if (Align == ContentAlignment.TopCenter || Align == ContentAlignment.TopLeft || Align == ContentAlignment.TopRight)
                    top = 0;
                else if (Align == ContentAlignment.MiddleCenter || Align == ContentAlignment.MiddleLeft || Align == ContentAlignment.MiddleRight)
                    top = (BitmapHeight - Height) / 2;
                else
                    top = BitmapHeight - Height;
            }

            Bitmap barCode = new Bitmap(BitmapWidth, BitmapHeight);

            using (Graphics g = Graphics.FromImage(barCode))
            {
                //清除画布
                g.SmoothingMode = SmoothingMode.None;
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                g.Clear(BackColor);
                //先画条码
                using (SolidBrush brush = new SolidBrush(ForColor))
                using (Pen pen = new Pen(brush, LineWidth))
                {
                    int i;
                    for (i = 0; i < DataEncoded.Length; i++)
                    {
                        if (DataEncoded[i] != 0)
                        {
                            // Each line is centered in its module so that a pen LineWidth wide
                            // fills it: with LineWidth 3 and i 4, the center is 13.5 and the
                            // stroke covers 12 to 15.
                            float offset = left + LineWidth * i + LineWidth / 2f;
                            // A value of 1 ends at barHeight, while any other nonzero value draws
                            // a bar that reaches ExtendHeight further down; a zero leaves a space.
                            g.DrawLine(pen, offset, top, offset, top + barHeight + (DataEncoded[i]==1? 0 : ExtendHeight));
                        }
                    }

                    top = top + LineLabelSpace + barHeight;
                    //画字符
                    for (i = 0; i < FormatedCode.Length; i++)
                    {
                        // FormatedDataIndexMap gives, for each label character, the module index
                        // where it starts, and a negative index skips that character; for example,
                        // index 10 with LineWidth 2 and left 0 draws the character at x 20.
                        int index = formatedDataIndexMap[i];
                        if (index >= 0)
                        {
                            int offset = left + LineWidth * index;
                            // The label is drawn with the bars' brush, so it takes ForColor.
                            g.DrawString(FormatedCode[i].ToString(), LableFont, brush, offset, top);
                        }
                    }
                }
            }

            return barCode;
        }


    }
}
