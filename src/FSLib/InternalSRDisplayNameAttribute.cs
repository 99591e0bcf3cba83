/*
 * A DisplayNameAttribute that stores a resource key and looks up the text in SR every time
 * DisplayName is read, so the name follows the current UI culture.
 */
using System;
using System.ComponentModel;

namespace FSLib
{
    /// <summary>
    /// 显示名称取自 SR 中指定键的字符串
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class InternalSRDisplayNameAttribute : DisplayNameAttribute
    {
        public InternalSRDisplayNameAttribute(string key)
            : base(key)
        {
        }

        public override string DisplayName
        {
            get { return SR.GetString(DisplayNameValue); }
        }
    }
}
