using System.Web;

namespace EvreTix.BLL
{
    /// <summary>
    /// 访问者IP (不带IP地址库)
    /// </summary>
    public class B_IPScaner
    {
        /// <summary>
        /// 访问者的IP地址
        /// </summary>
        public string IPLocation()
        {
            return HttpContext.Current.Request.UserHostAddress;
        }
    }
}
