/*
 * Row of ZL_Mbtopic, filled by SqlHelper matching column names to properties without regard to
 * case. String properties start as "", so NULL columns and the empty model give "" rather than
 * null.
 */
using System;

namespace EvreTix.Model
{
    /// <summary>
    /// 微博/留言/私信 (ZL_Mbtopic), TopicType 3 为私信
    /// </summary>
    public class M_Mbtopic
    {
        /// <summary>
        /// Left out of inserts; the key for SqlHelper updates is named "id".
        /// </summary>
        public int id { get; set; }
        public string Title { get; set; } = "";
        public string Content { get; set; } = "";
        public int MbID { get; set; }
        public string Inputer { get; set; } = "";
        public int ParentID { get; set; }
        public int ForId { get; set; }
        public int ForwardTID { get; set; }
        /// <summary>
        /// Queries skip value 3.
        /// </summary>
        public int TopicType { get; set; }
        public int TopicClass { get; set; }
        public int ClassID { get; set; }
        public int Comment { get; set; }
        public int Recommend { get; set; }
        public int Sendto { get; set; }
        public string ImgUrl { get; set; } = "";
        public int Elect { get; set; }
        public int SendType { get; set; }
        public int Start { get; set; }
        /// <summary>
        /// UpdateTopicByisRead sets this to 1.
        /// </summary>
        public int IsRead { get; set; }
        public string CreateIP { get; set; } = "";
        public DateTime CreateTime { get; set; }
        public string ChangeIP { get; set; } = "";
        public DateTime ChangeTime { get; set; }
    }
}
