namespace FSLib.Windows.Controls
{
    /// <summary>
    /// 导航中的一个步骤
    /// </summary>
    public class NavigationStep
    {
        public NavigationStep(string name)
        {
            Name = name;
        }

        /// <summary>
        /// 步骤名称
        /// </summary>
        public string Name { get; set; }
    }
}
