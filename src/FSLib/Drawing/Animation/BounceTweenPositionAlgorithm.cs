/*
 * Maps time progress to a bounce ease-out position using four parabolic segments, each reaching 1
 * at its edges and dipping to 0, 0.75, 0.9375 and 0.984375. Input is clamped at 0 and 1.
 */
namespace FSLib.Drawing.Animation
{
    /// <summary>
    /// 弹跳的缓出算法：0 时为 0，1 及以后为 1
    /// </summary>
    public class BounceTweenPositionAlgorithm : ITweenPositionAlgorithm
    {
        public double GetPosition(double progress)
        {
            if (progress <= 0)
                return 0;
            if (progress >= 1)
                return 1;
            if (progress < 1 / 2.75)
                return 7.5625 * progress * progress;
            if (progress < 2 / 2.75)
            {
                // Shifting by the segment centre makes this parabola bottom out at 0.75; for
                // progress 0.5 the result is about 0.766.
                progress -= 1.5 / 2.75;
                return 7.5625 * progress * progress + 0.75;
            }
            if (progress < 2.5 / 2.75)
            {
                progress -= 2.25 / 2.75;
                return 7.5625 * progress * progress + 0.9375;
            }
            progress -= 2.625 / 2.75;
            return 7.5625 * progress * progress + 0.984375;
        }
    }
}
