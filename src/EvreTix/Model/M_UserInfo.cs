/*
 * Row of ZL_User. An empty model has UserID 0, which the login page treats as failed
 * authentication.
 */
namespace EvreTix.Model
{
    /// <summary>
    /// 会员 (ZL_User)
    /// </summary>
    public class M_UserInfo
    {
        public int UserID { get; set; }
        public string UserName { get; set; } = "";
        public string UserPwd { get; set; } = "";
        public string Email { get; set; } = "";
        public string Remark { get; set; } = "";
        public int Status { get; set; }
    }
}
