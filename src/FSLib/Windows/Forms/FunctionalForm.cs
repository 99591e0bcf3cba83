/*
 * Extends the Windows Forms Form with several independent helpers. They cover one-call task
 * dialogs for information, error, stop, question and retry prompts, an optional fade effect, a DWM
 * glass background, an animated resize driven by a timer and a tween algorithm, receipt of
 * single-instance command lines through WM_COPYDATA, and filtered file or folder drop. The dialog
 * helpers all funnel into TaskDialog.Show; the shorter overloads build content with string.Format
 * and take a default title from SR. The resize animation shares state between AnimationBy and the
 * timer's Tick handler: AnimationBy records the start size, delta and start time, and Tick reads
 * them on every frame until the run ends. Drop support keeps AllowDrop in step with the file and
 * folder flags and filters dropped paths before raising FileSystemDroped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FSLib.Drawing.Animation;
using FSLib.Windows.Components.Effect;
using FSLib.Windows.Dialogs.TaskDialog;
using FSLib.Windows.Win32;

namespace FSLib.Windows.Forms
{
    /// <summary>
    /// Base class for forms; fade, glass, single-instance and drop behavior each stay off until a
    /// subclass or caller turns them on through the members below.
    /// </summary>
    public class FunctionalForm : Form
    {
        #region 构造函数

        /// <summary>
        /// Assigns defaults through the properties. The timer does not exist yet, so the interval
        /// setter only stores the value in its backing field, and the lazily built timer reads it
        /// from there later.
        /// </summary>
        public FunctionalForm()
        {
            WindowSizeAnimationTimeLength = DEFAULTTIMELENGTH;
            WindowSizeAnimationInterval = DEFAULTINTERVAL;
        }
        #endregion

        #region 提示信息方法

        ///<summary>
        ///显示一个信息通知
        ///</summary>
        ///<param name="content">提示的内容</param>
        public void Information(string content)
        {
            // Uses the localized SR.Information text as the title. A call with exactly two strings
            // binds to Information(title, content), not to the params overload, because C# prefers
            // an overload applicable without expanding a params array; so the first string becomes
            // the title.
            Information(SR.Information, content);
        }

        ///<summary>
        ///显示一个信息通知
        ///</summary>
        ///<param name="content">提示的内容</param>
        ///<param name="arguments">格式化消息</param>
        public void Information(string content, params string[] arguments)
        {
            // string.Format replaces {0}, {1} and so on in content with the arguments. Braces that
            // are not valid placeholders, or an index past the array, make it throw
            // FormatException before any dialog is shown.
            Information(SR.Information, string.Format(content, arguments));
        }

        ///<summary>
        ///显示一个信息通知
        ///</summary>
        ///<param name="title">对话框的标题</param>
        ///<param name="content">提示的内容</param>
        ///<param name="arguments">格式化消息</param>
        public void Information(string title, string content, params string[] arguments)
        {
            // Formats first, then hands the finished text to the plain title/content overload.
            Information(title, string.Format(content, arguments));
        }

        ///<summary>
        ///显示一个信息通知
        ///</summary>
        ///<param name="title">对话框的标题</param>
        ///<param name="content">提示的内容</param>
        public void Information(string title, string content)
        {
            // Every Information overload ends here. The form is passed as the owner argument, and
            // the result is discarded because only an OK button is offered.
            TaskDialog.Show(
                this,
                title,
                content,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information
            );
        }

        ///<summary>
        ///显示一个错误通知
        ///</summary>
        ///<param name="content">提示的内容</param>
        public void Error(string content)
        {
            // Default title comes from SR.Error. As with Information, two plain strings bind to
            // Error(title, content) rather than to the formatting overload.
            Error(SR.Error, content);
        }

        ///<summary>
        ///显示一个错误通知
        ///</summary>
        ///<param name="content">提示的内容</param>
        ///<param name="arguments">格式化消息</param>
        public void Error(string content, params string[] arguments)
        {
            Error(SR.Error, string.Format(content, arguments));
        }

        ///<summary>
        ///显示一个错误通知
        ///</summary>
        ///<param name="title">对话框的标题</param>
        ///<param name="content">提示的内容</param>
        public void Error(string title, string content)
        {
            // Shows an OK button with MessageBoxIcon.Stop. Stop(title, content) makes the same
            // call, so the Error and Stop families differ only in their default titles.
            TaskDialog.Show(
                this,
                title,
                content,
                MessageBoxButtons.OK,
                MessageBoxIcon.Stop
            );
        }

        ///<summary>
        ///显示一个错误通知
        ///</summary>
        ///<param name="content">提示的内容</param>
        ///<param name="arguments">格式化消息</param>
        public void Error(string title, string content, params string[] arguments)
        {
            Error(title, string.Format(content, arguments));
        }
        #endregion

        #region 不明信息
        ///<summary>
        ///显示一个通知信息
        ///</summary>
        ///<param name="content">提示的内容</param>
        public void Stop(string content)
        {
            // Uses the SR.Stop text as the title.
            Stop(SR.Stop, content);
        }

        ///<summary>
        ///显示一个通知信息
        ///</summary>
        ///<param name="content">提示的内容</param>
        ///<param name="arguments">格式化消息</param>
        public void Stop(string content, params string[] arguments)
        {
            Stop(SR.Stop, string.Format(content, arguments));
        }

        ///<summary>
        ///显示一个通知信息
        ///</summary>
        ///<param name="title">对话框的标题</param>
        ///<param name="content">提示的内容</param>
        ///<param name="arguments">格式化消息</param>
        public void Stop(string title, string content, params string[] arguments)
        {
            Stop(title, string.Format(content, arguments));
        }

        ///<summary>
        ///显示一个通知信息
        ///</summary>
        ///<param name="title">对话框的标题</param>
        ///<param name="content">提示的内容</param>
        public void Stop(string title, string content)
        {
            TaskDialog.Show(
                this,
                title, 
                content,
                MessageBoxButtons.OK,
                MessageBoxIcon.Stop
            );
        }

        ///<summary>
        ///显示一个判断信息,需要用户点击“确定”或“取消”.
        ///</summary>
        ///<param name="content">提示内容</param>
        ///<returns>如果点击“确定”则返回true,点击“取消”则返回false</returns>
        public bool Question(string content)
        {
            // Defaults to the SR.OK text as the title and to OK/Cancel buttons.
            return Question(SR.OK, content, false);
        }

        ///<summary>
        ///显示一个判断信息,需要用户点击“确定”或“取消”.
        ///</summary>
        ///<param name="content">提示内容</param>
        ///<param name="arguments">格式化消息</param>
        ///<returns>如果点击“确定”则返回true,点击“取消”则返回false</returns>
        public bool Question(string content, params string[] arguments)
        {
            return Question(SR.OK, string.Format(content, arguments), false);
        }

        ///<summary>
        ///显示一个判断信息,需要用户点击“确定”或“取消”,或选择“是”和“否”.
        ///</summary>
        ///<param name="content">提示内容</param>
        ///<param name="isYesNo">如果为false则显示“确定/取消”,否则显示“是/否”.</param>
        ///<returns>如果显示“确定/取消”时点击“确定”则返回true,点击“取消”则返回false.
        ///如果显示“是/否”时选者“是”则返回true,点击“否”则返回false.</returns>
        public bool Question(string content, bool isYesNo)
        {
            return Question(SR.OK, content, isYesNo);
        }

        ///<summary>
        ///显示一个判断信息,需要用户点击“确定”或“取消”,或选择“是”和“否”.
        ///</summary>
        ///<param name="content">提示内容</param>
        ///<param name="arguments">格式化消息</param>
        ///<param name="isYesNo">如果为false则显示“确定/取消”,否则显示“是/否”.</param>
        ///<returns>如果显示“确定/取消”时点击“确定”则返回true,点击“取消”则返回false.
        ///如果显示“是/否”时选者“是”则返回true,点击“否”则返回false.</returns>
        public bool Question(string content, bool isYesNo, params string[] arguments)
        {
            // The bool comes before the params array, so Question(content, true, a, b) formats
            // content with a and b and shows Yes/No buttons.
            return Question(SR.OK, string.Format(content, arguments), isYesNo);
        }

        ///<summary>
        ///显示一个判断信息,需要用户点击“确定”或“取消”或选择“是”和“否”
        ///</summary>
        ///<param name="title">对话框的标题</param>
        ///<param name="content">提示内容</param>
        ///<param name="isYesNo">如果为false则显示“确定/取消”,否则显示“是/否”.</param>
        ///<returns>如果显示“确定/取消”时点击“确定”则返回true,点击“取消”则返回false.
        ///如果显示“是/否”时选者“是”则返回true,点击“否”则返回false.</returns>
        public bool Question(string title, string content, bool isYesNo)
        {
            // Returns true only when the result matches the affirmative button of the chosen set:
            // Yes for Yes/No, OK for OK/Cancel. Any other result, including closing the dialog,
            // gives false.
            return TaskDialog.Show(
                this,
                title,
                content,
                isYesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question
            ) == (isYesNo ? DialogResult.Yes : DialogResult.OK);
        }

        ///<summary>
        ///显示一个判断信息,需要用户点击“是”，“否”或“取消”
        ///</summary>
        ///<param name="content">提示内容</param>
        ///<returns>选择“是”返回DialogResult.Yes, 选择“否”返回DialogResult.No, 选择“取消”返回DialogResult.Cancel</returns>
        public static DialogResult QuestionWithCancel(string content)
        {
            // Static, so it needs no form instance. Unlike the instance helpers, it shows the
            // dialog without passing an owner.
            return QuestionWithCancel(SR.OK, content);
        }

        ///<summary>
        ///显示一个判断信息,需要用户点击“是”，“否”或“取消”
        ///</summary>
        ///<param name="content">提示内容</param>
        ///<param name="param">格式化消息</param>
        ///<returns>选择“是”返回DialogResult.Yes, 选择“否”返回DialogResult.No, 选择“取消”返回DialogResult.Cancel</returns>
        public static DialogResult QuestionWithCancel(string content, params object[] param)
        {
            // Takes object arguments rather than strings. A call with exactly two strings binds to
            // the (title, content) overload instead of this one.
            return QuestionWithCancel(SR.OK, string.Format(content, param));
        }

        ///<summary>
        ///显示一个判断信息,需要用户点击“是”，“否”或“取消”
        ///</summary>
        ///<param name="title">对话框的标题</param>
        ///<param name="content">提示内容</param>
        ///<returns>选择“是”返回DialogResult.Yes, 选择“否”返回DialogResult.No, 选择“取消”返回DialogResult.Cancel</returns>
        public static DialogResult QuestionWithCancel(string title, string content)
        {
            // Returns the raw DialogResult so callers can tell Yes, No and Cancel apart.
            return TaskDialog.Show(
                title,
                content,
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question
            );
        }

        ///<summary>
        ///显示一个判断信息,需要用户点击“是”，“否”或“取消”
        ///</summary>
        ///<param name="title">对话框的标题</param>
        ///<param name="content">提示内容</param>
        ///<param name="param">格式化消息</param>
        ///<returns>选择“是”返回DialogResult.Yes, 选择“否”返回DialogResult.No, 选择“取消”返回DialogResult.Cancel</returns>
        public static DialogResult QuestionWithCancel(string title, string content, params object[] param)
        {
            return QuestionWithCancel(title, string.Format(content, param));
        }

        #endregion
        #region 快速重试方法

        ///<summary>
        ///显示一个重试的消息(标题格式[错误])
        ///</summary>
        ///<param name="content">提示的内容</param>
        ///<returns>选择"重试"返回true,选择取消或点击X时返回false</returns>
        public bool RetryError(string content)
        {
            // The RetryError forms use the warning icon and SR.Retry as the default title. They
            // return true only for the Retry result, so Cancel and closing the dialog both give
            // false.
            return TaskDialog.Show(
                this,
                SR.Retry,
                content,
                MessageBoxButtons.RetryCancel,
                MessageBoxIcon.Warning
            ) == DialogResult.Retry;
        }

        /// <summary>
        /// 显示一个重试的消息(标题格式[错误])
        /// </summary>
        /// <param name="content">提示内容</param>
        /// <param name="param">格式化消息</param>
        /// <returns>选择"重试"返回true,选择取消或点击X时返回false</returns>
        public bool RetryError(string content, params object[] param)
        {
            // Formats the content before showing; buttons, icon and result test match the
            // single-argument form.
            return TaskDialog.Show(
                this,
                SR.Retry,
                string.Format(content, param),
                MessageBoxButtons.RetryCancel,
                MessageBoxIcon.Warning
            ) == DialogResult.Retry;
        }

        ///<summary>
        ///显示一个重试的消息,可自定义标题
        ///</summary>
        ///<param name="title">对话框的标题</param>
        ///<param name="content">提示的内容</param>
        ///<returns>选择"重试"返回true,选择取消或点击X时返回false</returns>
        public bool RetryError(string title, string content)
        {
            // With two strings this overload wins over the params one, so the first string is
            // taken as the title.
            return TaskDialog.Show(
                this,
                title, 
                content, 
                MessageBoxButtons.RetryCancel,
                MessageBoxIcon.Warning) == DialogResult.Retry;
        }

        ///<summary>
        ///显示一个重试的消息,可自定义标题
        ///</summary>
        ///<param name="title">对话框的标题</param>
        ///<param name="content">提示的内容</param>
        ///<param name="param">格式化消息</param>
        ///<returns>选择"重试"返回true,选择取消或点击X时返回false</returns>
        public bool RetryError(string title, string content, params object[] param)
        {
            return TaskDialog.Show(
                this,
                title,
                string.Format(content, param),
                MessageBoxButtons.RetryCancel,
                MessageBoxIcon.Warning
            ) == DialogResult.Retry;
        }

        ///<summary>
        ///显示一个重试的消息(标题格式[错误])
        ///</summary>
        ///<param name="content">提示的内容</param>
        ///<returns>选择"重试"返回true,选择取消或点击X时返回false</returns>
        public bool RetryCommon(string content)
        {
            // RetryCommon mirrors RetryError but shows the question icon instead of the warning
            // icon.
            return TaskDialog.Show(
                this,
                SR.Retry,
                content, 
                MessageBoxButtons.RetryCancel,
                MessageBoxIcon.Question
            ) == DialogResult.Retry;
        }

        ///<summary>
        ///显示一个重试的消息(标题格式[错误])
        ///</summary>
        ///<param name="content">提示的内容</param>
        ///<param name="param">格式化消息</param>
        ///<returns>选择"重试"返回true,选择取消或点击X时返回false</returns>
        public bool RetryCommon(string title, string content, params object[] param)
        {
            // Takes an explicit title; only the content is formatted with param.
            return TaskDialog.Show(
                this,
                title, 
                string.Format(content, param),
                MessageBoxButtons.RetryCancel, 
                MessageBoxIcon.Question
            ) == DialogResult.Retry;
        }

        ///<summary>
        ///显示一个重试的消息,可自定义标题
        ///</summary>
        ///<param name="title">对话框的标题</param>
        ///<param name="content">提示的内容</param>
        ///<returns>选择"重试"返回true,选择取消或点击X时返回false</returns>
        public bool RetryCommon(string title, string content)
        {
            return TaskDialog.Show(
                this,
                title,
                content,
                MessageBoxButtons.RetryCancel,
                MessageBoxIcon.Question
            ) == DialogResult.Retry;
        }
        #endregion

        #region 窗体动画

        /// <summary>
        /// Assigned only by a successful EnableFadeAnimation call and null until then.
        /// </summary>
        public FadeEffectComponent FadeEffectObj { get; private set; }
        public event EventHandler FadeInComplete;

        /// <summary>
        /// Called from the fade component's FadeFinished handler when the finished direction is In.
        /// </summary>
        public virtual void OnFadeInComplete()
        {
            if (FadeInComplete != null)
            {
                FadeInComplete(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 启用淡入淡出动画，启用之前必须先禁用Dwm相关动画，否则无法使用
        /// </summary>
        /// <returns>若原本Dwm动画为禁用状态则返回true，否则返回false</returns>
        public bool EnableFadeAnimation()
        {
            // When DwmHelper.CanDwmEnabled is true, no fade component is created and false is
            // returned, leaving FadeEffectObj as it was.
            if (DwmHelper.CanDwmEnabled)
                return false;

            // Each successful call builds a new component tied to this form, with both fade in and
            // fade out on, and replaces FadeEffectObj.
            FadeEffectObj = new FadeEffectComponent
            {
                ParentForm = this,
                FadeInEnabled = true,
                FadeOutEnabled = true
            };

            FadeEffectObj.FadeFinished +=
                (s, e) =>
                {
                    // Fade-out completion is not forwarded; only the In direction raises
                    // FadeInComplete.
                    if (e.Direct == AnimationDirect.In)
                        OnFadeInComplete();
                };

            return true;
        }

        #endregion

        #region 透明使用
        /// <summary>
        /// Because &amp;&amp; short-circuits, DwmIsCompositionEnabled is only called when the OS
        /// major version is 6 or higher. Returns false and changes nothing when either test fails.
        /// </summary>
        protected bool ApplyAero()
        {
            //只有Vista及以上版本才能开启Aero效果
            if (Environment.OSVersion.Version.Major >= 6 &&
                UnsafeNativeMethods.DwmApi.DwmIsCompositionEnabled())
            {
                var margins = new UnsafeNativeMethods.MARGINS(-1, 0, 0, 0);
                // Extends the DWM frame using the margins built above, then switches the
                // background to the transparency color.
                DwmHelper.DwmExtendFrameIntoClientArea(Handle, margins);
                // Giving BackColor and TransparencyKey the same color makes the background paint
                // in the key color, which the form renders transparent so the extended frame shows
                // through. Anything else drawn in that exact color becomes transparent too.
                BackColor = TransparencyKey = AeroColor;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Subclasses override this to choose another key color when Magenta occurs in their own
        /// content.
        /// </summary>
        protected virtual Color AeroColor
        {
            get { return Color.Magenta; }
        }

        #endregion

        #region 动画尺寸变化

        /// <summary>
        /// Defaults in milliseconds: a one-second run ticking every 20 ms gives about 50 size
        /// updates.
        /// </summary>
        private const int DEFAULTTIMELENGTH = 1000;
        private const int DEFAULTINTERVAL = 20;

        private ITweenPositionAlgorithm _windowSizeAnimationTweenMethod;

        /// <summary>
        /// 获取或设置动画变化的方式
        /// </summary>
        public ITweenPositionAlgorithm WindowSizeAnimationTweenMethod
        {
            // Created on first read. Assigning null makes the next read create a fresh
            // BounceTweenPositionAlgorithm.
            get { return _windowSizeAnimationTweenMethod ?? (_windowSizeAnimationTweenMethod = new BounceTweenPositionAlgorithm()); }
            set
            {
                _windowSizeAnimationTweenMethod = value;
            }
        }

        private Timer _windowSizeTimer;
        /// <summary>
        /// Built on first use with the stored interval and a single Tick handler. The handler reads
        /// _windowSizeAnimationBegin.Value, so the timer may only be enabled after AnimationBy has
        /// stored a start time.
        /// </summary>
        private Timer WindowSizeTimer
        {
            get
            {
                if (_windowSizeTimer == null)
                {
                    _windowSizeTimer = new Timer { Interval = WindowSizeAnimationInterval };
                    _windowSizeTimer.Tick += (s, e) =>
                    {
                        // Elapsed time is in 100 ns ticks, so dividing by TicksPerMillisecond
                        // gives milliseconds, and dividing by the total length gives the fraction
                        // of the run. 500 ms into a 1000 ms animation passes 0.5 to the tween method.
                        var progress =
                            WindowSizeAnimationTweenMethod.GetPosition(
                                (DateTime.Now.Ticks - _windowSizeAnimationBegin.Value.Ticks) / (double)TimeSpan.TicksPerMillisecond / WindowSizeAnimationTimeLength);
                        // The run ends only when the tween output passes 0.995, not when the
                        // elapsed time reaches the length. At that point the size snaps to the
                        // exact target, because the truncating branch below could stop short, for
                        // example 0.995 times a delta of 200 gives 199.
                        if (progress > 0.995)
                        {
                            Size = new Size(_windowSizeAnimationInitialW + _windowSizeAnimationWidth, _windowSizeAnimationInitialH + _windowSizeAnimationHeight);
                            OnSizeAnimationEnd();
                        }
                        else
                        {
                            // Intermediate sizes truncate toward zero. With a start width of 400,
                            // a delta of 200 and progress 0.5, the width becomes 500; with a delta
                            // of -200 it becomes 300. Height is computed the same way.
                            Size = new Size(_windowSizeAnimationInitialW + (int)(progress * _windowSizeAnimationWidth), (int)(_windowSizeAnimationHeight * progress) + _windowSizeAnimationInitialH);
                        }
                    };
                }

                return _windowSizeTimer;
            }
        }

        /// <summary>
        /// 获取或设置窗体变化动画的播放总时长(单位：毫秒)
        /// </summary>
        [DefaultValue(DEFAULTTIMELENGTH)]
        public int WindowSizeAnimationTimeLength { get; set; }

        /// <summary>
        /// 获取或设置窗体变化动画的播放间隔(单位：毫秒)
        /// </summary>
        [DefaultValue(DEFAULTINTERVAL)]
        public int WindowSizeAnimationInterval
        {
            get
            {
                // Once the timer exists, reads its live interval; before that, the stored value.
                return _windowSizeTimer == null ? _windowSizeAnimationInterval : _windowSizeTimer.Interval;
            }
            set
            {
                // Stores the value and, if the timer already exists, also writes it to the timer,
                // so a change made during a run reaches the running timer.
                _windowSizeAnimationInterval = value;
                if (_windowSizeTimer != null)
                    _windowSizeTimer.Interval = value;
            }
        }

        /// <summary>
        /// Start size and requested delta captured by AnimationBy. The Tick handler computes every
        /// frame from these, so they stay fixed for the whole run.
        /// </summary>
        private int _windowSizeAnimationInitialH;
        private int _windowSizeAnimationInitialW;
        private int _windowSizeAnimationHeight;
        private int _windowSizeAnimationWidth;
        /// <summary>
        /// Null whenever no run is active: set by AnimationBy and cleared by OnSizeAnimationEnd.
        /// </summary>
        private DateTime? _windowSizeAnimationBegin;
        private int _windowSizeAnimationInterval;

        /// <summary>
        /// 当窗体动画开始时产生
        /// </summary>
        public event EventHandler SizeAnimationBegin;

        /// <summary>
        /// 当窗体动画结束时产生
        /// </summary>
        public event EventHandler SizeAnimationEnd;

        /// <summary>
        /// Enables the timer before raising SizeAnimationBegin, so an override that skips the base
        /// call starts no animation.
        /// </summary>
        public virtual void OnSizeAnimationBegin()
        {
            WindowSizeTimer.Enabled = true;
            var handler = SizeAnimationBegin;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stops the timer and clears the start time before raising SizeAnimationEnd. A handler may
        /// therefore start another run at once, because AnimationBy then sees the timer disabled.
        /// </summary>
        public void OnSizeAnimationEnd()
        {
            WindowSizeTimer.Enabled = false;
            _windowSizeAnimationBegin = null;
            var handler = SizeAnimationEnd;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// 开始尺寸变化的动画到指定尺寸。
        /// </summary>
        /// <param name="width">需要变化到的绝对宽度</param>
        /// <param name="height">需要变化到的绝对高度</param>
        public void AnimationTo(int width, int height)
        {
            // Converts the target into deltas from the current size; a 300-wide form asked for
            // width 500 gets a width delta of 200.
            AnimationBy(width - Width, height - Height);
        }

        /// <summary>
        /// 开始尺寸变化的动画，变化size指定的相对宽高差后的尺寸。
        /// </summary>
        /// <param name="width">需要变化相对宽度差，注意宽度小于0时是变小而不是变大</param>
        /// <param name="height">需要变化相对高度差，注意高度小于0时是变小而不是变大</param>
        public void AnimationBy(int width, int height)
        {
            // A call during an active run is ignored rather than restarting it. A zero delta in
            // both directions does nothing and raises no events.
            if (WindowSizeTimer.Enabled || (width == 0 && height == 0)) return;
            _windowSizeAnimationInitialH = Height;
            _windowSizeAnimationInitialW = Width;
            _windowSizeAnimationHeight = height;
            _windowSizeAnimationWidth = width;
            // The start time is stored before the timer is enabled, because the first Tick reads
            // it.
            _windowSizeAnimationBegin = DateTime.Now;
            OnSizeAnimationBegin();
        }
        #endregion

        #region 单实例调用
        /// <summary>
        /// WndProc only looks at WM_COPYDATA messages while this is true.
        /// </summary>
        public bool IsSingleProcessHandler { get; set; }

        public event EventHandler<SingleInstanceBroadCastEventArgs> SingleInstanceBroadCastReceived;

        protected virtual void OnSingleInstanceBroadCastReceived(SingleInstanceBroadCastEventArgs ea)
        {
            if (SingleInstanceBroadCastReceived == null)
                return;
            SingleInstanceBroadCastReceived(this, ea);
        }

        protected override void WndProc(ref Message m)
        {
            if (IsSingleProcessHandler)
            {
                //WM_COPYDATA
                if (m.Msg == 0x4A)
                {
                    int packedIndex;
                    byte[] message;
                    // ManagedApi.ReceivCopyData fills packedIndex and the payload bytes from the
                    // message.
                    ManagedApi.ReceivCopyData(ref m, out packedIndex, out message);

                    // Messages carrying any other index raise nothing and go straight to default
                    // handling.
                    if (packedIndex == 61167)
                    {
                        // Decodes the payload as UTF-16 (Encoding.Unicode) and passes it on as the
                        // command line text.
                        var ea = new SingleInstanceBroadCastEventArgs(Encoding.Unicode.GetString(message));
                        OnSingleInstanceBroadCastReceived(ea);
                    }
                }
            }

            // Runs for every message, handled WM_COPYDATA included, so the base form still
            // processes it.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Carries the decoded command line text to SingleInstanceBroadCastReceived handlers.
        /// </summary>
        public class SingleInstanceBroadCastEventArgs : EventArgs
        {
            public string CommandLine { get; set; }

            public SingleInstanceBroadCastEventArgs(string commandLine)
            {
                this.CommandLine = commandLine;
            }
        }
        #endregion

        #region 启用文件释放
        /// <summary>
        /// While either drop flag is set, the getter reports true and the setter cannot switch
        /// dropping off; with both flags clear it behaves like the base property.
        /// </summary>
        public override bool AllowDrop
        {
            get
            {
                if (_enableDropFile | _enableDropFolder)
                    return true;
                return base.AllowDrop;
            }
            set
            {
                base.AllowDrop = value | _enableDropFolder | _enableDropFile;
            }
        }
        /// <summary>
        /// Effect offered in OnDragEnter. It applies only when the drag source's AllowedEffect
        /// shares at least one flag with it.
        /// </summary>
        [Category("Behavior")]
        [InternalSRDisplayName("PN_Common_DefaultDragEffects")]
        [SRDescription("PD_Common_DefaultDragEffects")]
        public DragDropEffects DefaultDragEffects
        {
            get { return _defaultDragEffects; }
            set { _defaultDragEffects = value; }
        }

        public event EventHandler<FileSystemDropEventArgs> FileSystemDroped;

        [Category("Behavior")]
        [InternalSRDisplayName("PN_Common_EnableDropFile")]
        [SRDescription("PD_Common_EnableDropFile")]
        public bool EnableDropFile
        {
            get { return _enableDropFile; }
            set
            {
                // Skips redundant assignments, so AllowDrop is recomputed only on a real change.
                if (_enableDropFile == value)
                    return;
                _enableDropFile = value;
                // Recomputes AllowDrop. Turning both flags off sets AllowDrop to false, even if it
                // had been set to true directly before.
                RefreshDropStatus();

            }
        }
        [Category("Behavior")]
        [InternalSRDisplayName("PN_Common_EnableDropFolder")]
        [SRDescription("PD_Common_EnableDropFolder")]
        public bool EnableDropFolder
        {
            get { return _enableDropFolder; }
            set
            {
                if (_enableDropFolder == value)
                    return;
                _enableDropFolder = value;
                // Same recomputation as EnableDropFile; either flag alone keeps AllowDrop true.
                RefreshDropStatus();
            }
        }

        [Category("Behavior")]
        [InternalSRDisplayName("PN_Common_EnableFileType")]
        [SRDescription("PD_Common_EnableFileType")]
        public string[] EnableFileType
        {
            get
            {
                // Returns a new array, so editing it leaves the filter unchanged; returns null
                // when no filter is set.
                var eft = _enableFileTypes;
                return eft == null ? null : eft.ToArray();
            }
            set
            {
                // Builds a set that ignores case, so entries differing only in case collapse into
                // one; null clears the filter.
                _enableFileTypes = value == null ? null : value.ToHashSet(StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Exposes the live set without copying and is hidden from designer serialization. A set
        /// assigned here keeps whatever comparer it was built with, unlike one built by the
        /// EnableFileType setter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HashSet<string> EnableFileTypeSet { get { return _enableFileTypes; } set { _enableFileTypes = value; } }

        private bool _enableDropFile;
        private bool _enableDropFolder;
        private HashSet<string> _enableFileTypes;
        /// <summary>
        /// Copy unless changed.
        /// </summary>
        private DragDropEffects _defaultDragEffects = DragDropEffects.Copy;

        private void RefreshDropStatus()
        {
            // Goes through the overridden AllowDrop setter, which ORs the flags in again.
            AllowDrop = _enableDropFile | _enableDropFolder;
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // Base runs first, so DragEnter handlers see the event before this code, and any
            // Effect they set stays in place when the checks below fail.
            base.OnDragEnter(drgevent);
            var dataObj = drgevent.Data as DataObject;
            if (dataObj == null)
                return;

            // Sets the effect only when dropping is enabled, the data holds a file drop list, at
            // least one item survives the folder, file and type filter, and the source allows the
            // default effect. For example, a source allowing Copy|Move with the default Copy
            // yields Copy.
            if (
                (_enableDropFile | _enableDropFolder) &&
                dataObj.ContainsFileDropList() &&
                dataObj.GetAvailableFileItem(_enableDropFolder, _enableDropFile, _enableFileTypes).ToArray().Length != 0
                && ((drgevent.AllowedEffect & DefaultDragEffects) != 0)
                )
            {
                drgevent.Effect = DefaultDragEffects;
            }
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // Base runs first, so DragDrop subscribers run before FileSystemDroped is raised.
            base.OnDragDrop(drgevent);
            var dataObj = drgevent.Data as DataObject;
            if (dataObj == null)
                return;
            if ((_enableDropFile | _enableDropFolder) && dataObj.ContainsFileDropList())
            {
                // Applies the same filter as OnDragEnter to the dropped data, so the event
                // receives only accepted paths.
                var paths =
                    dataObj
                    .GetAvailableFileItem(_enableDropFolder, _enableDropFile, _enableFileTypes)
                    .ToArray();

                // Requires a non-empty path list and an Effect sharing a flag with AllowedEffect,
                // so a drop whose Effect is None raises nothing.
                if (paths.Length != 0 && ((drgevent.AllowedEffect & drgevent.Effect) != 0))
                {
                    var ea = new FileSystemDropEventArgs(paths);
                    OnFileSystemDroped(ea);

                }
            }

        }

        /// <summary>
        /// Raises FileSystemDroped; subclasses can override to act on the paths before or instead
        /// of subscribers.
        /// </summary>
        protected virtual void OnFileSystemDroped(FileSystemDropEventArgs ea)
        {
            if (FileSystemDroped == null)
                return;
            FileSystemDroped(this, ea);
        }
        #endregion

    }
}
