/*
 * Encodes an 11- or 12-digit string as a 95-module UPC-A barcode. The check digit is computed from
 * the first 11 digits and is either appended or compared with the given twelfth digit. A wrong
 * length, a non-digit or a mismatched check digit leaves every output cleared. Digits are written
 * from one pattern table, inverted for the right half, between guard patterns whose bars are
 * marked as extended.
 */
using System;
using System.Drawing;

namespace FSLib.Drawing.BarCode
{
    /// <summary>
    /// UPC-A 条码：11位数字自动计算校验位，12位数字检查校验位
    /// </summary>
    [BarCodeSymbology(BarCodeType.UPCA, Name = "UPC-A")]
    public class UPCASymbology : IBarCodeSymbology
    {
        /// <summary>
        /// 左侧（奇校验）数字的模块，右侧数字取其反
        /// </summary>
        static readonly string[] LeftCodes = { "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };

        public string RawData { get; set; }

        public byte[] Data { get; private set; }

        public int ValidateCode { get; private set; }

        public string FormatedData { get; private set; }

        public int[] FormatedDataIndexMap { get; private set; }

        public void Encode()
        {
            // Outputs are cleared first so that a failed Encode never leaves the previous result
            // in place.
            Data = null;
            FormatedData = null;
            FormatedDataIndexMap = null;
            ValidateCode = 0;

            string code = RawData;
            if (code == null || (code.Length != 11 && code.Length != 12))
                return;
            foreach (char c in code)
            {
                if (c < '0' || c > '9')
                    return;
            }

            // 奇数位（第1、3、…、11位）乘3，加上偶数位，补足到10的倍数
            int sum = 0;
            // For 03600029145, the digits at even indexes (0, 6, 0, 2, 1, 5) sum to 14, times 3
            // gives 42; the odd-index digits (3, 0, 0, 9, 4) add 16, for a total of 58.
            for (int i = 0; i < 11; i++)
                sum += (code[i] - '0') * (i % 2 == 0 ? 3 : 1);
            // The outer modulo turns a sum already divisible by 10 into 0 instead of 10; a sum of
            // 58 gives a check digit of 2.
            int check = (10 - sum % 10) % 10;
            if (code.Length == 12 && code[11] - '0' != check)
                return;
            // Normalises the input to 12 digits so the loop below can read every position,
            // including the check digit.
            code = code.Substring(0, 11) + check;

            // 95 modules are 3 guard, 6 digits of 7, 5 centre guard, 6 digits of 7 and 3 guard.
            var data = new byte[95];
            // map[i] records the first module of digit i, which is where its readable character is
            // placed.
            var map = new int[12];
            int pos = 0;
            pos = AddGuard(data, pos, "101");
            for (int i = 0; i < 12; i++)
            {
                if (i == 6)
                    pos = AddGuard(data, pos, "01010");
                map[i] = pos;
                string modules = LeftCodes[code[i] - '0'];
                foreach (char m in modules)
                {
                    // 右侧数字的模块与左侧相反
                    bool bar = (m == '1') == (i < 6);
                    // A right-side digit takes the inverse of the table pattern, so 0001101 on the
                    // left becomes 1110010 on the right.
                    data[pos++] = (byte)(bar ? 1 : 0);
                }
            }
            // The returned position is not needed, because this final guard ends exactly at module
            // 95.
            AddGuard(data, pos, "101");

            ValidateCode = check;
            FormatedData = code;
            FormatedDataIndexMap = map;
            Data = data;
        }

        /// <summary>
        /// 写入护线，条为延长的条
        /// </summary>
        static int AddGuard(byte[] data, int pos, string modules)
        {
            // Guard bars are stored as 2 rather than 1 so they can be drawn as extended bars.
            foreach (char m in modules)
                data[pos++] = (byte)(m == '1' ? 2 : 0);
            return pos;
        }

        /// <summary>
        /// UPC-A 不是自绘制的条码
        /// </summary>
        public Image DrawImage(BarCodeGenerator generator)
        {
            throw new NotSupportedException();
        }
    }
}
