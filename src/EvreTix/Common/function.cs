/*
 * Shared page helpers that write output to the current response.
 */
using System.Web;

namespace EvreTix.Common
{
    /// <summary>
    /// 页面公用方法
    /// </summary>
    public static class function
    {
        /// <summary>
        /// 输出错误信息和返回链接, 结束响应
        /// </summary>
        public static void WriteErrMsg(string message, string returnUrl)
        {
            HttpResponse response = HttpContext.Current.Response;
            // The message is written unencoded as HTML; only the return link is attribute-encoded.
            // End stops the rest of the page from running.
            response.Write(message + "<br /><a href=\"" + HttpUtility.HtmlAttributeEncode(returnUrl) + "\">返回</a>");
            response.End();
        }
    }
}
