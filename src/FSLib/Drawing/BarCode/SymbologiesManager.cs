/*
 * Scans every type in this library's assembly for BarCodeSymbologyAttribute and keeps the
 * attributes whose SupportType matches the requested barcode type. Each one is paired with the
 * type's assembly-qualified name, which Type.GetType can resolve.
 */
using System;
using System.Collections.Generic;

namespace FSLib.Drawing.BarCode
{
    /// <summary>
    /// 通过反射查找条码编码类
    /// </summary>
    public static class SymbologiesManager
    {
        /// <summary>
        /// 查找支持指定条码类型的编码类
        /// </summary>
        /// <param name="type">条码类型</param>
        /// <returns>特性与类型名称的列表；没有时返回 null</returns>
        public static KeyValuePair<BarCodeSymbologyAttribute, string>[] GetSymbologiesForType(BarCodeType type)
        {
            var result = new List<KeyValuePair<BarCodeSymbologyAttribute, string>>();
            foreach (Type t in typeof(SymbologiesManager).Assembly.GetTypes())
            {
                // Inherited attributes are ignored, and a type carrying several matching
                // attributes adds one entry per attribute.
                foreach (BarCodeSymbologyAttribute attribute in t.GetCustomAttributes(typeof(BarCodeSymbologyAttribute), false))
                {
                    if (attribute.SupportType == type)
                        result.Add(new KeyValuePair<BarCodeSymbologyAttribute, string>(attribute, t.AssemblyQualifiedName));
                }
            }
            // An empty result gives null rather than an empty array, so callers must test for
            // null.
            return result.Count == 0 ? null : result.ToArray();
        }
    }
}
