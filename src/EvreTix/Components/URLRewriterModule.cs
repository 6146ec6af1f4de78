/*
 * HTTP module that runs at BeginRequest. For .aspx or extensionless paths, it loads all rules from
 * the database on every request. It rewrites the path using the first rule whose pattern matches.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using EvreTix.BLL;
using EvreTix.Model;

namespace EvreTix.Components
{
    /// <summary>
    /// 按 ZL_URLRewriter 中的规则重写请求地址 (如 ~/m/用户域名/ 到该用户的微博)
    /// </summary>
    public class URLRewriterModule : IHttpModule
    {
        /// <summary>
        /// 在请求开始时重写
        /// </summary>
        public void Init(HttpApplication app)
        {
            app.BeginRequest += Rewrite;
        }

        /// <summary>
        /// 无资源需释放
        /// </summary>
        public void Dispose()
        {
        }

        private void Rewrite(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
            string path = context.Request.AppRelativeCurrentExecutionFilePath;
            string ext = Path.GetExtension(path);
            // Requests for files such as .css or .png return here, before any database query.
            if (ext != "" && !ext.Equals(".aspx", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            // Rules come in ID order, so when several match, the lowest ID wins.
            foreach (M_URLRewriter rule in new B_URLRewriter().Select_All())
            {
                // The pattern is anchored only at the start and ignores case. It is tested against
                // the app-relative path, such as "~/m/abc/".
                Match match = Regex.Match(path, "^" + rule.LookFor, RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    // Result fills $1-style groups into Sendto. For example, "~/m/(\w+)/" with
                    // "~/t/u.aspx?d=$1" turns "~/m/abc/" into "~/t/u.aspx?d=abc".
                    context.RewritePath(match.Result(rule.Sendto));
                    return;
                }
            }
        }
    }
}
