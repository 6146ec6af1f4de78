using System.Data;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 微博话题 (ZL_MbTheme)
    /// </summary>
    public class B_MbTheme
    {
        /// <summary>
        /// 关注最多的前 top 个话题; classId 大于0按分类, status 不小于0按状态筛选
        /// </summary>
        public DataTable SelectOrderAtten(int top, int classId, int status)
        {
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_MbTheme WHERE (@p1<=0 OR ClassID=@p1) AND (@p2<0 OR Status=@p2) ORDER BY Attention DESC, id LIMIT @p0", top, classId, status);
        }
    }
}
