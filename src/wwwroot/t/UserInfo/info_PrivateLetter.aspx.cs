/*
 * Lets a signed-in user send a private message to another user by name, stored as a topic record
 * with TopicType 3. Page_Load checks the login on every request. On first load it then creates a
 * default microblog record if the user has none, and prefills the recipient box from a topic id or
 * a user id in the query string. btb_Click checks the input and the recipient, inserts the message
 * and reports the outcome in tips. GetCallbackResult returns the result field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Model;

using EvreTix.Components;
public partial class Microb_UserInfo_info_PrivateLetter : System.Web.UI.Page, System.Web.UI.ICallbackEventHandler
{

    B_User buser = new B_User();
    B_Microb bmic = new B_Microb();
    B_Mbtopic bmbtopic = new B_Mbtopic();
    B_MbTheme bmbtheme = new B_MbTheme();
    private string result;

    protected void Page_Load(object sender, EventArgs e)
    {
        // This check sits outside the IsPostBack test, so postbacks such as the send button are
        // also redirected when there is no login.
        if (!buser.CheckLogin())
        {
            Response.Redirect("/t/Default.aspx"); return;
        }
        if (!IsPostBack)
        {
            M_UserInfo mu = buser.GetLogin();
            // Gives the user a default microblog record, because btb_Click sends only when such a
            // record exists.
            if (bmic.GetSelectUserid(mu.UserID) == null || bmic.GetSelectUserid(mu.UserID).id <= 0)
            {
                M_Microb mb = new M_Microb();
                mb.UserId = mu.UserID;
                mb.Keywords = "";
                mb.MbAdd = "";
                mb.MbContent = "";
                mb.Mbtitle = mu.UserName + "正在使用" + SiteConfig.SiteInfo.SiteName + "微博";
                mb.Record = "";
                mb.Description = "";
                mb.Attention = 0;
                mb.BlogURL = "";
                mb.Certification = 0;
                mb.Comment = 0;
                mb.Elect = 0;
                mb.Fans = 0;
                mb.MicroBoUrl = "";
                mb.Reprinted = 0;
                mb.Start = 1;
                mb.AddTime = DateTime.Now;
                bmic.GetInsert(mb);
            }
            
            //上一个页面传过来的
            int id = DataConverter.CLng(Request.QueryString["id"]);
            // An id names a topic; the recipient box is prefilled with the name of that topic's
            // MbID user.
            if (id > 0)
            {
                hfid.Value = id.ToString();
                M_Mbtopic mbtopic = bmbtopic.GetSelect(id);

                if (mbtopic != null)
                {
                    M_UserInfo mbinfo = buser.GetUserByUserID(mbtopic.MbID);
                    txtTo.Text = mbinfo.UserName;
                }
            }
            else
            {
                // Otherwise a uid names the recipient directly; it is skipped when it matches the
                // viewer's own id.
                int iid = DataConverter.CLng(Request.QueryString["uid"]);
                if (iid != buser.GetLogin().UserID)
                {
                    M_UserInfo mbinfo = buser.GetUserByUserID(iid);
                    txtTo.Text = mbinfo.UserName;
                }
            }
        }
    }
    public void RaiseCallbackEvent(string eventArgument)
    {
        string[] str = eventArgument.Split(new string[] { @"|gzjoin|" }, StringSplitOptions.None);
    }
    public string GetCallbackResult()
    {
        return result;
    }
    protected void btb_Click(object sender, EventArgs e)
    {
        string toname = txtTo.Text;

        string ccontent = txt_Content.Text;

        M_UserInfo mu = buser.GetLogin();

        //返回IP和地址
        B_IPScaner iPScaner = new B_IPScaner();

        M_Mbtopic model = new M_Mbtopic();


        // Checks run in this order: content present, sender's microblog record present, recipient
        // not the sender, recipient exists. When the sender's record is missing, tips is left
        // unchanged.
        if (!string.IsNullOrEmpty(txt_Content.Text))//判断是否有输入状态
        {
            M_Microb microb = bmic.GetSelectUserid(mu.UserID);

            if (microb != null && microb.UserId > 0)
            {
                //判断要发送的用户是否存在。
                M_UserInfo userinfo = buser.GetUserIDByUserName(toname);
                //自己不能给自己发私信
                if (userinfo != null && userinfo.UserID == buser.GetLogin().UserID)
                {
                    tips.InnerHtml = "不能给自己发私信!"; return;
                }
                if (userinfo!=null&&userinfo.UserID > 0)
                {
                    model.ChangeIP = iPScaner.IPLocation();
                    model.ChangeTime = System.DateTime.Now;
                    model.ClassID = 0;
                    model.Comment = 0;
                    model.Content = txt_Content.Text;
                    model.CreateIP = iPScaner.IPLocation();
                    model.CreateTime = System.DateTime.Now;
                    // Inputer holds the recipient's name, while MbID holds the sender's id.
                    model.Inputer = userinfo.UserName;
                    model.MbID = mu.UserID;
                    model.ParentID = 0;
                    model.IsRead = 0;
                    model.Recommend = 0;
                    model.Sendto = 0;
                    model.ImgUrl = "";
                    model.Title = "";
                    model.TopicClass = 1;
                    model.Elect = 0;
                    model.SendType = 0;
                    model.Start = 1;
                    model.TopicType = 3;
                    // When the page was opened from a topic, that topic's id is kept as
                    // ForwardTID; ForId stays 0.
                    if (DataConverter.CLng(Request.QueryString["id"]) > 0)
                    {
                        model.ForwardTID = DataConverter.CLng(Request.QueryString["id"]);
                    }
                    model.ForId = 0;
                    bmbtopic.GetInsert(model);
                    txt_Content.Text = "";
                    // After the insert, the box is cleared and UpadateMicrob is called with the
                    // sender's id and the current time.
                    buser.UpadateMicrob(mu.UserID, System.DateTime.Now);

                    tips.InnerHtml = "发送成功!";
                    return;
                   
                }
                else //用户不存在
                {
                    tips.InnerHtml = "该用户不存在!";
                    return;
                }

            }
        }
        else
        {
            tips.InnerHtml = "请输入内容";
        }

    }

  
}
