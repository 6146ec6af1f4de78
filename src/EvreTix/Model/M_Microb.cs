/*
 * Row of ZL_Microb, looked up by UserId, id or Doman. String properties start as "", so a NULL
 * column or a not-found empty model reads as "" rather than null.
 */
using System;

namespace EvreTix.Model
{
    /// <summary>
    /// 会员的微博 (ZL_Microb), 每个会员一条
    /// </summary>
    public class M_Microb
    {
        /// <summary>
        /// Key for SqlHelper.Update, which looks it up by the exact name "id"; it is never written
        /// by insert or update.
        /// </summary>
        public int id { get; set; }
        public int UserId { get; set; }
        public string Mbtitle { get; set; } = "";
        public string Keywords { get; set; } = "";
        public string Description { get; set; } = "";
        public string MbAdd { get; set; } = "";
        public string MbContent { get; set; } = "";
        public string Record { get; set; } = "";
        public int Attention { get; set; }
        /// <summary>
        /// GetSelectByFans sorts members by this, highest first.
        /// </summary>
        public int Fans { get; set; }
        public int Comment { get; set; }
        public int Reprinted { get; set; }
        public int Elect { get; set; }
        public int Certification { get; set; }
        public int Start { get; set; }
        public string BlogURL { get; set; } = "";
        public string MicroBoUrl { get; set; } = "";
        public DateTime AddTime { get; set; }
        /// <summary>
        /// Select_Doman matches this, and a blank value never matches.
        /// </summary>
        public string Doman { get; set; } = "";
        public int PrivateLetter { get; set; }
        public int CommentPrivacy { get; set; }
        /// <summary>
        /// From School through Secrets, these fields feed GetUserByUserId's profile row.
        /// </summary>
        public string School { get; set; } = "";
        public string Class { get; set; } = "";
        public string BeginTime { get; set; } = "";
        public string EndTime { get; set; } = "";
        public string Danwei { get; set; } = "";
        public string Bumen { get; set; } = "";
        public string WorkBegin { get; set; } = "";
        public string WorkEnd { get; set; } = "";
        public string Secrets { get; set; } = "";
        /// <summary>
        /// GetBiaoQianById returns this as text.
        /// </summary>
        public string BiaoQian { get; set; } = "";
    }
}
