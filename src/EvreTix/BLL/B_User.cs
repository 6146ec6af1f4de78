/*
 * Keeps track of who is logged in and reads and writes member rows. AuthenticateUser looks a
 * member up in ZL_User by name and the MD5 of the password. SetLoginState writes that name and the
 * stored hash into the UserState cookie. GetLogin reads the cookie on each request and looks the
 * member up again by the same pair. CheckLogin and CheckIsLogin build on GetLogin and count UserID
 * > 0 as logged in. The other methods read or update ZL_User, ZL_UserBase and ZL_Microb by id or
 * name.
 */
using System;
using System.Data;
using System.Web;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 会员: 登录状态, 账户与基本资料
    /// </summary>
    public class B_User
    {
        /// <summary>
        /// pwdHash is compared directly with UserPwd, so it must already be in the stored hashed
        /// form; callers test UserID &gt; 0 to tell a match.
        /// </summary>
        private static M_UserInfo GetUser(string userName, string pwdHash)
        {
            return SqlHelper.GetModel<M_UserInfo>("SELECT * FROM ZL_User WHERE UserName=@p0 AND UserPwd=@p1", userName, pwdHash);
        }

        /// <summary>
        /// 当前登录的会员 (Cookie UserState), 未登录返回空模型
        /// </summary>
        public M_UserInfo GetLogin()
        {
            // The cookie holds the URL-encoded name and the stored hash as SetLoginState wrote
            // them, so only the name is decoded and the hash is passed on unchanged.
            HttpCookie cookie = HttpContext.Current.Request.Cookies["UserState"];
            if (cookie == null)
            {
                return new M_UserInfo();
            }
            return GetUser(HttpUtility.UrlDecode(cookie["UserName"]), cookie["Password"]);
        }

        /// <summary>
        /// 是否已登录
        /// </summary>
        public bool CheckLogin()
        {
            // Each call runs the cookie lookup and a database query again.
            return GetLogin().UserID > 0;
        }

        /// <summary>
        /// 未登录时转到登录页
        /// </summary>
        public void CheckIsLogin()
        {
            if (!CheckLogin())
            {
                // Response.Redirect(string) ends the response, so nothing after CheckIsLogin runs
                // for a guest.
                HttpContext.Current.Response.Redirect("/t/Default.aspx");
            }
        }

        /// <summary>
        /// 按用户名和密码验证, 失败返回空模型
        /// </summary>
        public M_UserInfo AuthenticateUser(string userName, string password)
        {
            // Hashing here gives the same form that GetLogin reads back from the cookie, so both
            // paths share GetUser.
            return GetUser(userName, StringHelper.MD5(password));
        }

        /// <summary>
        /// 写入登录状态, "Day" 保存一天
        /// </summary>
        public void SetLoginState(M_UserInfo user, string saveType)
        {
            HttpCookie cookie = new HttpCookie("UserState");
            cookie.Values["UserName"] = HttpUtility.UrlEncode(user.UserName);
            cookie.Values["Password"] = user.UserPwd;
            cookie.Path = "/";
            // Any saveType other than "Day" leaves Expires unset, which makes this a session
            // cookie that ends when the browser closes; "Day" keeps it until now plus 24 hours.
            cookie.HttpOnly = true;
            if (saveType == "Day")
            {
                cookie.Expires = DateTime.Now.AddDays(1);
            }
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// 按ID取会员
        /// </summary>
        public M_UserInfo GetUserByUserID(int userId)
        {
            return SqlHelper.GetModel<M_UserInfo>("SELECT * FROM ZL_User WHERE UserID=@p0", userId);
        }

        /// <summary>
        /// 按用户名取会员
        /// </summary>
        public M_UserInfo GetUserIDByUserName(string userName)
        {
            return SqlHelper.GetModel<M_UserInfo>("SELECT * FROM ZL_User WHERE UserName=@p0", userName);
        }

        /// <summary>
        /// 会员基本资料, 无则返回只有UserId的空模型
        /// </summary>
        public M_Uinfo GetUserBaseByuserid(int userId)
        {
            M_Uinfo info = SqlHelper.GetModel<M_Uinfo>("SELECT * FROM ZL_UserBase WHERE UserId=@p0", userId);
            // The id is set after the query so that, even when the member has no base row, the
            // model UpdateBase later inserts is keyed to this member.
            info.UserId = userId;
            return info;
        }

        /// <summary>
        /// 保存基本资料, 无则添加
        /// </summary>
        public bool UpdateBase(M_Uinfo info)
        {
            // The insert runs only when the update returns false, for example for a member's first
            // save.
            return SqlHelper.Update("ZL_UserBase", info, "UserId") || SqlHelper.Insert("ZL_UserBase", info, "") > 0;
        }

        /// <summary>
        /// 修改会员
        /// </summary>
        public bool UpDateUser(M_UserInfo user)
        {
            return SqlHelper.Update("ZL_User", user, "UserID");
        }

        /// <summary>
        /// 最新加入的会员 (UserID, UserName, Remark, UserFace)
        /// </summary>
        public DataTable HouseUser(int count)
        {
            // The LEFT JOIN keeps members with no ZL_UserBase row, giving them an empty UserFace;
            // the newest members come first by UserID, up to count rows.
            return SqlHelper.ExecuteTable("SELECT u.UserID, u.UserName, IFNULL(u.Remark,'') AS Remark, IFNULL(b.UserFace,'') AS UserFace FROM ZL_User u"
                + " LEFT JOIN ZL_UserBase b ON b.UserId=u.UserID ORDER BY u.UserID DESC LIMIT @p0", count);
        }

        /// <summary>
        /// 记录会员最近的微博动态时间
        /// </summary>
        public bool UpadateMicrob(int userId, DateTime time)
        {
            // Returns false when the member has no ZL_Microb row.
            return SqlHelper.ExecuteSql("UPDATE ZL_Microb SET UpdateTime=@p0 WHERE UserId=@p1", time, userId) > 0;
        }
    }
}
