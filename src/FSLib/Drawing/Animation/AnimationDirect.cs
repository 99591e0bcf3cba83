namespace FSLib.Drawing.Animation
{
    /// <summary>
    /// 动画方向
    /// </summary>
    public enum AnimationDirect
    {
        /// <summary>
        /// 淡入
        /// </summary>
        In,
        /// <summary>
        /// 淡出
        /// </summary>
        Out
    }
}
