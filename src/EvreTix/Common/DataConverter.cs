using System;

namespace EvreTix.Common
{
    /// <summary>
    /// 数据类型转换
    /// </summary>
    public static class DataConverter
    {
        /// <summary>
        /// 转为整数, 不是数字时为 0
        /// </summary>
        public static int CLng(string input)
        {
            int result;
            return int.TryParse(input, out result) ? result : 0;
        }

        /// <summary>
        /// 转为日期, 不是日期时为当前时间
        /// </summary>
        public static DateTime CDate(string input)
        {
            DateTime result;
            return DateTime.TryParse(input, out result) ? result : DateTime.Now;
        }

        /// <summary>
        /// "1" 或 "true" (不分大小写) 为 true
        /// </summary>
        public static bool CBool(string input)
        {
            return input == "1" || string.Equals(input, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
