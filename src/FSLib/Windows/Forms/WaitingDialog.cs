using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics.Contracts;

namespace FSLib.Windows.Forms
{
    /// <summary>
    /// Окно для долгих процессов с кнопкой отмены
    /// </summary>
    public partial class WaitingDialog : FunctionalForm, IWaitingDialog
    {
        private bool _supportCancel;
        private Action<string> _updateInformationCallback;
        private Action<string> _updateCountCallback;
        private Action<string> _updateTitleCallback;
        private Action<int> _updateProgressCallback;
        private Action<int> _updateProgressMaxCallback;
        private Thread _thread;
        private bool _workQueued;

        /// <summary>
        /// Конструктор
        /// </summary>
        public WaitingDialog()
        {
            InitializeComponent();
            // With fade enabled, the work starts only after the fade-in ends, not on Shown.
            if (EnableFadeAnimation())
                this.FadeInComplete += (s, e) => WaitingDialog_Shown(s, e);
            else
                this.Shown += WaitingDialog_Shown;
            // Indeterminate until the task reports a value through SetProgress.
            pbProgress.Style = ProgressBarStyle.Marquee;
            // Set through the property so the compact layout and hidden button are applied.
            SupportCancel = false;
        }

        private void WaitingDialog_Shown(object sender, EventArgs e)
        {
            // WorkerCallback must be set before the dialog is shown.
            if (WorkerCallback == null)
                throw new InvalidOperationException();
            // The flags and the cancel button are reset each time the dialog is shown, so results
            // from an earlier run do not carry over.
            IsCompleted = IsCancelled = IsError = CancelRequested = false;
            btnCancel.Enabled = true;
            _workQueued = true;
            ThreadPool.QueueUserWorkItem(RunWorkCore);   
        }


        /// <summary>
        /// Рабочий метод для запуска в фоне
        /// </summary>
        public Action<object, IWaitingDialog> WorkerCallback { get; set; }

        /// <summary>
        /// Исходные данные, добавленные перед запуском
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Результирующие данные. Устанавливаются из рабочего метода.
        /// </summary>
        public object ResultData { get; set; }

        /// <summary>
        /// True если поток выполнился уcпешно, Если поток отменен или завершился с ошибкой, то False 
        /// </summary>
        public bool IsCompleted { get; private set; }

        /// <summary>
        /// True если поток отменен
        /// </summary>
        public bool IsCancelled { get; private set; }

        /// <summary>
        /// Значение True позволяет отменять операцию другого потока.
        /// Значение False - будет аварийно закрыт.
        /// </summary>
        public bool CancelProcessInThread { get; set; }


        /// <summary>
        /// True если отмена потока была запрошена пользователем, но не выполнена.
        /// </summary>
        public bool CancelRequested { get; private set; }

        /// <summary>
        /// True если произошла ошибка
        /// </summary>
        public bool IsError { get; private set; }

        /// <summary>
        /// True если поддерживается кнопка "Отмена"
        /// </summary>
        public bool SupportCancel
        {
            get { return _supportCancel; }
            set
            {
                _supportCancel = value;
                // The extra 29 pixels (155 vs 126) hold the cancel button row.
                this.Size = value ? new System.Drawing.Size(407, 155) : new System.Drawing.Size(407, 126);
                this.ControlBox = value;
                // Esc triggers btnCancel only when cancelling is supported.
                this.CancelButton = value ? btnCancel : null;
                // Setting CancelButton gives the button DialogResult.Cancel, so a click would also
                // close the form and ask RequireCancel a second time; the click handler alone does it.
                btnCancel.DialogResult = DialogResult.None;
                label1.Visible = btnCancel.Visible = value;
            }
        }

        /// <summary>
        /// Событие успешного выполнения потока
        /// </summary>
        public event EventHandler WorkerComplete;

