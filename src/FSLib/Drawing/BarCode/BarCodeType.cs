namespace FSLib.Drawing.BarCode
{
    /// <summary>
    /// 条码类型
    /// </summary>
    public enum BarCodeType
    {
        /// <summary>
        /// UPC-A，12位数字（含校验位）
        /// </summary>
        UPCA
    }
}
