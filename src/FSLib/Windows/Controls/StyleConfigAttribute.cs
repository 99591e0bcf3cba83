/*
 * Attaches a foreground and a background colour to an enum field, as RowStyleType does, converting
 * the KnownColor arguments to Color when the attribute instance is created.
 */
using System;
using System.Drawing;

namespace FSLib.Windows.Controls
{
    /// <summary>
    /// 行样式的颜色配置
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StyleConfigAttribute : Attribute
    {
        public StyleConfigAttribute(KnownColor forColor, KnownColor backColor)
        {
            ForColor = Color.FromKnownColor(forColor);
            BackColor = Color.FromKnownColor(backColor);
        }

        /// <summary>
        /// 前景色
        /// </summary>
        public Color ForColor { get; private set; }

        /// <summary>
        /// 背景色
        /// </summary>
        public Color BackColor { get; private set; }
    }
}