        /// <summary>
        /// Возникшая во время работы потока ошибка
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Вызов события завершения работы потока
        /// </summary>
        public virtual void OnWorkerComplete()
        {
            if (WorkerComplete != null)
                WorkerComplete(this, EventArgs.Empty);
        }

        /// <summary>
        /// Событие отмены работы потока
        /// </summary>
        public event EventHandler WorkerCancel;

        /// <summary>
        /// Вызов события отмены работы потока
        /// </summary>
        public virtual void OnWorkerCancel()
        {
            if (WorkerCancel != null)
                WorkerCancel(this, EventArgs.Empty);
        }

        /// <summary>
        /// Событие работы потока с ошибкой
        /// </summary>
        public event EventHandler<ErrorEventArgs> WorkerError;

        /// <summary>
        /// Вызов события при работе потока с ошибкой
        /// </summary>
        /// <param name="ex">Ошибка</param>
        public virtual void OnWorkerError(Exception ex)
        {
            if (WorkerError != null)
                WorkerError(this, new ErrorEventArgs(ex));
        }

        /// <summary>
        /// Событие при запросе отмены операции
        /// </summary>
        public event EventHandler<RequireCancelEventArgs> RequireCancel;

        /// <summary>
        /// Вызов события при запросе отмены операции
        /// </summary>
        /// <returns>false если операция не должна быть отменена</returns>
        public virtual bool OnRequireCancel()
        {
            RequireCancelEventArgs e = new RequireCancelEventArgs();
            if (RequireCancel != null)
                RequireCancel(this, e);
            // The result is whatever the handlers leave in CancelAccpted. With no handler, the
            // args' initial value decides.
            return e.CancelAccpted;
        }


        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The title-bar close and Esc go through the same cancel rules as the button. A
            // refusal cancels the close.
            if (!InternalRequireCancel()) e.Cancel = true; else base.OnClosing(e);
        }



        #region IWaitingDialog Members


        /// <summary>
        /// Установка информационной строки
        /// </summary>
        /// <param name="text">текст</param>
        public void SetInformation(string text)
        {
            if (InvokeRequired)
            {
                // The delegate is created once and reused. Invoke blocks the worker until the
                // label is updated.
                if (_updateInformationCallback == null)
                    _updateInformationCallback = SetInformation;
                Invoke(_updateInformationCallback, text);
            }
            else
                lblMessage.Text = text;
        }


        public void SetCount(string text)
        {
            if (InvokeRequired)
            {
                if (_updateCountCallback == null)
                    _updateCountCallback = SetCount;
                Invoke(_updateCountCallback, text);
            }
            else
                lblCount.Text = text;
        }

        /// <summary>
        /// Установка заголовка
        /// </summary>
        /// <param name="text">текст</param>
        public void SetTitle(string text)
        {
            if (InvokeRequired)
            {
                if (_updateTitleCallback == null)
                    _updateTitleCallback = SetTitle;
                Invoke(_updateTitleCallback, text);
            }
            else
                Text = text;
        }

        /// <summary>
        /// Установка текущего значения полосы прогресса
        /// </summary>
        /// <param name="value">значение -1 включает неопределённый прогресс</param>
        public void SetProgress(int value)
        {
            if (InvokeRequired)
            {
                if (_updateProgressCallback == null)
                    _updateProgressCallback = SetProgress;
                Invoke(_updateProgressCallback, value);
            }
            else
            {
                if (value == -1)
                    pbProgress.Style = ProgressBarStyle.Marquee;
                else
                {
                    // Out-of-range values are clamped rather than thrown. For example, with
                    // Maximum 100, 150 becomes 100 and -5 becomes 0.
                    if (value < 0) value = 0;
                    else
                        if (value > pbProgress.Maximum) value = pbProgress.Maximum;
                    // Any non-negative value, including 0, leaves marquee mode.
                    pbProgress.Style = ProgressBarStyle.Continuous;
                    pbProgress.Value = value;
                }
            }
        }

