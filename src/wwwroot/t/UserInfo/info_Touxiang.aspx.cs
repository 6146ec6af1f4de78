/*
 * Page where the logged-in member changes their avatar. Page_Load sends guests to the login page
 * and creates a default microblog record for a member who has none. It also fills the site link
 * and the greeting bar. btnSave_Click checks the upload against the site option, an extension list
 * and a size limit, then saves the file under /UploadFiles/userface/ and writes its path into the
 * member's ZL_UserBase row. getuserface reads that path back for display.
 */
namespace ML.Web.X1.Weibo.UserInfo.info
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using EvreTix.BLL;
    using EvreTix.Common;
    using EvreTix.Components;
    using EvreTix.Model;

    public partial class Weibo_UserInfo_info_Touxiang : System.Web.UI.Page
    {
        private B_User buser = new B_User();
        protected B_Microb bmicrob = new B_Microb();

        protected void Page_Load(object sender, EventArgs e)
        {
            liSite.Text = "<a href='" + SiteConfig.SiteInfo.SiteUrl + "'>" + SiteConfig.SiteInfo.SiteName + "首页</a>";
            if (!buser.CheckLogin())
                Response.Redirect("../Default.aspx");
            M_UserInfo mu = buser.GetLogin();
            // A member with no record, or one whose id is 0 or less, gets a new one with every
            // counter at 0, Start set to 1 and a title built from the user name and site name.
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
                mmic.Start = 1;
                mmic.AddTime = DateTime.Now;
                bmicrob.GetInsert(mmic);
            }
            M_Uinfo muinfo = buser.GetUserBaseByuserid(mu.UserID);
            string honame = "";
            if (muinfo.HoneyName != null && muinfo.HoneyName != "")
            {
                honame = muinfo.HoneyName;
            }
            else
            {
                honame = mu.UserName;
            }
            // The display name is HTML-encoded before it goes into the markup.
            logtxt.Text = Server.HtmlEncode(honame) + "," + this.getgreeting() + " [<a href=\"/user/logout.aspx?url=/t/\">退出</a>]";
            sear_input.Attributes.Add("onFocus=this.value", "");
        }

        //搜索
        protected void ibSearch_Click(object sender, ImageClickEventArgs e)
        {
            // The search text is URL-encoded into the key parameter, and the page moves there
            // through a client script.
            Response.Write("<script>location.href='../Search.aspx?key=" + Server.UrlEncode(sear_input.Text) + "';</script>");
        }

        //动态现时
        protected string getgreeting()
        {
            // Worked by hour: 12 gives noon; 20–22 evening; 13–19 afternoon; 6–11 morning; 0–5 and
            // 23 fall through to the last greeting.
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

        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (!FupFile.HasFile)
            {
                ReturnMessage("请指定一个上传文件");
                return;
            }

            if (!SiteConfig.SiteOption.EnableUploadFiles)
            {
                ReturnMessage("本站不允许上传文件！");
                return;
            }

            bool blflag = false;
            string strpath = "",
                   extension = "";

            string filedir = Server.MapPath("/UploadFiles/userface/");
            // Extensions are compared lowercased with a dot added, so "Photo.JPG" becomes ".jpg"
            // and is accepted.
            string[] filext = { "jpg", "png", "gif" };

            if (FupFile.HasFile)
            {
                //===检查类型是否合法
                extension = System.IO.Path.GetExtension(FupFile.FileName).ToLower();

                // For user 42 uploading "a.png" this is "/UploadFiles/userface/42_a.png".
                strpath = "/UploadFiles/userface/" + buser.GetLogin().UserID + "_" + FupFile.FileName;//按会员区分, 不覆盖他人头像

                for (int i = 0; i < filext.Length; i++)
                {
                    if (extension == "." + filext[i])
                    {
                        blflag = true;
                    }
                }

                //=======检查文件大小=========
                int fsize = 500 * 1024;//限制单个附件大小
                // The limit is 500 × 1024 = 512,000 bytes; a larger file clears blflag, so nothing
                // is saved even if its extension passed.
                if (FupFile.PostedFile.ContentLength > fsize)
                {
                    lblMessage.Text = "你的文件过大,单个附件小于 5M";
                    blflag = false;
                }
            }

            // A file with any other extension gets no message and is not saved.
            if (blflag)
            {
                //生成存储物理路径文件夹
                FileSystemObject.CreateFileFolder(filedir, HttpContext.Current);
                // The physical name is taken from strpath, so the file on disk carries the same
                // user-id prefix as the stored path.
                FupFile.PostedFile.SaveAs(filedir + System.IO.Path.GetFileName(strpath));

                M_Uinfo mu = buser.GetUserBaseByuserid(buser.GetLogin().UserID);
                if (mu != null)
                {
                    mu.UserFace = strpath;
                    // UpdateBase inserts a base row if the member has none, using the UserId that
                    // GetUserBaseByuserid set.
                    buser.UpdateBase(mu);
                    ClientScript.RegisterClientScriptBlock(GetType(), "script", "<script>alert('修改成功')</script>");
                }
            }
        }

        //返回提示信息
        private void ReturnMessage(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                System.Text.StringBuilder strB = new System.Text.StringBuilder();
                strB.Append("<script language=\"javascript\" type=\"text/javascript\">");
                // The message is placed inside double quotes in a call to DealwithUploadErrMessage
                // and registered as a startup script under the key "UpdateParent"; a second
                // registration under that key in the same request is ignored.
                strB.Append("  DealwithUploadErrMessage(\"" + message + "\");");
                strB.Append("</script>");
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "UpdateParent", strB.ToString());
            }

        }

        //获得图片
        protected string getuserface()
        {
            int userid = buser.GetLogin().UserID;
            M_Uinfo mu = buser.GetUserBaseByuserid(userid);
            if (mu.UserFace != null && mu.UserFace != "")
            {
                // Removing "~" turns an app-relative "~/..." path into a root-relative one; paths
                // saved by btnSave_Click already start with "/" and stay as they are.
                return mu.UserFace.Replace("~", "");
            }
            else
            {
                return "../../Images/userface/noface.gif";

            }
        }
    }
}
