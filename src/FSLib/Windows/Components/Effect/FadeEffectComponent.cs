/*
 * Fades a form in after it is shown and out before it closes by stepping its Opacity by 0.1 on a
 * 20 ms Windows Forms timer. Assigning ParentForm moves the Load, Shown and FormClosing handlers
 * from the old form to the new one. Load zeroes Opacity, Shown starts the fade-in, and FormClosing
 * cancels the first close and starts the fade-out. The timer then closes the form again. The
 * shared _direct field tells each tick which way to move, and _fadedOut lets the second close
 * through.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FSLib.Drawing.Animation;

namespace FSLib.Windows.Components.Effect
{
    /// <summary>
    /// 窗体的淡入淡出效果：显示后透明度由 0 升到 1，关闭时先降到 0 再关闭
    /// </summary>
    public class FadeEffectComponent : Component
    {
        /// <summary>
        /// At 0.1 per 20 ms tick, a full fade takes about ten ticks, roughly 200 ms.
        /// </summary>
        const double Step = 0.1;

        Form _parentForm;
        Timer _timer;
        AnimationDirect _direct;
        /// <summary>
        /// This is set when a fade-out ends so that the Close it triggers is not held again; it is
        /// reset each time the form is shown.
        /// </summary>
        bool _fadedOut;

        public FadeEffectComponent()
        {
            _timer = new Timer { Interval = 20 };
            _timer.Tick += Timer_Tick;
        }

        /// <summary>
        /// 应用效果的窗体
        /// </summary>
        public Form ParentForm
        {
            get { return _parentForm; }
            set
            {
                // Handlers are detached from the previous form first so it stops fading under this
                // component.
                if (_parentForm != null)
                {
                    _parentForm.Load -= ParentForm_Load;
                    _parentForm.Shown -= ParentForm_Shown;
                    _parentForm.FormClosing -= ParentForm_FormClosing;
                }
                _parentForm = value;
                if (_parentForm != null)
                {
                    _parentForm.Load += ParentForm_Load;
                    _parentForm.Shown += ParentForm_Shown;
                    _parentForm.FormClosing += ParentForm_FormClosing;
                }
            }
        }

        /// <summary>
        /// 是否淡入
        /// </summary>
        public bool FadeInEnabled { get; set; }

        /// <summary>
        /// 是否淡出
        /// </summary>
        public bool FadeOutEnabled { get; set; }

        /// <summary>
        /// 淡入或淡出结束时产生
        /// </summary>
        public event EventHandler<FadeEffectEventArgs> FadeFinished;

        protected virtual void OnFadeFinished(FadeEffectEventArgs e)
        {
            if (FadeFinished != null)
                FadeFinished(this, e);
        }

        void ParentForm_Load(object sender, EventArgs e)
        {
            // Opacity is zeroed before the form appears so it does not flash at full opacity
            // before the fade-in starts.
            if (FadeInEnabled)
                _parentForm.Opacity = 0;
        }

        void ParentForm_Shown(object sender, EventArgs e)
        {
            _fadedOut = false;
            if (!FadeInEnabled)
                return;
            _direct = AnimationDirect.In;
            _timer.Start();
        }

        /// <summary>
        /// A close already cancelled by an earlier handler, a close of a hidden form, and the close
        /// issued by the timer after fading out all pass through untouched.
        /// </summary>
        void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close is held while the form fades out; the timer closes it again at the end.
            if (!FadeOutEnabled || _fadedOut || e.Cancel || !_parentForm.Visible)
                return;
            e.Cancel = true;
            _direct = AnimationDirect.Out;
            _timer.Start();
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            if (_direct == AnimationDirect.In)
            {
                // The check comes before the add so Opacity never passes 1; the last step sets
                // exactly 1.
                if (_parentForm.Opacity + Step < 1)
                {
                    _parentForm.Opacity += Step;
                    return;
                }
                _timer.Stop();
                _parentForm.Opacity = 1;
                OnFadeFinished(new FadeEffectEventArgs(AnimationDirect.In));
            }
            else
            {
                // This mirrors the fade-in: Opacity never drops below 0, and the last step sets
                // exactly 0.
                if (_parentForm.Opacity - Step > 0)
                {
                    _parentForm.Opacity -= Step;
                    return;
                }
                _timer.Stop();
                _parentForm.Opacity = 0;
                // This must be set before Close, because Close raises FormClosing synchronously
                // and the handler would otherwise cancel it again.
                _fadedOut = true;
                _parentForm.Close();
                OnFadeFinished(new FadeEffectEventArgs(AnimationDirect.Out));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the timer is owned and disposed here; the parent form is left alone.
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
