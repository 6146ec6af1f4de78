/*
 * Code-behind for a page where a logged-in user chooses the path segment for their microblog
 * address. Each load checks login, shows the site link and a time-based greeting, and creates a
 * default microblog record when the user has none. On first load Bind shows either the saved
 * address or an input with the address prefix. Saving refuses a name that a domain lookup already
 * finds, stores it, then AddUrlReWrite creates a folder and placeholder page under /m and writes a
 * rewrite rule for /m/<name>/. Bind then runs again so the panels switch to the set state.
 */
namespace ML.Web.X1.Microb.UserInfo
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using EvreTix.BLL;
    using EvreTix.Common;
    using EvreTix.Components;
    using EvreTix.Model;



    public partial class Microb_UserInfo_UserDomain : System.Web.UI.Page
    {
        /// <summary>
        /// Gives login checks, the current user and profile data; every handler reads the user
        /// through GetLogin.
        /// </summary>
        B_User buser = new B_User();
        /// <summary>
        /// Stores the URL rewrite rule in AddUrlReWrite.
        /// </summary>
        B_URLRewriter Ull = new B_URLRewriter();
        /// <summary>
        /// Reads and writes the user's microblog record, including the stored domain.
        /// </summary>
        private B_Microb bmicrob = new B_Microb();

        protected void Page_Load(object sender, EventArgs e)
        {
            buser.CheckIsLogin();
            liSite.Text = "<a href='" + SiteConfig.SiteInfo.SiteUrl + "'>" + SiteConfig.SiteInfo.SiteName + "首页</a>";
            if (!IsPostBack)
            {
                Bind();
            }
            //如果没有就创建一个
            M_UserInfo mu = buser.GetLogin();
            // A record counts as missing when the lookup returns null or an id of zero or less.
            if (bmicrob.GetSelectUserid(mu.UserID) == null || bmicrob.GetSelectUserid(mu.UserID).id <= 0)
            {
                M_Microb mmic = new M_Microb();
                mmic.UserId = mu.UserID;
                mmic.Keywords = "";
                mmic.MbAdd = "";
                mmic.MbContent = "";
                mmic.Mbtitle = mu.UserName + "正在使用" + SiteConfig.SiteInfo.SiteName + "微博";
                mmic.Record = "";
                mmic.Description = "";
                mmic.Attention = 0;
                mmic.BlogURL = "";
                mmic.Certification = 0;
                mmic.Comment = 0;
                mmic.Elect = 0;
                mmic.Fans = 0;
                mmic.MicroBoUrl = "";
                mmic.Reprinted = 0;
                // The new record starts with all counters and text fields empty or zero, and Start
                // set to 1.
                mmic.Start = 1;
                mmic.AddTime = DateTime.Now;
                bmicrob.GetInsert(mmic);
            }
            M_Uinfo muinfo = buser.GetUserBaseByuserid(mu.UserID);
            string honame = "";
            // The display name is the profile nickname when it is non-empty, otherwise the login
            // name; it is HTML-encoded before it is written out.
            if (muinfo.HoneyName != null && muinfo.HoneyName != "")
            {
                honame = muinfo.HoneyName;
            }
            else
            {
                honame = mu.UserName;
            }
            logtxt.Text = Server.HtmlEncode(honame) + "," + this.getgreeting() + " [<a href=\"/user/logout.aspx?url=/t/\">退出</a>]";
            sear_input.Attributes.Add("onFocus=this.value", "");
        }

        //搜索
        protected void ibSearch_Click(object sender, ImageClickEventArgs e)
        {
            // Redirects on the client with a script, URL-encoding the search text into the key
            // parameter.
            Response.Write("<script>location.href='../Search.aspx?key=" + Server.UrlEncode(sear_input.Text) + "';</script>");
        }

        //动态现时
        protected string getgreeting()
        {
            // Hour 12 gives the noon greeting, 20 to 22 evening, 13 to 19 afternoon, and 6 to 11
            // morning. Every other hour, 0 to 5 and 23, falls through to the early-morning
            // greeting.
            if (DateTime.Now.Hour == 12)
                return "中午好";
            if (DateTime.Now.Hour < 23 && DateTime.Now.Hour > 19)
            {
                return "晚上好";
            }
            if (DateTime.Now.Hour > 12 && DateTime.Now.Hour <= 19)
            {
                return "下午好";
            }
            else if (DateTime.Now.Hour < 12 && DateTime.Now.Hour > 5)
            {
                return "上午好";
            }
            return "凌晨好";
        }


        /// <summary>
        /// 绑定
        /// </summary>
        private void Bind()
        {
            //如有设置则显示做 无则显示输入框
            M_Microb mb = bmicrob.GetSelectUserid(buser.GetLogin().UserID);
            string siteURL = SiteConfig.SiteInfo.SiteUrl;
            if (siteURL.Substring(siteURL.Length - 1) == "/")
            {
                siteURL = siteURL.Substring(0, siteURL.Length - 1);
            }
            if (siteURL.LastIndexOf("/") > -1)
            {
                siteURL = siteURL.Substring(siteURL.LastIndexOf("/") + 1).Replace("www.", "");
            }
            // Nothing is changed when the user has no record, so panel visibility stays as
            // declared.
            if (mb != null && mb.UserId > 0)
            {
                //如果该用户已经设置了域名
                if (!string.IsNullOrEmpty(mb.Doman.Trim()))
                {
                    setting.Visible = false;
                    setted.Visible = true;
                    liUrl.Text = "http://t." + siteURL + "/m/" + mb.Doman;
                    // The invite link puts the user's id in SendID on the registration page.
                    txtLink.Text = siteURL + "/User/Register.aspx?SendID=" + buser.GetLogin().UserID;
                }
                else
                {
                    setting.Visible = true;
                    setted.Visible = false;
                    lblCon.Text = "http://t." + siteURL + "/m/";
                }
            }
        }

        /// <summary>
        /// 添加URL重写规则
        /// </summary>
        /// <param name="name">域名</param>
        private void AddUrlReWrite(string name)
        {
            //从已经创建的微博域名开始检查
            if (FileSystemObject.IsExist(SiteConfig.SiteMapath() + "/m", FsoMethod.Folder) == false)
            {
                FileSystemObject.CreateFileFolder(SiteConfig.SiteMapath() + "/m");//创建/M/文件夹
            }
            string path = SiteConfig.SiteMapath() + "/m/" + name;//小窝路径文件夹
            // Both paths are resolved in full, so a name that climbs out of /m, for example with
            // "..", makes the method return before it creates anything.
            if (!System.IO.Path.GetFullPath(path).StartsWith(System.IO.Path.GetFullPath(SiteConfig.SiteMapath() + "/m/")))
            {
                return;//路径须在 /m/ 文件夹内
            }
            if (FileSystemObject.IsExist(path, FsoMethod.Folder) == false)
            {
                FileSystemObject.CreateFileFolder(path);//创建域名路径
            }
            if (FileSystemObject.IsExist(path + "/Default.aspx", FsoMethod.File) == false)
            {
                FileSystemObject.Create(path + "/Default.aspx", FsoMethod.File);
            }
            M_URLRewriter mu = new M_URLRewriter();
            // The rule is the same for every name; it maps any word segment under /m to
            // Microb.aspx with that segment as t.
            mu.LookFor = "~/m/(\\w+)/";
            mu.KeyName = "Domain";
            mu.Sendto = "~/t/UserInfo/Microb.aspx?t=$1";
            mu.Addtime = DateTime.Now;
            mu.NodeID = 0;
            mu.UrlGo = 0;
            // The domain is written a second time only when the rule insert reports success.
            if (Ull.InsertUpdate(mu))
            {
                //设置二级域名
                bmicrob.UpdateDoma(buser.GetLogin().UserID, name);
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            M_UserInfo mu = buser.GetLogin();
            if (mu != null && mu.UserID > 0)
            {
                M_Microb mb = bmicrob.GetSelectUserid(mu.UserID);
                if (mb != null)
                {
                    mb.Doman = txtSetting.Text;
                    // A name that the lookup already finds is rejected. This includes one stored
                    // on the user's own record.
                    M_Microb mmic = bmicrob.Select_Doman(mb.Doman);
                    if (mmic != null && mmic.id > 0)
                    {
                        ClientScript.RegisterClientScriptBlock(GetType(), "sc", "<script>alert('已经存在该域名!')</script>");
                        return;
                    }
                    // The domain is stored here before AddUrlReWrite runs, so it is kept even if
                    // the path check there returns early.
                    if (bmicrob.UpdateDoma(mu.UserID, mb.Doman))
                    {
                        //URL添加数据

                        AddUrlReWrite(txtSetting.Text);

                        ClientScript.RegisterClientScriptBlock(GetType(), "sc", "<script>alert('设置成功!')</script>");

                        // Bind rebinds so the page shows the new address and invite link.
                        Bind();
                    }
                }
            }
        }

    }
}
