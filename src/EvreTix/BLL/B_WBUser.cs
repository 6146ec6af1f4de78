/*
 * Serves member profile data and microblog tags. The profile is one flattened row built from
 * ZL_User, ZL_UserBase and ZL_Microb. Tags live in two places: a text column on ZL_Microb, and
 * ZL_BiaoQian, which holds usage counts read for rankings and raised one at a time by name.
 */
using System.Data;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 微博会员资料与标签
    /// </summary>
    public class B_WBUser
    {
        /// <summary>
        /// 会员, 基本资料与微博的合并资料 (一行)
        /// </summary>
        public DataTable GetUserByUserId(int userId)
        {
            // LEFT JOINs keep the row even when the member has no base or microblog row. IFNULL
            // turns missing values into '' (UserSex into 0). Callers read these exact aliases.
            // Several are lower-camel (workProvince, honeyName, cardType), and WorkCounty comes
            // out as workCity. An unknown userId yields an empty table.
            return SqlHelper.ExecuteTable("SELECT IFNULL(b.Province,'') AS Province, IFNULL(b.County,'') AS County,"
                + " IFNULL(m.School,'') AS School, IFNULL(m.Class,'') AS Class, IFNULL(m.BeginTime,'') AS BeginTime,"
                + " IFNULL(m.EndTime,'') AS EndTime, IFNULL(m.Secrets,'') AS Secrets, IFNULL(b.WorkProvince,'') AS workProvince,"
                + " IFNULL(b.WorkCounty,'') AS workCity, IFNULL(m.Danwei,'') AS Danwei, IFNULL(m.Bumen,'') AS Bumen,"
                + " IFNULL(m.WorkBegin,'') AS WorkBegin, IFNULL(m.WorkEnd,'') AS WorkEnd, IFNULL(b.HoneyName,'') AS honeyName,"
                + " IFNULL(b.TrueName,'') AS TrueName, IFNULL(b.UserSex,0) AS UserSex, IFNULL(b.BirthDay,'') AS BirthDay,"
                + " IFNULL(m.BlogURL,'') AS BlogURL, IFNULL(u.Email,'') AS Email, IFNULL(b.QQ,'') AS QQ, IFNULL(b.MSN,'') AS MSN,"
                + " IFNULL(u.Remark,'') AS Remark, IFNULL(b.CardType,'') AS cardType, IFNULL(b.IDCard,'') AS IDCard"
                + " FROM ZL_User u LEFT JOIN ZL_UserBase b ON b.UserId=u.UserID LEFT JOIN ZL_Microb m ON m.UserId=u.UserID"
                + " WHERE u.UserID=@p0", userId);
        }

        /// <summary>
        /// 修改微博
        /// </summary>
        public bool UpdateMicrob(M_Microb microb)
        {
            // Same write as B_Microb.GetUpdate: keyed on "id", all other columns replaced.
            return SqlHelper.Update("ZL_Microb", microb, "id");
        }

        /// <summary>
        /// 按ID取微博, 无则返回空模型
        /// </summary>
        public M_Microb GetMicrobById(int id)
        {
            // A missing id yields a new M_Microb with id 0.
            return SqlHelper.GetModel<M_Microb>("SELECT * FROM ZL_Microb WHERE id=@p0", id);
        }

        /// <summary>
        /// 微博的标签 (列 BiaoQian)
        /// </summary>
        public DataTable GetBiaoQianById(int microbId)
        {
            // A missing id gives zero rows; a NULL tag column gives one row with ''.
            return SqlHelper.ExecuteTable("SELECT IFNULL(BiaoQian,'') AS BiaoQian FROM ZL_Microb WHERE id=@p0", microbId);
        }

        /// <summary>
        /// 最常用的标签 (name, Count), 0 为全部
        /// </summary>
        public DataTable GetTopBiaoQian(int count)
        {
            // SQLite treats LIMIT -1 as no limit. So count 0 returns every tag, and 10 returns the
            // ten most used.
            return SqlHelper.ExecuteTable("SELECT Name AS name, Count FROM ZL_BiaoQian ORDER BY Count DESC LIMIT @p0", count > 0 ? count : -1);
        }

        /// <summary>
        /// 添加标签, 返回新ID
        /// </summary>
        public int GetInsertBiaoQian(M_BiaoQian biaoQian)
        {
            // The ID property is left out of the insert, and the new rowid is returned.
            return SqlHelper.Insert("ZL_BiaoQian", biaoQian, "ID");
        }

        /// <summary>
        /// 标签的使用次数加1
        /// </summary>
        public bool UpdateBiaoQian(string name)
        {
            // Returns false when no tag has that name; the row is not created.
            return SqlHelper.ExecuteSql("UPDATE ZL_BiaoQian SET Count=Count+1 WHERE Name=@p0", name) > 0;
        }
    }
}
