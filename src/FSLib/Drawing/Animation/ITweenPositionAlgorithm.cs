namespace FSLib.Drawing.Animation
{
    /// <summary>
    /// 动画的位置算法
    /// </summary>
    public interface ITweenPositionAlgorithm
    {
        /// <summary>
        /// 由时间进度（0 到 1）计算位置进度
        /// </summary>
        double GetPosition(double progress);
    }
}
