/*
 * A DescriptionAttribute whose stored value is a resource key; Description resolves it through SR
 * on every read, using the current UI culture.
 */
using System;
using System.ComponentModel;

namespace FSLib
{
    /// <summary>
    /// 说明取自 SR 中指定键的字符串
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRDescriptionAttribute : DescriptionAttribute
    {
        public SRDescriptionAttribute(string key)
            : base(key)
        {
        }

        public override string Description
        {
            get { return SR.GetString(DescriptionValue); }
        }
    }
}
