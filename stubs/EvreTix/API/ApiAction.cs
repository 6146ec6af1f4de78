// 代用品 (stand-in): 原站的 ApiAction 在与本站关联的其他站点上同步登录 ("群接口登录").
// 这里没有关联的站点, 所以 Login 什么也不做.
namespace EvreTix.API
{
    /// <summary>
    /// 群接口 (代用品)
    /// </summary>
    public class ApiAction
    {
        /// <summary>
        /// 群接口登录: 没有关联的站点, 不做任何事
        /// </summary>
        public void Login(string userName, string password, int type)
        {
        }
    }
}
