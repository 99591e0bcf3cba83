/*
 * Carries the direction of a finished fade so that a FadeFinished handler can tell a completed
 * fade-in from a completed fade-out.
 */
using System;
using FSLib.Drawing.Animation;

namespace FSLib.Windows.Components.Effect
{
    /// <summary>
    /// 淡入淡出结束的事件数据
    /// </summary>
    public class FadeEffectEventArgs : EventArgs
    {
        public FadeEffectEventArgs(AnimationDirect direct)
        {
            Direct = direct;
        }

        /// <summary>
        /// 结束的动画方向
        /// </summary>
        public AnimationDirect Direct { get; private set; }
    }
}
