// 替身: 完整站点中 /t/Default.aspx 是微博首页; 这里只是登录表单 (用户名, 密码),
// 未登录的访客都被各页送到这里, 登录后转到 /t/UserInfo/info_MyWeibo.aspx.
using System;
using EvreTix.BLL;
using EvreTix.Model;

/// <summary>
/// 登录 (微博首页的替身)
/// </summary>
public partial class t_Default : System.Web.UI.Page
{
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        B_User buser = new B_User();
        M_UserInfo user = buser.AuthenticateUser(txtUserName.Text.Trim(), txtPassword.Text.Trim());
        if (user.UserID > 0)
        {
            buser.SetLoginState(user, "Day");
            Response.Redirect("/t/UserInfo/info_MyWeibo.aspx");
        }
        else
        {
            lblMessage.Text = "用户名或密码错误";
        }
    }
}
