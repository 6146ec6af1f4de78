/*
 * Reads and writes each member's microblog row in ZL_Microb. It also answers counts and rankings
 * by joining ZL_User and ZL_UserBase. Single-row reads return an empty model instead of null.
 */
using System;
using System.Data;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 会员的微博 (ZL_Microb)
    /// </summary>
    public class B_Microb
    {
        /// <summary>
        /// 会员的微博, 无则返回空模型
        /// </summary>
        public M_Microb GetSelectUserid(int userId)
        {
            // When the member has no row, the result is a new M_Microb whose id is 0.
            return SqlHelper.GetModel<M_Microb>("SELECT * FROM ZL_Microb WHERE UserId=@p0", userId);
        }

        /// <summary>
        /// 添加微博, 返回新ID
        /// </summary>
        public int GetInsert(M_Microb microb)
        {
            return SqlHelper.Insert("ZL_Microb", microb, "id");
        }

        /// <summary>
        /// 修改微博
        /// </summary>
        public bool GetUpdate(M_Microb microb)
        {
            // Matched by the exact property name "id". Every other ZL_Microb column is overwritten
            // from the model.
            return SqlHelper.Update("ZL_Microb", microb, "id");
        }

        /// <summary>
        /// 按个性域名取微博, 空域名不匹配
        /// </summary>
        public M_Microb Select_Doman(string doman)
        {
            // The TRIM test stops a blank or all-space domain from matching, even when a blank
            // value is passed in.
            return SqlHelper.GetModel<M_Microb>("SELECT * FROM ZL_Microb WHERE Doman=@p0 AND TRIM(Doman)<>''", doman);
        }

        /// <summary>
        /// 设置会员的个性域名
        /// </summary>
        public bool UpdateDoma(int userId, string doman)
        {
            // Returns false when the member has no ZL_Microb row yet; nothing is inserted.
            return SqlHelper.ExecuteSql("UPDATE ZL_Microb SET Doman=@p0 WHERE UserId=@p1", doman, userId) > 0;
        }

        /// <summary>
        /// 会员的微博条数 (不含私信)
        /// </summary>
        public int Select_Unum(string userName)
        {
            // An unknown user name makes the subquery NULL, so MbID=NULL matches nothing and the
            // count is 0.
            return Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT COUNT(*) FROM ZL_Mbtopic WHERE TopicType<>3"
                + " AND MbID=(SELECT UserID FROM ZL_User WHERE UserName=@p0)", userName));
        }

        /// <summary>
        /// 粉丝最多的会员 (UserId, UserName, Fans, UserFace)
        /// </summary>
        public DataTable GetSelectByFans(int count)
        {
            // The LEFT JOIN keeps members with no ZL_UserBase row and gives them UserFace ''. The
            // INNER JOIN drops microblog rows that have no matching ZL_User.
            return SqlHelper.ExecuteTable("SELECT m.UserId, u.UserName, m.Fans, IFNULL(b.UserFace,'') AS UserFace FROM ZL_Microb m"
                + " INNER JOIN ZL_User u ON u.UserID=m.UserId LEFT JOIN ZL_UserBase b ON b.UserId=m.UserId ORDER BY m.Fans DESC LIMIT @p0", count);
        }
    }
}
