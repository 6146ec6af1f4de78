/*
 * Shows the logged-in user's friends in one group as a paged list, and lets the user move a friend
 * to another group or delete a friend. Every load first requires a login. A ToGroup query then
 * moves the friend record named by curid and raises the follow counts, and after that the group's
 * members are bound again. ShowDivStr, GetName and GetPic take values for each item in the list,
 * and the delete handler binds the same group again after removing a record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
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

public partial class Microb_UserInfo_UserGroup : System.Web.UI.Page
{
    B_User ubll = new B_User();
    B_UserFriend ufbll = new B_UserFriend();
    B_Microb bmic = new B_Microb();
    protected void Page_Load(object sender, EventArgs e)
    {
        liSite.Text = "<a href='" + SiteConfig.SiteInfo.SiteUrl + "'>" + SiteConfig.SiteInfo.SiteName + "首页</a>";
        if (ubll.CheckLogin() != true)
        {
            Response.Redirect("/t/Default.aspx");//登录才能进来
            return;
        }
        M_UserInfo userinfo = ubll.GetLogin();
        M_Uinfo ubaseinfo = ubll.GetUserBaseByuserid(userinfo.UserID);
        // The nickname (HoneyName) is used when it is set, otherwise the account name, and either
        // one is HTML-encoded before it goes into the greeting label.
        string stname = "";
        if (ubaseinfo.HoneyName != null && ubaseinfo.HoneyName != "")
        {
            stname = ubaseinfo.HoneyName;
        }
        else
        {
            stname = userinfo.UserName;
        }
        logtxt.Text = Server.HtmlEncode(stname) + "," + getgreeting()+" [<a href=\"/user/logout.aspx?url=/t/\">退出</a>]";
        //判断移动的目的地
        if (Request.QueryString["ToGroup"] != null)
        {
            // The move runs on every load that carries ToGroup, postbacks included, so the check
            // below keeps a repeated request from moving the friend again and raising the counts
            // twice.
            M_UserFriendTable ufinfo = ufbll.GetUserFriendByID(DataConverter.CLng(Request.QueryString["curid"]));
            //只移动自己的好友, 已在目标组(刷新或回发)时不再移动和计数
            if (ufinfo.UserID == userinfo.UserID && ufinfo.GroupID != DataConverter.CLng(Request.QueryString["ToGroup"]))
            {
                ufinfo.GroupID = DataConverter.CLng(Request.QueryString["ToGroup"]);
                ufbll.UpdateUserFriend(ufinfo);
                //当前用户的关注数加1
                M_Microb curmicinfo = bmic.GetSelectUserid(userinfo.UserID);
                curmicinfo.Attention = curmicinfo.Attention + 1;
                bmic.GetUpdate(curmicinfo);
                //被移动用户的粉丝数加1
                M_Microb friendicinfo = bmic.GetSelectUserid(ufinfo.FriendID);
                if (friendicinfo != null && friendicinfo.UserId > 0)
                {
                    friendicinfo.Fans = friendicinfo.Fans + 1;
                    bmic.GetUpdate(friendicinfo);
                }
            }
        }
        // Only the group returned for the argument 1 is listed; if the user has no such group,
        // nothing is bound.
        M_UserFriendGroup model = ufbll.GetGroupByid(userinfo.UserID, 1);//获取用户在Microb中设置的可见组
        if (model != null && model.ID > 0)
        {
            List<M_UserFriendTable> list = ufbll.GetUserFriendByUserID(userinfo.UserID, 1, model.ID, 0);//当前组的成员
            this.GetUserFriend(list);
        }
        sear_input.Attributes.Add("onFocus=this.value", "");
    }
    protected void ibSearch_Click(object sender, ImageClickEventArgs e)
    {
        Response.Write("<script>location.href='../Search.aspx?key=" + Server.UrlEncode(this.sear_input.Text) + "';</script>");
    }
    protected string getgreeting()
    {
        // Hours 13 to 19 give the afternoon text, 6 to 11 morning, 12 noon and 20 to 22 evening;
        // hours 0 to 5 and 23 fall through to the last branch, since 23 fails "Hour < 23".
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
    /// <summary>
    /// 根据ID获取用户名
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    protected string GetName(string id)
    {
        // int.Parse throws if the id passed in is not numeric.
        return ubll.GetUserByUserID(int.Parse(id)).UserName;
    }
    /// <summary>
    /// 绑定
    /// </summary>
    /// <param name="list"></param>
    private void GetUserFriend(List<M_UserFriendTable> list)
    {
        int CurrentPage;
        // On a postback the DropDownList1 form value wins over the CurrentPage query value; when
        // neither is present the converted 0 is raised to 1 below.
        if (Request.Form["DropDownList1"] != null)
        {
            CurrentPage = Convert.ToInt32(Request.Form["DropDownList1"]);
        }
        else
        {
            CurrentPage = Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        if (CurrentPage < 1)
        {
            CurrentPage = 1;
        }
        PagedDataSource objPds1 = new PagedDataSource();
        objPds1.DataSource = list;
        objPds1.AllowPaging = true;
        objPds1.PageSize = 12;
        // Page numbers start at 1 and the index at 0, so CurrentPage 3 gives index 2, which is
        // items 25 to 36 at 12 per page.
        objPds1.CurrentPageIndex = CurrentPage - 1;
        DataList1.DataSource = objPds1;
        DataList1.DataBind();
    }
    /// <summary>
    /// 绑定DIV
    /// </summary>
    /// <param name="uid">当前用户ID</param>
    /// <param name="curid">被移动用户ID</param>
    /// <returns></returns>
    protected string ShowDivStr(string uid, string curid)
    {


        M_UserFriendTable ufinfo = ufbll.GetUserFriendByID(Convert.ToInt32(curid));

        string strreturn = "<div class=title>从" + "<font color=red>" + ufinfo.GroupName + "</font>移入" + "</div>";

        DataTable dt = ufbll.GetGroup(Convert.ToInt32(uid));//分组
        if (dt != null && dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The friend's current group is left out so every entry is a real move; each entry
                // calls the client-side SpanClick with the friend record ID and the target group
                // ID.
                if (dt.Rows[i]["ID"].ToString() != ufinfo.GroupID.ToString())
                {
                    strreturn += "<div class=menuitems><span style=padding-left:20px;cursor:hand; onclick=SpanClick(" + curid + "," + dt.Rows[i]["ID"].ToString() + ")>" + dt.Rows[i]["GroupName"].ToString() + "</span></div>";
                }
            }
        }
        return strreturn;
    }
    /// <summary>
    /// 彩色图片
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    protected string GetPic(string id)
    {
        return ubll.GetUserBaseByuserid(int.Parse(id)).UserFace;
    }

    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        LinkButton lbbtn = sender as LinkButton;
        // The button's parent DataListItem gives the row index, and that index picks the friend
        // record's key from DataKeys.
        DataListItem dli = lbbtn.Parent as DataListItem;

        int id = int.Parse(this.DataList1.DataKeys[dli.ItemIndex].ToString());//当前ID
        ufbll.DelUserFriend(id);

        //当前用户的ID
        M_UserInfo userinfo = ubll.GetLogin();

        // Page_Load has already bound the list before this handler runs, so it is bound again here
        // to drop the deleted friend.
        M_UserFriendGroup model = ufbll.GetGroupByid(userinfo.UserID, 1);//获取用户在Microb中设置的可见组
        if (model != null && model.ID > 0)
        {
            List<M_UserFriendTable> list = ufbll.GetUserFriendByUserID(userinfo.UserID, 1, model.ID, 0);//当前组的成员
            this.GetUserFriend(list);
        }
    }
}
