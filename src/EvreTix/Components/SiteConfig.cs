using System.Configuration;
using System.Web;
using EvreTix.Common;

namespace EvreTix.Components
{
    /// <summary>
    /// 站点设置 (web.config 的 appSettings)
    /// </summary>
    public static class SiteConfig
    {
        /// <summary>
        /// 站点信息
        /// </summary>
        public static class SiteInfo
        {
            /// <summary>
            /// 站点地址
            /// </summary>
            public static string SiteUrl
            {
                get { return ConfigurationManager.AppSettings["SiteUrl"]; }
            }

            /// <summary>
            /// 站点名称
            /// </summary>
            public static string SiteName
            {
                get { return ConfigurationManager.AppSettings["SiteName"]; }
            }
        }

        /// <summary>
        /// 站点选项
        /// </summary>
        public static class SiteOption
        {
            /// <summary>
            /// 是否允许上传文件
            /// </summary>
            public static bool EnableUploadFiles
            {
                get { return DataConverter.CBool(ConfigurationManager.AppSettings["EnableUploadFiles"]); }
            }
        }

        /// <summary>
        /// 站点根目录的物理路径 (末尾无斜杠)
        /// </summary>
        public static string SiteMapath()
        {
            return HttpRuntime.AppDomainAppPath.TrimEnd('/', '\\');
        }
    }
}
