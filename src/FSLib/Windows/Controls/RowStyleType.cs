using System.Drawing;

namespace FSLib.Windows.Controls
{
    /// <summary>
    /// 行样式类型
    /// </summary>
    public enum RowStyleType
    {
        /// <summary>
        /// 普通（系统颜色）
        /// </summary>
        Normal,
        /// <summary>
        /// 成功
        /// </summary>
        [StyleConfig(KnownColor.DarkGreen, KnownColor.Honeydew)]
        Success,
        /// <summary>
        /// 警告
        /// </summary>
        [StyleConfig(KnownColor.DarkGoldenrod, KnownColor.LightYellow)]
        Warning,
        /// <summary>
        /// 错误
        /// </summary>
        [StyleConfig(KnownColor.DarkRed, KnownColor.MistyRose)]
        Error,
        /// <summary>
        /// 禁用
        /// </summary>
        [StyleConfig(KnownColor.GrayText, KnownColor.WhiteSmoke)]
        Disabled
    }
}
