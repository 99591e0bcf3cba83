/*
 * Draws a step list: each step of its VerticalNavigation goes on its own line, starting at
 * NavigationLocation, with the current step in bold and prefixed by "> ". The control repaints
 * whenever the step list, the current index or NavigationLocation changes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FSLib.Windows.Controls
{
    /// <summary>
    /// 向导左侧的导航面板：在背景图像上从 NavigationLocation 开始逐行绘制步骤名称，当前步骤加粗并标记
    /// </summary>
    public class LeftNav : Control
    {
        Point _navigationLocation;

        public LeftNav()
        {
            // Double-buffered user painting avoids flicker, and ResizeRedraw repaints the whole
            // control after a resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Nav = new VerticalNavigation();
            // Any change to the steps or to the current index invalidates the control, so callers
            // never need to repaint by hand.
            Nav.Changed += (s, e) => Invalidate();
        }

        /// <summary>
        /// 导航对象
        /// </summary>
        public VerticalNavigation Nav { get; private set; }

        /// <summary>
        /// 开始绘制步骤的位置
        /// </summary>
        public Point NavigationLocation
        {
            get { return _navigationLocation; }
            set
            {
                _navigationLocation = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var boldFont = new Font(Font, FontStyle.Bold))
            using (var brush = new SolidBrush(ForeColor))
            {
                int top = NavigationLocation.Y;
                for (int i = 0; i < Nav.Steps.Count; i++)
                {
                    // When CurrentStepIndex is -1, no line is marked.
                    bool current = i == Nav.CurrentStepIndex;
                    Font font = current ? boldFont : Font;
                    // The two-space prefix keeps unmarked names roughly aligned with the marked
                    // one.
                    string text = (current ? "> " : "  ") + Nav.Steps[i].Name;
                    e.Graphics.DrawString(text, font, brush, NavigationLocation.X, top);
                    // Each line advances by twice the height of the font just used, which leaves
                    // about one blank line between steps.
                    top += font.Height * 2;
                }
            }
        }
    }
}
