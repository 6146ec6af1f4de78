/*
 * Hashing helpers for strings.
 */
using System;
using System.Text;

namespace EvreTix.Common
{
    /// <summary>
    /// 字符串处理
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// UTF-8 字节的 MD5, 32 位小写十六进制
        /// </summary>
        public static string MD5(string input)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                // BitConverter gives "AB-01-…", which becomes "ab01…" with 32 characters. A null
                // input throws in GetBytes.
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLower();
            }
        }
    }
}