        /// <summary>
        /// Установка максимального значения полосы прогресса
        /// </summary>
        /// <param name="value"> значение -1 включает неопределённый прогресс</param>
        public void SetProgressMax(int value)
        {
            if (InvokeRequired)
            {
                if (_updateProgressMaxCallback == null)
                    _updateProgressMaxCallback = SetProgressMax;
                Invoke(_updateProgressMaxCallback, value);
            }
            else
            {
                // Only -1 switches to marquee. Any other value changes Maximum but keeps the
                // current style until SetProgress is called.
                if (value == -1)
                    pbProgress.Style = ProgressBarStyle.Marquee;
                else
                    pbProgress.Maximum = value;
            }
        }

        #endregion

        private bool InternalRequireCancel()
        {
            // A task that has finished or was never queued never blocks closing.
            if (!_workQueued || IsCancelled || IsCompleted || IsError) return true;
            // A queued or running task without cancel support keeps the window open.
            if ((_thread == null || _thread.IsAlive) && !SupportCancel) return false;
            if (OnRequireCancel())
            {
                // Disabled so the user cannot repeat a cancel that is already accepted.
                btnCancel.Enabled = false;
                if (_thread == null || _thread.IsAlive)
                {
                    // With CancelProcessInThread the callback must poll CancelRequested and
                    // return. Otherwise the abort surfaces as ThreadAbortException in RunWorkCore;
                    // a queued task has no thread to abort yet, so it is marked as cancelled.
                    // Either way the window stays open until RunWorkCore closes it.
                    if (CancelProcessInThread || _thread == null) CancelRequested = true; else _thread.Abort();
                    return false;
                }
                else
                {
                    // The thread ended between the checks, so the close goes ahead as a normal
                    // completion.
                    IsCompleted = true;
                    return true;
                }
            }
            else
                return false;
        }

        private void RunWorkCore(object data)
        {
            // Until the pool thread reaches this line, _thread is null, and a close request in that
            // gap is handled as one for a running task.
            _thread = Thread.CurrentThread;
            try
            {
                WorkerCallback(Data, this);
            }
            catch (ThreadAbortException)
            {
                // An abort comes only from a user cancel, so it is reported as cancellation with
                // no exception kept.
                Exception = null;
                IsCancelled = true;
            }
            catch (Exception e)
            {
                Exception = e;
                IsError = true;
            }
            finally
            {
                // A cooperative cancel counts as cancelled even when the callback returns
                // normally. An error still wins, because RunWorkComplete checks IsError first.
                IsCancelled |= CancelRequested;
                IsCompleted = !IsError && !IsCancelled;
                // The flags are set before the final Close, so InternalRequireCancel lets the
                // window close.
                _thread = null;
                // Invoke moves completion to the UI thread and blocks this pool thread until the
                // events have run and Close has been called.
                this.Invoke(new Action(RunWorkComplete));
            }
        }

        private void RunWorkComplete()
        {
            if (IsError)
                OnWorkerError(this.Exception);
            else
                if (IsCancelled)
                    OnWorkerCancel();
                else
                    OnWorkerComplete();
            Close();
        }


        #region Accessors

        public string Information
        {
            get { return lblMessage.Text; }
            set { SetInformation(value); }
        }

        public string CountText
        {
            get { return lblCount.Text; }
            set { SetCount(value); }
        }

        public string Title
        {
            get { return Text; }
            set { SetTitle(value); }
        }

        public int Progress
        {
            get { return pbProgress.Value; }
            set { SetProgress(value); }
        }

        public int ProgressMax
        {
            // Mirrors SetProgressMax: -1 means indeterminate.
            get { return pbProgress.Style == ProgressBarStyle.Marquee ? -1 : pbProgress.Maximum; }
            set { SetProgressMax(value); }
        }     
        #endregion

        private void btnCancel_Click(object sender, EventArgs e)
        {
            InternalRequireCancel();
        }

    }
}
