/*
 * Lets the logged-in user change their password. The first request checks the login, creates a
 * default microblog record with zero counts if the user has none, and shows a greeting based on
 * the hour. btnSave_Click compares the typed current password with the stored hash, saves the new
 * hash, then signs the user in again with the new password, both locally and through ApiAction.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using EvreTix.Components;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.BLL;
using EvreTix.API;
public partial class Weibo_UserInfo_info_Pwd : System.Web.UI.Page
{
    /// <summary>
    /// Only the first, non-postback request fills this from the login, and a postback starts with a
    /// new empty instance, which is why btnSave_Click loads it again.
    /// </summary>
    protected M_UserInfo userInfo = new M_UserInfo();
    protected B_User bUser = new B_User();
    protected B_Microb bmicrob = new B_Microb();
    protected ApiAction api = new ApiAction();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            liSite.Text = "<a href='" + SiteConfig.SiteInfo.SiteUrl + "'>" + SiteConfig.SiteInfo.SiteName + "首页</a>";
            if (bUser.CheckLogin() != true)
            {
                Response.Redirect("../Default.aspx");
                return;
            }
            this.userInfo = bUser.GetLogin();//账户
            // A record that is missing or has id <= 0 counts as absent, so a default one is
            // inserted before the greeting is built.
            if (bmicrob.GetSelectUserid(userInfo.UserID) == null || bmicrob.GetSelectUserid(userInfo.UserID).id <= 0)
            {
                M_Microb model = new M_Microb();
                model.UserId = userInfo.UserID;
                model.Keywords = "";
                model.MbAdd = "";
                model.MbContent = "";
                model.Mbtitle = userInfo.UserName + "正在使用" + SiteConfig.SiteInfo.SiteName + "微博";
                model.Record = "";
                model.Description = "";
                model.Attention = 0;
                model.BlogURL = "";
                model.Certification = 0;
                model.Comment = 0;
                model.Elect = 0;
                model.Fans = 0;
                model.MicroBoUrl = "";
                model.Reprinted = 0;
                model.Start = 1;
                model.AddTime = System.DateTime.Now;
                bmicrob.GetInsert(model);
            }

            M_Uinfo ubaseinfo = bUser.GetUserBaseByuserid(userInfo.UserID);
            string stname = "";
            if (ubaseinfo.HoneyName != null && ubaseinfo.HoneyName != "")
            {
                stname = ubaseinfo.HoneyName;
            }
            else
            {
                stname = userInfo.UserName;
            }
            logtxt.Text = Server.HtmlEncode(stname) + "," + getgreeting() + " [<a href=\"/user/logout.aspx?url=/t/\">退出</a>]";
        }
        sear_input.Attributes.Add("onFocus=this.value", "");
    }
    protected void ibSearch_Click(object sender, ImageClickEventArgs e)
    {
        Response.Write("<script>location.href='../Search.aspx?key=" + Server.UrlEncode(this.sear_input.Text) + "';</script>");
    }
    protected string getgreeting()
    {
        // Same hour ranges as the group page: 13 to 19, 6 to 11, 12, 20 to 22, and the rest (0 to
        // 5 and 23) in the final branch.
        if (DateTime.Now.Hour > 12 && DateTime.Now.Hour <= 19)
        {
            return "下午好";
        }
        else if (DateTime.Now.Hour < 12 && DateTime.Now.Hour > 5)
        {
            return "上午好";
        }
        else if (DateTime.Now.Hour == 12)
        {
            return "中午好";
        }
        else if (DateTime.Now.Hour < 23 && DateTime.Now.Hour > 19)
        {
            return "晚上好";
        }
        else
        {
            return "凌晨好";
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        userInfo = bUser.GetLogin();//账户
        // Both sides are MD5 hashes of trimmed text, so a current password typed with spaces
        // around it still matches.
        string oldpwd = StringHelper.MD5(this.txtCurrentPwd.Text.Trim());
        if (oldpwd == userInfo.UserPwd)
        {
            // Only the confirmation box txtNewPwdAgain is read and hashed for the stored password.
            userInfo.UserPwd = StringHelper.MD5(this.txtNewPwdAgain.Text.Trim());
            if (bUser.UpDateUser(userInfo))
            {
                // The new plain password is checked again through AuthenticateUser, and the
                // returned record is the one passed to the API login and to SetLoginState.
                M_UserInfo info = bUser.AuthenticateUser(userInfo.UserName, this.txtNewPwdAgain.Text.Trim());
                // A non-zero Status marks an account that is unverified or locked, and for it an
                // error message is written that points to the site's start page.
                if (info.Status != 0)
                {
                    EvreTix.Common.function.WriteErrMsg("<li>你的帐户未通过验证或被锁定，请与网站管理员联系</li>", "../../t/Default.aspx");
                }
                api.Login(info.UserName, this.txtNewPwdAgain.Text.Trim(), 1);//群接口登录   
                bUser.SetLoginState(info, "Day");
                this.lblMessage.Text = "修改成功!";
                return;
            }
            else
            {
                this.lblMessage.Text = "修改失败";
                return;
            }
        }
        else
            this.lblMessage.Text = "修改失败";
        
    }
   
}
