/*
 * Marks a symbology class with a name and a barcode type it supports, and can be repeated once per
 * type.
 */
using System;

namespace FSLib.Drawing.BarCode
{
    /// <summary>
    /// 条码编码类的特性、
    /// 包含了条码类的关键特性（利用反射取得）
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BarCodeSymbologyAttribute : Attribute
    {
        /// <summary>
        /// 条码类型
        /// </summary>
        public BarCodeType SupportType
        {
            get;
            set;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 条码是否自绘制，若是请自行绘制
        /// </summary>
        public bool OwnerDraw
        {
            get;
            set;
        }

        /// <summary>
        /// OwnerDraw starts false, so CreateBarCodeImage draws the bars itself unless the attribute
        /// usage sets it to true and hands drawing to DrawImage.
        /// </summary>
        public BarCodeSymbologyAttribute(BarCodeType supportType)
        {
            SupportType = supportType;
            OwnerDraw = false;
        }
    }
}
