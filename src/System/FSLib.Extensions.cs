/*
 * Three small helpers: a dictionary lookup that falls back to the value type's default, an ordinal
 * suffix append, and an ordinal case-insensitive string comparison.
 */
using System.Collections.Generic;

namespace System
{
    public static class FSLib_Extensions
    {
        /// <summary>
        /// 取得键对应的值，键不存在时返回默认值
        /// </summary>
        public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            // A missing key gives default(TValue), so null for reference types and 0 for int, and
            // a stored default value looks the same as a missing key.
            return dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }

        /// <summary>
        /// 确保字符串以指定后缀结尾
        /// </summary>
        public static string EnsureEndWith(this string value, string suffix)
        {
            return value.EndsWith(suffix, StringComparison.Ordinal) ? value : value + suffix;
        }

        /// <summary>
        /// 忽略大小写比较两个字符串
        /// </summary>
        public static bool IsIgnoreCaseEqualTo(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }
    }
}
