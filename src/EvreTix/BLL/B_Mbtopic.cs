/*
 * Reads and writes posts, messages and private letters in ZL_Mbtopic through SqlHelper, with
 * positional @p0, @p1 parameters. Most reads leave out TopicType 3. Two shared SQL fragments carry
 * the common filters: the newest post by one author, and posts by others that mention a user as
 * "@name".
 */
using System;
using System.Data;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 微博/留言/私信 (ZL_Mbtopic), TopicType 3 为私信, 不算作微博
    /// </summary>
    public class B_Mbtopic
    {
        /// <summary>
        /// Starts with a space because it is appended straight after "SELECT *" or "SELECT
        /// Content". Ordering by id after CreateTime picks the higher id when two posts share a
        /// time.
        /// </summary>
        private const string Newest = " FROM ZL_Mbtopic WHERE MbID=@p0 AND TopicType<>3 ORDER BY CreateTime DESC, id DESC LIMIT 1";
        private const string AtMe = "MbID<>@p0 AND TopicType<>3 AND instr(Content, '@' || (SELECT UserName FROM ZL_User WHERE UserID=@p0))>0";

        /// <summary>
        /// 按ID取一条, 无则空模型
        /// </summary>
        public M_Mbtopic GetSelect(int id)
        {
            // Returns an M_Mbtopic with id 0 when no row matches, never null.
            return SqlHelper.GetModel<M_Mbtopic>("SELECT * FROM ZL_Mbtopic WHERE id=@p0", id);
        }

        /// <summary>
        /// 按ID取内容, 无则 ""
        /// </summary>
        public string GetContents(string id)
        {
            // A missing row makes ExecuteScalar return null, and Convert.ToString turns that into
            // "".
            return Convert.ToString(SqlHelper.ExecuteScalar("SELECT Content FROM ZL_Mbtopic WHERE id=@p0", id));
        }

        /// <summary>
        /// 用户最新的一条微博, 无则空模型
        /// </summary>
        public M_Mbtopic GetSelect_userid(int userId)
        {
            return SqlHelper.GetModel<M_Mbtopic>("SELECT *" + Newest, userId);
        }

        /// <summary>
        /// 用户最新一条微博的内容, 无则 ""
        /// </summary>
        public string GetNewBroads(string userId)
        {
            return Convert.ToString(SqlHelper.ExecuteScalar("SELECT Content" + Newest, userId));
        }

        /// <summary>
        /// 用户的微博, 新的在前; key 非空时按内容搜索, type 大于0时只取该类型
        /// </summary>
        public DataTable Select_UserBKey(string userId, string key, int type)
        {
            // A null key becomes "" so that @p1='' turns the search off. A type of 0 or less means
            // all types. Type 3 always gives an empty table, because TopicType<>3 still applies.
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_Mbtopic WHERE MbID=@p0 AND TopicType<>3 AND (@p1='' OR instr(Content, @p1)>0)"
                + " AND (@p2<=0 OR TopicType=@p2) ORDER BY CreateTime DESC, id DESC", userId, key ?? "", type);
        }

        /// <summary>
        /// 是当前登录用户的ID返回 "0", 否则 "1"
        /// </summary>
        public string IsUserMircobo(string userId)
        {
            // Plain string equality against the logged-in UserID, so "07" does not match 7.
            return userId == new B_User().GetLogin().UserID.ToString() ? "0" : "1";
        }

        /// <summary>
        /// 别人@该用户的微博, 新的在前, type 大于0时只取该类型
        /// </summary>
        public DataTable Select_AttionMy(int userId, int type)
        {
            // @p0 serves both AtMe uses, the author check and the name lookup; the type filter is
            // @p1.
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_Mbtopic WHERE " + AtMe + " AND (@p1<=0 OR TopicType=@p1) ORDER BY CreateTime DESC, id DESC", userId, type);
        }

        /// <summary>
        /// 别人@该用户的微博设为已读
        /// </summary>
        public void UpdateTopicByisRead(int userId)
        {
            // Uses the same AtMe filter, so the rows marked read are exactly those Select_AttionMy
            // returns with type 0.
            SqlHelper.ExecuteSql("UPDATE ZL_Mbtopic SET IsRead=1 WHERE " + AtMe, userId);
        }

        /// <summary>
        /// 添加, 返回新ID
        /// </summary>
        public int GetInsert(M_Mbtopic model)
        {
            // The id property is left out of the INSERT, and the new rowid is returned.
            return SqlHelper.Insert("ZL_Mbtopic", model, "id");
        }
    }
}
