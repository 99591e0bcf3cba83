using System;
using System.ComponentModel;

namespace FSLib.Windows.Controls
{
    /// <summary>
    /// 纵向的步骤导航
    /// </summary>
    public class VerticalNavigation
    {
        /// <summary>
        /// -1 means no step is current; the setter accepts any value, so callers must keep it
        /// within Steps.
        /// </summary>
        int _currentStepIndex = -1;

        public VerticalNavigation()
        {
            Steps = new BindingList<NavigationStep>();
            // BindingList reports additions, removals and resets. It reports item edits only for
            // items that implement INotifyPropertyChanged, which NavigationStep does not, so
            // renaming a step raises no Changed event.
            Steps.ListChanged += (s, e) => OnChanged();
        }

        /// <summary>
        /// 步骤列表
        /// </summary>
        public BindingList<NavigationStep> Steps { get; private set; }

        /// <summary>
        /// 当前步骤的索引
        /// </summary>
        public int CurrentStepIndex
        {
            get { return _currentStepIndex; }
            set
            {
                // Assigning the same index again raises no event.
                if (_currentStepIndex == value)
                    return;
                _currentStepIndex = value;
                OnChanged();
            }
        }

        /// <summary>
        /// 步骤或当前步骤变化时产生
        /// </summary>
        public event EventHandler Changed;

        protected virtual void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
