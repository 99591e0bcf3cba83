namespace FSLib.Drawing.BarCode
{
    /// <summary>
    /// 条码编码类的接口
    /// </summary>
    public interface IBarCodeSymbology
    {
        /// <summary>
        /// 要编码的原始数据
        /// </summary>
        string RawData { get; set; }

        /// <summary>
        /// 编码 RawData；无法编码时 Data 为 null
        /// </summary>
        void Encode();

        /// <summary>
        /// 编码结果，每个元素一个模块：0 为空白，1 为条，其它值为延长的条
        /// </summary>
        byte[] Data { get; }

        /// <summary>
        /// 校验码
        /// </summary>
        int ValidateCode { get; }

        /// <summary>
        /// 条码下方的明文
        /// </summary>
        string FormatedData { get; }

        /// <summary>
        /// 明文每个字符所在的模块位置；负数表示不绘制
        /// </summary>
        int[] FormatedDataIndexMap { get; }

        /// <summary>
        /// 自绘制条码（仅用于 OwnerDraw 的条码类型）
        /// </summary>
        System.Drawing.Image DrawImage(BarCodeGenerator generator);
    }
}
