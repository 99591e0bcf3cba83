/*
 * A Button that can replace its Image with the system shield icon and restore the earlier image
 * when the shield is turned off.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FSLib.Windows.Controls
{
    /// <summary>
    /// 可以显示系统盾牌图标的按钮
    /// </summary>
    public class ButtonExtend : Button
    {
        bool _showShield;
        Image _imageBeforeShield;

        /// <summary>
        /// 是否显示盾牌图标；关闭时恢复原来的图像
        /// </summary>
        public bool ShowShield
        {
            get { return _showShield; }
            set
            {
                // This early return matters: setting true twice would otherwise store the shield
                // bitmap as the image to restore.
                if (_showShield == value)
                    return;
                _showShield = value;
                if (value)
                {
                    _imageBeforeShield = Image;
                    // A new bitmap is made from the icon on every switch to true.
                    Image = SystemIcons.Shield.ToBitmap();
                }
                else
                {
                    Image = _imageBeforeShield;
                }
            }
        }
    }
}
