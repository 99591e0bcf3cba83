using System.Drawing;

namespace FSLib.Windows.Drawing
{
    /// <summary>
    /// 行样式的颜色方案
    /// </summary>
    public class ColorSchema
    {
        public ColorSchema(Color forColor, Color backColor, Color borderColor, Color captionColor, Color lineColor)
        {
            ForColor = forColor;
            BackColor = backColor;
            BorderColor = borderColor;
            CaptionColor = captionColor;
            LineColor = lineColor;
        }

        /// <summary>
        /// 前景色
        /// </summary>
        public Color ForColor { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        public Color BackColor { get; set; }

        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor { get; set; }

        /// <summary>
        /// 标题颜色
        /// </summary>
        public Color CaptionColor { get; set; }

        /// <summary>
        /// 线条颜色
        /// </summary>
        public Color LineColor { get; set; }

        /// <summary>
        /// 字体，为 null 时不改变行的字体
        /// </summary>
        public Font Font { get; set; }
    }
}
