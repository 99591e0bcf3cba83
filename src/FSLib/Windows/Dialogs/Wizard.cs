/*
 * Hosts an ordered list of IWizard step pages and shows one at a time in the right-hand body
 * panel. AddStep registers pages, and the CurrentStepIndex setter does every page change. It asks
 * the outgoing page whether it may leave, stores the page's GoPrev/GoNext result in PageData, and
 * passes that to the incoming page's ShowFrom method. It then refreshes the buttons, footer, title
 * and left navigation. Button clicks and page events all route through that setter or through
 * Finish and Cancel, which notify every step and close the form with a DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FSLib.Windows.Components;
using FSLib.Windows.Controls;
using FSLib.Windows.Properties;

namespace FSLib.Windows.Dialogs
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Navigation order is list order, and CurrentStepIndex indexes into this list; StepManager
        /// hands out this same list.
        /// </summary>
        List<IWizard> _steps;
        /// <summary>
        /// -1 means no page has been shown yet; the setter compares new values against this to tell
        /// the direction of a move.
        /// </summary>
        int _currentStepIndex;

        public Wizard()
        {
            InitializeComponent();
            _steps = new List<IWizard>();
            _currentStepIndex = -1;
            // Steps must be added before Load to be shown automatically. If no steps exist, all
            // three buttons are disabled instead.
            this.Load += (s, e) =>
            {
                Text = AppText;
                // Skips auto-showing when a page was already placed, for example by setting
                // CurrentStepIndex before the form loaded.
                if (bodySpliter.Panel2.Controls.Count == 0 && _steps.Count > 0)
                {
                    this.CurrentStepIndex = 0;
                }
                else if (_steps.Count == 0)
                {
                    btnNext.Enabled = btnPrev.Enabled = btnCancel.Enabled = false;
                }
            };
            btnCancel.Click += (s, e) =>
            {
                this.Cancel();
            };
            // At the first step this asks for -1, which the setter rejects, so nothing happens.
            btnPrev.Click += (s, e) => { this.CurrentStepIndex--; };
            btnNext.Click += (s, e) =>
            {
                // On the last step the Next button finishes the wizard instead of moving.
                if (CurrentStepIndex < _steps.Count - 1)
                {
                    CurrentStepIndex++;
                }
                else
                {
                    Finish();
                }
            };
        }
        [System.ComponentModel.Description("左侧背景图像"), System.ComponentModel.DisplayName("左侧背景图像")]
        public Image LeftImage
        {
            get { return leftNav.BackgroundImage; }
            set { leftNav.BackgroundImage = value; }
        }
        [System.ComponentModel.Description("左侧背景图像布局方式"), System.ComponentModel.DisplayName("左侧背景图像布局方式")]
        public ImageLayout LeftImageLayout
        {
            get { return leftNav.BackgroundImageLayout; }
            set { leftNav.BackgroundImageLayout = value; }
        }
        [System.ComponentModel.Description("标题信息"), System.ComponentModel.DisplayName("标题信息")]
        public string AppText { get; set; }

        #region 显示 隐藏 页眉 页脚
        [System.ComponentModel.Description("切换是否显示头部横幅"), System.ComponentModel.DisplayName("是否显示头部横幅")]
        public virtual bool ShowHeader
        {
            get { return !mainSpliter.Panel1Collapsed; }
            set
            {
                // Returning early keeps the form from being resized twice for the same state.
                if (mainSpliter.Panel1Collapsed == !value)
                {
                    return;
                }
                mainSpliter.Panel1Collapsed = !value;
                if (value)
                {
                    // The form grows or shrinks by the header height so the body keeps its size; a
                    // 55-pixel header adds or removes 55 pixels of form height.
                    this.Size = new Size(this.Size.Width, this.Size.Height + mainSpliter.SplitterDistance);
                }
                else
                {
                    this.Size = new Size(this.Size.Width, this.Size.Height - mainSpliter.SplitterDistance);
                }
            }
        }

        [System.ComponentModel.Description("获得或设置横幅的高度"), System.ComponentModel.DisplayName("横幅的高度")]
        public int HeaderHeight
        {
            get { return mainSpliter.SplitterDistance; }
            set
            {
                int currentSize = mainSpliter.SplitterDistance;
                if (currentSize == value)
                {
                    return;
                }
                mainSpliter.SplitterDistance = value;
                // The form height follows the change: going from 55 to 80 makes the form 25 pixels
                // taller.
                Size = new Size(this.Width, this.Height + (value - currentSize));
            }
        }
        [System.ComponentModel.Description("切换是否显示左侧导航"), System.ComponentModel.DisplayName("是否显示左侧导航")]
        public bool ShowNavigation
        {
            get { return !bodySpliter.Panel1Collapsed; }
            set { bodySpliter.Panel1Collapsed = !value; }
        }
        [System.ComponentModel.Description("标题文字"), System.ComponentModel.DisplayName("标题文字")]
        public virtual string HeaderText { get; set; }
        [System.ComponentModel.Description("右下角文字"), System.ComponentModel.DisplayName("右下角文字")]
        public virtual string FooterText { get { return lblFoot.Text; } set { lblFoot.Text = value; } }
        [System.ComponentModel.Description("横幅图像"), System.ComponentModel.DisplayName("横幅图像")]
        public virtual Image HeaderImage { get; set; }
        [System.ComponentModel.Description("副标题"), System.ComponentModel.DisplayName("副标题")]
        public virtual string StepDescription { get; set; }
        #endregion
        [System.ComponentModel.Description("当前的导航对象"), System.ComponentModel.DisplayName("当前的导航对象")]
        public VerticalNavigation Nav { get { return leftNav.Nav; } }
        /// <summary>
        /// Unlike Steps, this returns the live list, so changes affect navigation directly.
        /// </summary>
        protected List<IWizard> StepManager { get { return _steps; } }
        /// <summary>
        /// Rejects null, duplicates and pages that are not Controls. A page adds a navigation entry
        /// only if it has StepInfo. Its change and request events are wired to the handlers below
        /// only when it implements IWizardWithEvents.
        /// </summary>
        public void AddStep(IWizard page)
        {
            if (page == null)
            {
                throw new ArgumentNullException();
            }
            if (_steps.Contains(page))
            {
                throw new ArgumentException("添加的已经在集合中");
            }
            if (!(page is Control))
            {
                throw new ArgumentException("要添加的控件必须是UI控件");
            }
            _steps.Add(page);
            if (page.StepInfo != null)
            {
                leftNav.Nav.Steps.Add(page.StepInfo);
            }
            (page as Control).Dock = System.Windows.Forms.DockStyle.Fill;
            if (page is IWizardWithEvents)
            {
                (page as IWizardWithEvents).CancelEnabledChagned += page_CancelEnabledChagned;
                (page as IWizardWithEvents).NextEnabledChanged += page_NextEnabledChanged;
                (page as IWizardWithEvents).PrevEnabledChanged += page_PrevEnabledChanged;
                (page as IWizardWithEvents).RequestCancel += page_RequestCancel;
                (page as IWizardWithEvents).RequestGoNext += page_RequestGoNext;
                (page as IWizardWithEvents).RequestGoPrev += page_RequestGoPrev;
                (page as IWizardWithEvents).RequestJumpPage += page_RequestJumpPage;
            }
        }
        /// <summary>
        /// Goes through the setter, so an out-of-range destination is ignored.
        /// </summary>
        void page_RequestJumpPage(object sender, PageJumpEventArgs e)
        {
            this.CurrentStepIndex = e.DestinationPageIndex;
        }
        /// <summary>
        /// The guard keeps the request at the first step from reaching the setter.
        /// </summary>
        void page_RequestGoPrev(object sender, EventArgs e)
        {
            if (CurrentStepIndex > 0)
            {
                CurrentStepIndex--;
            }
        }
        /// <summary>
        /// Same rule as the Next button: past the last step this finishes.
        /// </summary>
        void page_RequestGoNext(object sender, EventArgs e)
        {
            if (CurrentStepIndex < _steps.Count - 1)
            {
                CurrentStepIndex++;
            }
            else
            {
                Finish();
            }
        }
        void page_RequestCancel(object sender, EventArgs e)
        {
            Cancel();
        }
        /// <summary>
        /// These handlers set a button from the page that raised the event. They are wired for
        /// every added page, not only the visible one.
        /// </summary>
        void page_PrevEnabledChanged(object sender, EventArgs e)
        {
            IWizard page = sender as IWizard;
            btnPrev.Enabled = page.CheckCanPrev();
        }
        void page_NextEnabledChanged(object sender, EventArgs e)
        {
            IWizard page = sender as IWizard;
            btnNext.Enabled = page.CheckCanNext();
        }
        void page_CancelEnabledChagned(object sender, EventArgs e)
        {
            IWizard page = sender as IWizard;
            btnCancel.Enabled = page.CheckCanCancel();
        }
        /// <summary>
        /// Returns a copy, so editing the array does not change the steps.
        /// </summary>
        public IWizard[] Steps
        {
            get
            {
                return _steps.ToArray();
            }
        }
        /// <summary>
        /// Carries the value returned by the page being left into the next page's ShowFrom call;
        /// after Finish it holds the last page's GoNext result.
        /// </summary>
        public object PageData { get; set; }
        [System.ComponentModel.Browsable(false)]
        public int CurrentStepIndex
        {
            get
            {
                return _currentStepIndex;
            }
            set
            {
                // Negative values are always ignored, and so are values past the last step; with 3
                // steps, 3 is ignored.
                if (value < 0 || _steps.Count != 0 && value > _steps.Count - 1)
                {
                    return;
                }
                if (value == _currentStepIndex)
                {
                    return;
                }
                // The first control in the body panel is treated as the page currently shown.
                if (bodySpliter.Panel2.Controls.Count > 0)
                {
                    IWizard oldPage = bodySpliter.Panel2.Controls[0] as IWizard;
                    if (oldPage != null)
                    {
                        // Permission is checked only for one-step moves. At step 2, going to 1
                        // needs CheckCanPrev, but jumping to 0 asks nothing.
                        if (value == _currentStepIndex - 1 && !oldPage.CheckCanPrev() || value == _currentStepIndex + 1 && !oldPage.CheckCanNext())
                        {
                            return;
                        }
                        // Any lower index, jumps included, calls GoPrev, and any higher index
                        // calls GoNext.
                        PageData = value < _currentStepIndex ? oldPage.GoPrev() : oldPage.GoNext();
                    }
                    bodySpliter.Panel2.Controls.Clear();
                }
                IWizard page = _steps[value];
                bodySpliter.Panel2.Controls.Add(page as Control);
                // This uses the old index, which is still stored. Old 2 to new 1 calls
                // ShowFromNext. The first show, from -1 to 0, counts as coming forward and calls
                // ShowFromPrev.
                if (_currentStepIndex - 1 == value)
                {
                    page.ShowFromNext(PageData);
                }
                else if (_currentStepIndex + 1 == value)
                {
                    page.ShowFromPrev(PageData);
                }
                else
                    page.ShowFromJump(PageData);
                btnCancel.Enabled = page.CheckCanCancel();
                btnNext.Enabled = page.CheckCanNext();
                // Back stays disabled on the first step whatever the page reports.
                btnPrev.Enabled = (value > 0) && page.CheckCanPrev();
                // On the last step the Next button is relabelled and given a check image to show
                // it will finish.
                if (value < _steps.Count - 1)
                {
                    btnNext.Text = "前进";
                    btnNext.Image = Resources.right;
                }
                else
                {
                    btnNext.Text = "完成";
                    btnNext.Image = Resources.check;
                }
                if (!string.IsNullOrEmpty(page.FooterText))
                {
                    lblFoot.Text = page.FooterText;
                }
                else
                {
                    lblFoot.Text = "";
                }
                // The title becomes "AppText - step name" when the step has a name.
                if (page.StepInfo != null && !string.IsNullOrEmpty(page.StepInfo.Name))
                {
                    this.Text = string.Format("{0} - {1}", AppText, page.StepInfo.Name);
                }
                else
                {
                    this.Text = AppText;
                }
                // The index is stored only after the page is shown, so the checks above saw the
                // old value. The navigation control and the event then see the new one.
                _currentStepIndex = value;
                leftNav.Nav.CurrentStepIndex = value;
                OnWizardPageIndexChanged();
            }
        }
        /// <summary>
        /// Needs a page in the body panel. The shown page's GoNext result goes into PageData, then
        /// each step's Finish runs in list order before the form closes with OK.
        /// </summary>
        void Finish()
        {
            this.PageData = (bodySpliter.Panel2.Controls[0] as IWizard).GoNext();
            foreach (IWizard page in _steps)
            {
                page.Finish();
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// Every step is told to cancel, including ones never shown, before the form closes with
        /// Cancel.
        /// </summary>
        void Cancel()
        {
            foreach (IWizard page in _steps)
            {
                page.Cancel();
            }
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        public event EventHandler WizardPageIndexChanged;
        /// <summary>
        /// Raised only at the end of the CurrentStepIndex setter, after the index, buttons and
        /// navigation are updated.
        /// </summary>
        protected virtual void OnWizardPageIndexChanged()
        {
            if (WizardPageIndexChanged != null)
            {
                WizardPageIndexChanged(this, new EventArgs());
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
