/*
 * Edits two privacy settings on the logged-in user's microblog record: CommentPrivacy and
 * PrivateLetter. The first request checks the login, creates a default record when none exists,
 * shows the greeting, and loads both settings into radio lists, keeping the record's UserId in a
 * hidden field. btnSave_Click writes the two chosen values back only after the hidden ID matches
 * the current login, then reports the result with an alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlTypes;
using EvreTix.Components;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.BLL;

public partial class Microb_UserInfo_info_Secrecy : System.Web.UI.Page
{
    B_User buser = new B_User();
    B_Microb bmicrob = new B_Microb();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            liSite.Text = "<a href='" + SiteConfig.SiteInfo.SiteUrl + "'>" + SiteConfig.SiteInfo.SiteName + "首页</a>";
            if (buser.CheckLogin() != true)
            {
                Response.Redirect("/t/Default.aspx");//登录才能进来
                return;
            }
            M_UserInfo userinfo = buser.GetLogin();
            // A record that is missing or has id <= 0 leads to a new one with zero counts and
            // Start set to 1.
            if (bmicrob.GetSelectUserid(userinfo.UserID) == null || bmicrob.GetSelectUserid(userinfo.UserID).id <= 0)
            {
                M_Microb model = new M_Microb();
                model.UserId = userinfo.UserID;
                model.Keywords = "";
                model.MbAdd = "";
                model.MbContent = "";
                model.Mbtitle = userinfo.UserName + "正在使用" + SiteConfig.SiteInfo.SiteName + "微博";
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

            M_Uinfo ubaseinfo = buser.GetUserBaseByuserid(userinfo.UserID);
            string stname = "";
            if (ubaseinfo.HoneyName != null && ubaseinfo.HoneyName != "")
            {
                stname = ubaseinfo.HoneyName;
            }
            else
            {
                stname = userinfo.UserName;
            }
            logtxt.Text = Server.HtmlEncode(stname) + "," + getgreeting()+" [<a href=\"/user/logout.aspx?url=/t/\">退出</a>]"; ;
            // This lookup comes after the possible insert, so a new user also gets values; each
            // stored number must match an item value in its radio list, because a ListControl
            // throws on an unknown SelectedValue.
            M_Microb microb = bmicrob.GetSelectUserid(userinfo.UserID);
            if (microb != null)
            {
                rdocommond.SelectedValue = microb.CommentPrivacy.ToString();
                rdoCon.SelectedValue = microb.PrivateLetter.ToString();
                // The hidden field travels through the browser, so btnSave_Click checks it against
                // the login before using it.
                hfUserid.Value = microb.UserId.ToString();
            }
        }
        sear_input.Attributes.Add("onFocus=this.value", "");
    }
    protected void ibSearch_Click(object sender, ImageClickEventArgs e)
    {
        Response.Write("<script>location.href='../Search.aspx?key=" + Server.UrlEncode(this.sear_input.Text) + "';</script>");
    }
    protected string getgreeting()
    {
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
        int userid = DataConverter.CLng(hfUserid.Value);
        // If the ID check fails or no record is found, the handler ends without any message.
        if (userid > 0 && userid == buser.GetLogin().UserID)//只能修改自己的设置
        {
            M_Microb model = bmicrob.GetSelectUserid(userid);//获取微博配置信息
            if (model != null && model.UserId > 0)
            {
                // Only these two fields are set on the record that was just loaded, with the
                // selected values turned back into numbers.
                model.CommentPrivacy = DataConverter.CLng(rdocommond.SelectedValue);
                model.PrivateLetter = DataConverter.CLng(rdoCon.SelectedValue);
                bool ret = bmicrob.GetUpdate(model);
                if (ret)
                {
                    // Both outcomes register a script under the same key, and only one branch runs
                    // per click.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "script", "<script>alert('修改成功');</script>");
                }
                else
                {
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "script", "<script>alert('修改失败');</script>");
                }
            }
        }
    }
}
