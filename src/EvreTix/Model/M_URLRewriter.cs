/*
 * ZL_URLRewriter rule: KeyName is the upsert key, LookFor a start-anchored regex, Sendto its
 * replacement.
 */
using System;

namespace EvreTix.Model
{
    /// <summary>
    /// URL重写规则 (ZL_URLRewriter)
    /// </summary>
    public class M_URLRewriter
    {
        public int ID { get; set; }
        public string LookFor { get; set; } = "";
        public string KeyName { get; set; } = "";
        public string Sendto { get; set; } = "";
        public DateTime Addtime { get; set; }
        public int NodeID { get; set; }
        public int UrlGo { get; set; }
    }
}
