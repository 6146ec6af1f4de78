/*
 * Page base class that keeps view state in a hidden field named __VSTATE. On save, LosFormatter
 * serializes the state, then it is gzip-compressed and base64-encoded. Loading reverses those
 * steps. Both sides must use the same field name and formatter settings.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Web.UI;

namespace EvreTix.Components
{
    /// <summary>
    /// 视图状态经 gzip 压缩后存于隐藏字段 __VSTATE 的页面
    /// </summary>
    public class CompressViewState : Page
    {
        /// <summary>
        /// 压缩并保存视图状态
        /// </summary>
        protected override void SavePageStateToPersistenceMedium(object state)
        {
            StringWriter writer = new StringWriter();
            new LosFormatter(EnableViewStateMac, "__VSTATE").Serialize(writer, state);
            MemoryStream ms = new MemoryStream();
            // The gzip stream must be disposed before ms.ToArray(), which flushes the compressed
            // tail. ToArray still works on the closed MemoryStream.
            using (GZipStream gzip = new GZipStream(ms, CompressionMode.Compress))
            using (StreamWriter sw = new StreamWriter(gzip))
            {
                sw.Write(writer.ToString());
            }
            ClientScript.RegisterHiddenField("__VSTATE", Convert.ToBase64String(ms.ToArray()));
        }

        /// <summary>
        /// 读取并解压视图状态
        /// </summary>
        protected override object LoadPageStateFromPersistenceMedium()
        {
            // If the form has no __VSTATE field, FromBase64String receives null and throws.
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(Request.Form["__VSTATE"]));
            using (StreamReader reader = new StreamReader(new GZipStream(ms, CompressionMode.Decompress)))
            {
                return new LosFormatter(EnableViewStateMac, "__VSTATE").Deserialize(reader.ReadToEnd());
            }
        }
    }
}
