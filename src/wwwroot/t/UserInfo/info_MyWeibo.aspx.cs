/*
 * Renders a user's microblog profile page. On first load it requires a login and picks the profile
 * owner from the uid query value, falling back to the logged-in user. It makes sure the logged-in
 * user has a microblog record, then fills in the profile, counters, blog and intro text, follow,
 * block and message links, the owner's paged post list, the newest members, themes and tags.
 * Shared state flows through the hidden field hfid (read by BindMyMicrob) and the microb field
 * (read by GetFriendinfo), so Page_Load must set both before calling those methods. The remaining
 * public and protected helpers turn ids and text into HTML strings, and the button handlers
 * redirect with key or uid values.
 */
using System;
using EvreTix.Model;
using System.Data;
using EvreTix.Common;
using EvreTix.BLL;
using EvreTix.Components;
using System.Web;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Weibo_UserInfo_info_MyWeibo : CompressViewState
{
    protected M_UserInfo userInfo = new M_UserInfo();
    protected B_User ull = new B_User();
    /// <summary>
    /// Holds the page owner's microblog record once Page_Load reaches the certification step.
    /// GetFriendinfo reads its PrivateLetter value, so it must be loaded before that call.
    /// </summary>
    protected M_Microb microb = new M_Microb();
    protected B_Microb mll = new B_Microb();
    protected B_Mbtopic tll = new B_Mbtopic();
    protected B_MbTheme bmbtheme = new B_MbTheme();
    protected B_UserFriend buserfriend = new B_UserFriend();
    protected B_WBUser wbUser = new B_WBUser();
    protected void Page_Load(object sender, EventArgs e)
    {
        // All loading happens only on the first request. Postbacks keep the control state from
        // view state, and only the attribute line at the end of this method runs for them.
        if (!IsPostBack)
        {
            // Response.Redirect with one argument ends the response by aborting the thread, so
            // nothing below runs for a visitor who is not logged in.
            if (!ull.CheckLogin())
            {
                Response.Redirect("/t/Default.aspx");
            }
            
            liSite.Text = "<a href='" + SiteConfig.SiteInfo.SiteUrl + "'>" + SiteConfig.SiteInfo.SiteName + "首页</a>";
            M_UserInfo pageUser = null;

            // The uid is used only when it is present and converts to a number above zero.
            // Otherwise pageUser stays null and is resolved from the login below.
            if (!string.IsNullOrEmpty(Request.QueryString["uid"])
              && DataConverter.CLng(Request.QueryString["uid"]) > 0)
            {
                int uid = DataConverter.CLng(Request.QueryString["uid"]);
                pageUser = ull.GetUserByUserID(uid);
            }
            if ((null == pageUser || pageUser.UserID <= 0))
            {
                if (!ull.CheckLogin())
                {
                    Response.Redirect("/t/Default.aspx");
                }
            }
            // With no usable uid, or one matching no user, the page shows the logged-in user's own
            // profile.
            if ((null == pageUser || pageUser.UserID <= 0))
            {
                pageUser = ull.GetLogin();
            }
            // The rest runs only when the resolved owner has a positive id. For example, uid=0 or
            // a missing uid leads to the logged-in user, who passes this check.
            if (null != pageUser && pageUser.UserID > 0)
            {
                BindPeo();
                M_UserInfo userModel = ull.GetLogin();
                // Makes sure the logged-in user, not the page owner, has a microblog record. If
                // none exists, it inserts a default with all counters at zero, Start set to 1, and
                // a title made from the user name and the site name.
                if (mll.GetSelectUserid(userModel.UserID) == null || mll.GetSelectUserid(userModel.UserID).id <= 0)
                {
                    M_Microb mabm = new M_Microb();
                    mabm.UserId = userModel.UserID;
                    mabm.Keywords = "";
                    mabm.MbAdd = "";
                    mabm.MbContent = "";
                    mabm.Mbtitle = userModel.UserName + "正在使用" + SiteConfig.SiteInfo.SiteName + "微博";
                    mabm.Record = "";
                    mabm.Description = "";
                    mabm.Attention = 0;
                    mabm.BlogURL = "";
                    mabm.Certification = 0;
                    mabm.Comment = 0;
                    mabm.Elect = 0;
                    mabm.Fans = 0;
                    mabm.MicroBoUrl = "";
                    mabm.Reprinted = 0;
                    mabm.Start = 1;
                    mabm.AddTime = DateTime.Now;
                    mll.GetInsert(mabm);
                }

                // Reloads the owner whenever uid is non-empty. The hidden field below takes its id
                // from this result, and BindMyMicrob later reads that field.
                if (Request.QueryString["uid"] != null && Request.QueryString["uid"] != "")
                {
                    pageUser = ull.GetUserByUserID(DataConverter.CLng(Request.QueryString["uid"]));
                }
                //找这个人的id放到隐藏标签中
                hfid.Value = pageUser.UserID.ToString();

                //基本资料
                M_Uinfo ubases = ull.GetUserBaseByuserid(pageUser.UserID);
                // The name for the greeting is the logged-in user's nickname (HoneyName) when set,
                // otherwise the account name.
                string loginName = "";
                M_Uinfo ubasel = ull.GetUserBaseByuserid(userModel.UserID);
                if (ubasel != null && !string.IsNullOrEmpty(ubasel.HoneyName))
                {
                    loginName = ubasel.HoneyName;
                }
                else
                {
                    loginName = userModel.UserName;
                }

                // The owner is shown by nickname when one is set, otherwise by user name. Both
                // labels get the same text here, and Bname may get a marker appended further down.
                if (ubases.HoneyName != null && ubases.HoneyName != "")
                {
                    Bname.Text = Server.HtmlEncode(ubases.HoneyName);
                    lblName.Text = Server.HtmlEncode(ubases.HoneyName);
                }
                else
                {
                    Bname.Text = pageUser.UserName;
                    lblName.Text = pageUser.UserName;
                }


                // Greets the logged-in user with a phrase picked by the current hour in
                // getgreeting, followed by a logout link that returns to /t/.
                logtxt.Text = Server.HtmlEncode(loginName) + "," + getgreeting() + " [<a href=\"/user/logout.aspx?url=/t/\">退出</a>]";
                Image1.ImageUrl = ubases.UserFace;
                lblAddress.Text = ubases.Province + "   " + ubases.County;

                // If any one of QQ, birthday or MSN is filled in, the placeholder panel p123 is
                // hidden and all three labels are set. An empty field then shows only its prefix.
                if (!string.IsNullOrEmpty(ubases.QQ) || !string.IsNullOrEmpty(ubases.BirthDay) || !string.IsNullOrEmpty(ubases.MSN))
                {
                    p123.Visible = false;
                    labQQ.Text = "QQ:" + ubases.QQ;
                    BirthDay.Text = "生日:" + ubases.BirthDay;
                    lbqMSN.Text = "MSN:" + ubases.MSN;
                }
                else
                {
                    p123.Visible = true;
                }

                // Loads the owner's microblog record into the shared field. GetFriendinfo and the
                // counters below depend on it.
                int microbUserID = pageUser.UserID;
                microb = mll.GetSelectUserid(microbUserID);
                if (ubases.HoneyName != null && ubases.HoneyName != "")
                {
                    // A Certification value of 1 appends "&nbsp;U" to the displayed name.
                    if (microb.Certification == 1)
                    {
                        Bname.Text = Server.HtmlEncode(ubases.HoneyName) + "&nbsp;U";
                    }
                    loginName = ubases.HoneyName;
                }
                else
                {
                    if (microb.Certification == 1)
                    {
                        Bname.Text = pageUser.UserName + "&nbsp;U";
                    }
                    loginName = pageUser.UserName;
                }
                Fans.Text = microb.Fans.ToString();
                Attention.Text = microb.Attention.ToString();
                // The post count is looked up by user name, not by user id.
                Allnum.Text = mll.Select_Unum(pageUser.UserName).ToString();

                if (!string.IsNullOrEmpty(microb.BlogURL))
                {
                    string blogurl = microb.BlogURL;
                    if (blogurl.IndexOf("http://") == -1)
                    {
                        blogurl = "http://" + blogurl;
                    }
                    spAdd.InnerHtml = "<a href=" + blogurl + " target=\"_blank\"><font style='font-size:12px'>" + blogurl + "</font></a>";
                }
                else if (userModel.UserID == pageUser.UserID)
                {
                    spAdd.InnerHtml = "<a href='/t/UserInfo/info_Jiben.aspx'><font style='font-size:12px'>添加</font></a><font style='font-size:12px;color:black'>自己的博客地址</font>";
                }
                else
                {
                    spAdd.InnerHtml = "<font style='font-size:12px;color:black'>TA还没有添加自己的博客地址</font>";
                }

                // The block link is offered only on someone else's page. GetFriendinfo replaces it
                // with a static label when either user has already blocked the other.
                if (userModel.UserID != pageUser.UserID)
                {
                    liBlack.Text = " &nbsp;&nbsp;<a href='javascript:void(0)' onclick=\"Attion('2','" + pageUser.UserID + "',1," + userModel.UserID + ")\">拉入黑名单</a>";
                }

                if (!string.IsNullOrEmpty(pageUser.Remark))
                {
                    spIncon.InnerHtml = "<font style='font-size:12px;color:black'>" + pageUser.Remark + "</font>";
                }
                else if (userModel.UserID == pageUser.UserID)
                {
                    spIncon.InnerHtml = "<font style='font-size:12px;color:black'>快来</font><a href='/t/UserInfo/info_Jiben.aspx'><font style='font-size:12px'>介绍一下自己，</font></a><font style='font-size:12px;color:black'>获得更多人关注</font>";
                }
                else
                {
                    spIncon.InnerHtml = "<font style='font-size:12px;color:black'>TA还没有填写个人介绍</font>";
                }
                // Edit panels are shown only to the owner. Visitors instead get the @TA button,
                // handled by fabuid_Click.
                if (userModel.UserID == pageUser.UserID)
                {
                    DivUpd.Visible = true;
                    DivLab.Visible = true;
                }
                else {
                    DivUpd.Visible = false;
                    DivLab.Visible = false;
                    fabuid.Text = "@TA";
                }
                //加载我的微博列表
                BindMyMicrob();
                //加载最新加入
                DataTable joinTable = ull.HouseUser(7);
                // Shows the seven newest members in one page of seven. Paging is enabled, but the
                // current page index stays at its default of 0.
                if (joinTable != null)
                {
                    PagedDataSource ps = new PagedDataSource();
                    ps.AllowPaging = true;
                    ps.PageSize = 7;
                    ps.DataSource = joinTable.DefaultView;
                    Repeater1.DataSource = ps;
                    Repeater1.DataBind();
                    joinTable.Dispose();
                }

                //微博话题
                BindTheme();
                //加载关注信息
                GetFriendinfo(pageUser.UserID);
                // The tags are looked up by the id of the owner's microblog record, not by user
                // id.
                int microbId = mll.GetSelectUserid(pageUser.UserID).id;

                //标签
                DataTable  dtlable = wbUser.GetBiaoQianById(microbId);
                // The loop leaves Tag holding the last row's BiaoQian, so only the last row
                // decides visibility. If it is empty, the placeholder labless is shown and the
                // list is not bound.
                if (dtlable != null && dtlable.Rows.Count>0)
                {
                    string Tag = "";

                    foreach (DataRow dr in dtlable.Rows)
                    {
                        Tag = dr["BiaoQian"].ToString();
                    }
                    if (Tag == "")
                    {
                        lables.Visible = false;
                        labless.Visible = true;
                    }
                    else 
                    { 
                        lables.Visible = true;
                        labless.Visible = false;
                        dlBiaoQian.DataSource = dtlable;
                        dlBiaoQian.DataBind();
                        dtlable.Dispose();
                    }
                }
            }
        }
        // Runs on every request, including postbacks. It adds an attribute whose name is the whole
        // string "onFocus=this.value" and whose value is empty.
        sear_input.Attributes.Add("onFocus=this.value", "");
    }

    /// <summary>
    /// 加载微博好友关注数据
    /// </summary>
    /// <param name="userid"></param>
    private void GetFriendinfo(int userid)
    {
        // Does nothing for anonymous visitors or when the logged-in user is viewing their own
        // page.
        M_UserInfo loginUser = ull.GetLogin();
        if (null != loginUser && loginUser.UserID > 0 && loginUser.UserID != userid)
        {
            // ml is the relation from the logged-in user to the owner, and m2 is the reverse
            // relation.
            M_UserFriendTable ml = buserfriend.GetUserFriendByUserIDAndFriendID(loginUser.UserID, userid);
            M_UserFriendTable m2 = buserfriend.GetUserFriendByUserIDAndFriendID(userid, loginUser.UserID);
            // The && operators bind tighter than ||, so this reads: either relation exists and is
            // marked blocked. A block in either direction takes priority over every follow state.
            if (null != ml && ml.BlackGroup == 1 || null != m2 && m2.BlackGroup == 1)
            {
                liBlack.Text = " &nbsp;&nbsp;<a href='javascript:void(0)')\">已拉入黑名单</a>";
            }
            else if (null != ml && null != m2 && ml.UserID > 0 && m2.UserID > 0 && ml.BlackGroup != 1 && m2.BlackGroup != 1)
            {
                spHtml.InnerHtml = "<font style='font-size:12px;color:gray'>互相关注</font> <a href='javascript:void(0)' onclick='Attion(1," + userid + ",2," + loginUser.UserID + ")'><font style='font-size:12px'> | 取消</font></a>";
            }
            else if (null != ml && ml.UserID > 0 && ml.BlackGroup != 1)
            {
                spHtml.InnerHtml = "<font style='font-size:12px;color:gray'>已关注</font> <a href='javascript:void(0)' onclick='Attion(1," + userid + ",2," + loginUser.UserID + ")'><font style='font-size:12px'> | 取消</font></a>";
            }
            else
            {
                spHtml.InnerHtml = "<font style='font-size:12px;color:#FF6D00'><a href='javascript:void(0)' onclick='Attion(0," + userid + ",2," + loginUser.UserID + ")'><font style='font-size:12px'>+加关注</font></a>";
            }

            M_Microb m3 = mll.GetSelectUserid(userid);
            if (null != m3 && m3.id > 0)
            {
                // The message link appears when the owner's PrivateLetter is 1 and an unblocked
                // relation from the viewer exists. It also appears when the shared microb field,
                // loaded for the same owner in Page_Load, has PrivateLetter 0.
                if (m3.PrivateLetter == 1 && null != ml && ml.BlackGroup != 1)
                {
                    liLetter.Text = "<a href='javascript:void(0)' onclick='SelectLet()'>发私信</a>";
                }
                if (microb.PrivateLetter == 0)
                {
                    liLetter.Text = "<a href='javascript:void(0)' onclick='SelectLet()'>发私信</a>";
                }
            }
        }
    }

    /// <summary>
    /// 加载([我]的微博列表)模块内容
    /// </summary>
    private void BindMyMicrob()
    {
        // Twenty posts per page. CurrPage is 1-based in the URL, while CurrentPageIndex is
        // 0-based.
        const int pageSize = 20;
        int curPage = DataConverter.CLng(Request.QueryString["CurrPage"]);   //当前页

        PagedDataSource ObjPds = new PagedDataSource();
        // A positive Type value clears the search key, so type filtering and keyword search are
        // not combined.
        int type = DataConverter.CLng(Request.QueryString["Type"]);   //控制换页
        string key = Request.QueryString["key"];
        if (type > 0) key = "";
        top_s_input.Value = key;   //模糊搜索的关键字

        // Reads the owner id that Page_Load stored in hfid, so hfid must be set before this method
        // is called.
        string userid = this.hfid.Value;   //当前所在页面的用户id
        DataTable dtMicrb = tll.Select_UserBKey(userid, key, type);   //加载数据[我]的微博数据
        if (dtMicrb != null && dtMicrb.Rows.Count > 0)
        {
            ObjPds.DataSource = dtMicrb.DefaultView;
            ObjPds.AllowPaging = true;
            ObjPds.PageSize = pageSize;

            // Rounds the page count up. For example, 45 rows give 45 / 20 = 2 full pages with 5
            // rows left over, so totalPage is 3.
            int remainder = dtMicrb.Rows.Count % pageSize;
            int totalPage = dtMicrb.Rows.Count / pageSize;
            if (remainder > 0)
            {
                totalPage += 1;
            }

            // Clamps the requested page into range. With 3 pages, CurrPage 0 or missing gives
            // index 0, CurrPage 2 gives index 1, and CurrPage 7 gives index 2.
            if (curPage <= 0)
                ObjPds.CurrentPageIndex = 0;
            else if (curPage >= totalPage)
            {
                ObjPds.CurrentPageIndex = totalPage - 1;
            }
            else
            {
                ObjPds.CurrentPageIndex = curPage - 1;
            }

            this.MicrobList.DataSource = ObjPds;
            this.MicrobList.DataBind();

            this.PageList.InnerHtml = "";
            //分页
            if (ObjPds.CurrentPageIndex > 0)
            {
                this.PageList.InnerHtml += "<div class='pagelist' style='width:65px'><a href='info_MyWeibo.aspx?CurrPage=" + ObjPds.CurrentPageIndex + "&key=" + key + "&Type=" + type + "&uid=" + hfid.Value + "' >上一页</a></div>";
            }
            // While the current index is below 5, or there are at most 10 pages, pages 1 to 10 are
            // listed, up to the page count.
            if (ObjPds.CurrentPageIndex < 5 || ObjPds.PageCount <= 10)
            {
                for (int i = 1; i <= 10; i++)
                {
                    if (i <= ObjPds.PageCount)
                    {
                        if (i == ObjPds.CurrentPageIndex + 1)
                        {
                            PageList.InnerHtml += "<div class='pagelistCurr'><a href='info_MyWeibo.aspx?CurrPage=" + i.ToString() + "&key=" + key + "&Type=" + type + "&uid=" + hfid.Value + "' >" + i.ToString() + "</a></div>";
                        }
                        else
                        {
                            PageList.InnerHtml += "<div class='pagelist'><a href='info_MyWeibo.aspx?CurrPage=" + i.ToString() + "&key=" + key + "&Type=" + type + "&uid=" + hfid.Value + "' >" + i.ToString() + "</a></div>";
                        }
                    }
                }
            }
            else
            {
                // Otherwise the list shows page 1, an ellipsis, then pages from index-3 to index+6
                // that do not exceed the page count. For example, index 7 (page 8) of 20 pages
                // lists pages 4 to 13.
                this.PageList.InnerHtml += "<div class='pagelist'><a href='info_MyWeibo.aspx?CurrPage=1&key=" + key + "&Type=" + type + "&uid=" + hfid.Value + "' >1</a></div>";
                PageList.InnerHtml += "<div class='pagesh'>...</div>";
                for (int i = ObjPds.CurrentPageIndex - 3; i <= ObjPds.CurrentPageIndex + 6; i++)
                {
                    if (i <= ObjPds.PageCount)
                    {
                        if (i == ObjPds.CurrentPageIndex + 1)
                        {
                            PageList.InnerHtml += "<div class='pagelistCurr'><a href='info_MyWeibo.aspx?CurrPage=" + i.ToString() + "&key=" + key + "&Type=" + type + "&uid=" + hfid.Value + "' >" + i.ToString() + "</a></div>";
                        }
                        else
                        {
                            PageList.InnerHtml += "<div class='pagelist'><a href='info_MyWeibo.aspx?CurrPage=" + i.ToString() + "&key=" + key + "&Type=" + type + "&uid=" + hfid.Value + "' >" + i.ToString() + "</a></div>";
                        }
                    }
                }
            }
            // The next-page link is shown unless the current page is the last one, and it points
            // to CurrentPageIndex + 2. For example, index 0 links to CurrPage=2.
            if (ObjPds.CurrentPageIndex != ObjPds.PageCount - 1)
            {
                this.PageList.InnerHtml += "<div class='pagelist' style='width:65px'><a href='info_MyWeibo.aspx?CurrPage=" + (ObjPds.CurrentPageIndex + 2).ToString() + "&key=" + key + "&Type=" + type + "&uid=" + hfid.Value + "' >下一页</a></div>";
            }
            dtMicrb.Dispose();
        }
    }

    /// <summary>
    /// 格式化时间
    /// </summary>
    /// <param name="datetimes"></param>
    /// <returns></returns>
    protected string GetTimeFormat(string datetimes)
    {
        // Formats as month and day, two non-breaking spaces, then hour and two-digit minute. For
        // example, hour 9 and minute 5 give "9:05".
        DateTime dt = DataConverter.CDate(datetimes);
        return dt.Month + "月" + dt.Day + "日&nbsp;&nbsp;" + dt.Hour + ":" + dt.Minute.ToString("00");
    }

    /// <summary>
    /// 加载([我的微博话题]Repeater)模块
    /// </summary>
    private void BindTheme()
    {
        // Binds the theme list only when the query returns rows. Otherwise the repeater keeps its
        // previous state.
        DataTable dt = bmbtheme.SelectOrderAtten(10, 0, -1);
        if (dt != null && dt.Rows.Count > 0)
        {
            this.repTheme.DataSource = dt.DefaultView;
            this.repTheme.DataBind();
            dt.Dispose();
        }
    }

    /// <summary>
    ///返回当前微博地址
    /// </summary>
    /// <returns></returns>
    protected string getblogurl()
    {
        // Returns this page's address, keeping the uid query value when one is present.
        if (Request.QueryString["uid"] != null && Request.QueryString["uid"] != "")
        {
            return "/t/UserInfo/info_MyWeibo.aspx?uid=" + Request.QueryString["uid"];
        }
        else return "/t/UserInfo/info_MyWeibo.aspx";
    }

    /// <summary>
    /// 根据当前时间返回问候语
    /// </summary>
    /// <returns></returns>
    protected string getgreeting()
    {
        // Hours 13–19 give the afternoon greeting, 6–11 the morning one, 12 the noon one, and
        // 20–22 the evening one. Hours 23 and 0–5 fall to the last branch.
        if (System.DateTime.Now.Hour > 12 && System.DateTime.Now.Hour <= 19) return "下午好";
        else if (System.DateTime.Now.Hour < 12 && System.DateTime.Now.Hour > 5) return "上午好";
        else if (System.DateTime.Now.Hour == 12) return "中午好";
        else if (System.DateTime.Now.Hour < 23 && System.DateTime.Now.Hour > 19) return "晚上好";
        else return "凌晨好";
    }

    /// <summary>
    /// 显示微博表情
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    protected string ShowIco(string id)
    {
        // Loads the post text by id, then turns emoticon tags and video tags into HTML.
        string str = tll.GetContents(id);
        string[] s =  
                "[呵呵],smile.gif|[嘻嘻],tooth.gif|[哈哈],laugh.gif|[爱你],love.gif|[泪],sad.gif|[晕],dizzy.gif|[困],sleepy.gif|[汗],sweat.gif|[怒],angry.gif|[哼],hate.gif|[抓狂],crazy.gif|[蛋糕],cake.gif|[咖啡],cafe_org.gif|[伤心],unheart.gif|[下雨],rain.gif|[猪头],pig.gif|[月亮],moon.gif|[冰棍],ice.gif|[帽子],hat_org.gif|[干杯],cheer.gif|[礼花],bingo_org.gif|[微风],wind_org.gif|[雨伞],umb_org.gif|[电视机],tv_org.gif|[星],star_org.gif|[话筒],star_org.gif|[音乐],music_org.gif|[电影],movie_org.gif|[唱歌],ktv_org.gif|[房子],house_org.gif|[足球],football.gif|[阴天],dark_org.gif".Split('|');

        // Each pipe-separated item is a "[tag],file" pair. The brackets are escaped so the tag
        // matches literally as a regex, and every occurrence becomes an img tag pointing to that
        // file.
        foreach (string item in s)
        {
            string[] pro = item.Split(',');
            string key = pro[0].Replace("[", "\\[").Replace("]", "\\]");
            string value = pro[1];
            str = Replace(str, key, "<img src=\"/App_Themes/Microblog/images/" + value + "\"  />");

            //视频
            Match m = null;
            // Video matching sits inside the emoticon loop. Each pass converts the first remaining
            // [video]url[/video] match, together with any identical copies, into an embed tag, so
            // several different videos get converted over the passes.
            try
            {
                Regex re = new Regex(@"\[video\](?<protocol>https?|ftp)://(?<domain>[-A-Z0-9.]+)(?<file>/[-A-Z0-9+&@#/%=~_|!:,.;]*)?(?<parameters>\?[A-Z0-9+&@#/%=~_|!:,.;]*)?\[/video\]", RegexOptions.IgnoreCase);
                m = re.Match(str);
                if (m.Success)
                {
                    // The embed uses the address between the video tags both as the source and in
                    // FlashVars.
                    string videostr = m.Value.Replace("[video]", "").Replace("[/video]", "");
                    string replaceStr = "<br /><EMBED class=embedCL type=application/x-shockwave-flash pluginspage=http://www.macromedia.com/go/getflashplayer src="
                        + videostr + " allowFullScreen=\"true\" quality=\"high\" width=\"360px\" height=\"280px\" FlashVars=\"vcastr_file=" + videostr + "\"></EMBED>";
                    str = str.Replace(m.Value, replaceStr);
                }
            }
            catch (ArgumentException)
            {
            }
        }

        return str;
    }

    /// <summary>
    /// 正则替换
    /// </summary>
    /// <param name="content"></param>
    /// <param name="fromtxt"></param>
    /// <param name="totxt"></param>
    /// <returns></returns>
    protected string Replace(string content, string fromtxt, string totxt)
    {
        string retval = null;
        try
        {
            // fromtxt is compiled as a regular expression. An invalid pattern throws
            // ArgumentException, which is caught, and the method then returns null instead of the
            // content.
            Regex re = new Regex(fromtxt);
            retval = re.Replace(content, totxt);
        }
        catch (ArgumentException)
        {
        }
        return retval;
    }

    protected void ibSearch_Click(object sender, ImageClickEventArgs e)
    {
        // The search text is URL-encoded and placed in a script that sends the browser to the
        // search page.
        Response.Write("<script>location.href='/t/Search.aspx?key=" + Server.UrlEncode(sear_input.Text) + "';</script>");
    }

    /// <summary>
    /// 获取最新微博
    /// </summary>
    /// <param name="userid"></param>
    /// <returns></returns>
    public string GetLastMob(string userid)
    {
        // Looks up the user's latest post, strips any EMBED blocks, and keeps at most 7
        // characters. For example, a 10-character text becomes its first 7 characters plus "...".
        M_Mbtopic model = tll.GetSelect_userid(DataConverter.CLng(userid));
        string str = "";
        if (model != null && model.id > 0)
        {
            str = Regex.Replace(model.Content, "<EMBED(.*?)</EMBED>", "");
            if (str.Length <= 7)
            {
                return str;
            }
            return str.Substring(0, 7) + "...";
        }

        return str;
    }

    /// <summary>
    /// 加载操作([删除][转发][评论])
    /// </summary>
    /// <param name="Inputer"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetLink(string Inputer, string id)
    {
        // The comment link is labeled with the author's user name, or an empty name when the
        // Inputer id matches no user.
        M_UserInfo minfores = ull.GetUserByUserID(DataConverter.CLng(Inputer));
        string ins = (null != minfores) ? minfores.UserName : "";
        M_Mbtopic rmodel = tll.GetSelect(DataConverter.CLng(id));

        string scontent = "";
        string scon = "";
        if (null != rmodel && rmodel.id > 0)
        {
            // For a repost (ForId > 0), the forward preview shows the original post's author and
            // text, cut to 50 characters plus "......". scon then carries the repost's own author
            // and text between "||" markers so they can be chained.
            if (rmodel.ForId > 0)
            {
                M_Mbtopic rmfm = tll.GetSelect(rmodel.ForId);
                if (null != rmfm && rmfm.id > 0)
                {
                    scontent = "<font color=gray>转发 <strong>" + rmfm.Inputer + "：</strong>" + (replacebr(rmfm.Content).Length > 50 ? (replacebr(rmfm.Content).Substring(0, 50) + "......") : replacebr(rmfm.Content)) + "</font>";
                }
                scon = " || @" + rmodel.Inputer + "：" + rmodel.Content + "||";
            }
            else
            {
                scontent = "<font color=gray>转发 <strong>" + rmodel.Inputer + "：</strong>" + (replacebr(rmodel.Content).Length > 50 ? (replacebr(rmodel.Content).Substring(0, 50) + "......") : replacebr(rmodel.Content)) + "</font>";
            }

        }

        string delstr = "";
        // The delete link is added only when IsUserMircobo does not return "1" for this author.
        if (tll.IsUserMircobo(Inputer) != "1")
        {
            delstr = "<a href='javascript:void(0)' onclick=\"if(confirm('你确定要删除吗？')){g_del('" + id + "');}\">删除</a>";
        }
        // Each text inserted into onclick is JavaScript-string-encoded first and then
        // HTML-attribute-encoded. The forward and comment links call addCon with mode values '1'
        // and '3'.
        return delstr + " <a href='javascript:void(0)' onclick=\"addCon('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(replacebr(scontent))) + "','" + id + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(scon)) + "','1')\" style=\"color: #39F\">转发</a><font color=\"#CCCCCC\">|</font> <a href='javascript:void(0)' onclick=\"addCon('对" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(ins)) + "说：','" + id + "','','3')\">评论</a>";
    }

    private static string replacebr(string content)
    {
        // The regex removes form feed, newline, carriage return, tab and vertical tab, so the text
        // fits on one line inside a script argument.
        string strcontent = Regex.Replace(content, @"[\f\n\r\t\v]", "");//去除换行和回车符
        strcontent = strcontent.Replace('\r', '\0');
        strcontent = strcontent.Replace('\n', '\0');
        return strcontent;
    }

    /// <summary>
    /// (0 WEB客户端发布，其他为手机发布)
    /// </summary>
    /// <param name="Type"></param>
    /// <returns></returns>
    public string GetTypes(string Type)
    {
        // Only the exact string "0" gives the web-client label. Any other value, including null,
        // gives the mobile label.
        if (Type == "0")
        {
            return "来自者吧";
        }
        else
        {
            return "来自手机";
        }
    }

    /// <summary>
    /// 话题搜索
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void sear_Click(object sender, ImageClickEventArgs e)
    {
        // Reloads this page with the typed search key and the current uid. BindMyMicrob then
        // filters the posts by that key.
        Response.Redirect("info_MyWeibo.aspx?key=" + top_s_input.Value + "&uid=" + Request.QueryString["uid"]);
    }

    /// <summary>
    /// 输出TAG标签的内容
    /// </summary>
    /// <param name="lables"></param>
    /// <returns></returns>
    public string GetCont(string lables)
    {
        string Content = "";
        // Splits a comma-separated tag list and skips empty entries. Each tag becomes a span
        // linking to a tag search, URL-encoded in the link and HTML-encoded as text. For example,
        // "a,,b" gives two spans.
        if (!string.IsNullOrEmpty(lables))
        {
            string[] sContent = lables.Split(',');
            if (sContent != null && sContent.Length > 0)
            {
                for (int i = 0; i < sContent.Length; i++)
                {
                    if (!string.IsNullOrEmpty(sContent[i]))
                    {
                        Content += "<span class='lables'><a href='../Search.aspx?key=" + Server.UrlEncode(sContent[i]) + "&Types=lab&type=2'>" + Server.HtmlEncode(sContent[i]) + "</a>&nbsp;&nbsp;&nbsp;&nbsp;</span>";
                    }
                }
            }
        }
        return Content;
    }
    /// <summary>
    /// 加载【你可能感兴趣的人】模块
    /// </summary>
    public void BindPeo()
    {
        // Fills the suggested-people repeater with the top 10 records by fan count, only when
        // there are rows.
        DataTable dt = mll.GetSelectByFans(10);
        if (dt != null && dt.Rows.Count > 0)
        {
            this.Repeater3.DataSource = dt.DefaultView;
            this.Repeater3.DataBind();
        }
    }
    /// <summary>
    /// 判断加关注还是取消关注
    /// </summary>
    /// <param name="userid"></param>
    /// <returns></returns>
    public string GetAttion(string userid)
    {
        // Returns an empty string for anonymous visitors. Otherwise it shows the unfollow link
        // when a relation from the viewer to the given user exists with a positive ID, and the
        // follow link otherwise.
        if (ull.CheckLogin())
        {
            M_UserInfo userModel = ull.GetLogin();
            M_UserFriendTable m = buserfriend.GetUserFriendByUserIDAndFriendID(userModel.UserID, DataConverter.CLng(userid));
            if (m != null && m.ID > 0)
            {
                return "<a href='javascript:void(0)'  onclick='Attionss(1," + userid + ",2," + userModel.UserID + ")'>取消关注</a>";
            }
            else
            {
                return "<a href='javascript:void(0)' onclick='Attionss(0," + userid + ",2," + userModel.UserID + ")'>关注TA</a>";
            }
        }
        else return "";
    }
    /// <summary>
    /// 用户备注
    /// </summary>
    /// <param name="remark"></param>
    /// <returns></returns>
    public string GetRemark(string remark)
    {
        // Shortens remarks longer than 7 characters to 7 plus "...". remark must not be null,
        // since Length is read directly.
        if (remark.Length > 7)
        {
            return remark.Substring(0, 7) + "...";
        }
        return remark;
    }
    /// <summary>
    /// 判断当前微博条件是否转发的，如果判断是转发的加载被转发的微博内容
    /// </summary>
    /// <param name="MbID"></param>
    /// <param name="inputer"></param>
    /// <param name="topictype"></param>
    /// <returns></returns>
    public string GetUserinfo(string MbID, string inputer, string topictype)
    {
        // MbID is treated as a user id. When no user matches, the raw MbID text is shown as the
        // name.
        M_UserInfo modelByuser = ull.GetUserByUserID(DataConverter.CLng(MbID));
        string strname = (modelByuser == null) ? MbID : modelByuser.UserName;
        // For topic type "2", the result reads "A said to B", with B looked up from inputer as a
        // user id. Other types link to MbID's page labeled with the inputer text.
        if (topictype == "2")
        {
            M_UserInfo msuser = ull.GetUserByUserID(DataConverter.CLng(inputer));
            if (msuser != null)
            {
                return "<a href='/t/UserInfo/info_MyWeibo.aspx?uid=" + MbID + "' ><font color='#1A74E2'>" + strname + "</font></a>&nbsp;&nbsp;对&nbsp;&nbsp;<a href='/t/UserInfo/info_MyWeibo.aspx?uid=" + msuser.UserID + "' ><font color='#1A74E2'>" + msuser.UserName + "</font></a>&nbsp;&nbsp;说：";
            }
            else
                return "<a href='/t/UserInfo/info_MyWeibo.aspx?uid=" + MbID + "' ><font color='#1A74E2'>" + strname + "</font></a>&nbsp;&nbsp;对&nbsp;&nbsp;<a href='/t/UserInfo/info_MyWeibo.aspx?uid=" + inputer + "' ><font color='#1A74E2'>" + inputer + "</font></a>&nbsp;&nbsp;说：";
        }

        return "<a href='/t/UserInfo/info_MyWeibo.aspx?uid=" + MbID + "' ><font color='#1A74E2'>" + inputer + "</font></a>";
    }
    /// <summary>
    /// 取最后一条微博
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetBroads(string id)
    {
        // Passes the id straight to the topic layer and returns whatever text it gives back.
        return tll.GetNewBroads(id);

    }

    /// <summary>
    /// 在topic页@人
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void fabuid_Click(object sender, EventArgs e)
    {
        // Sends the @ action to the content page, carrying the uid when one is in the query.
        if (Request.QueryString["uid"] != null && Request.QueryString["uid"] != "")
        {
            Response.Redirect("../Content.aspx?uid=" + Request.QueryString["uid"]);
        }
        else
        {
            Response.Redirect("../Content.aspx");
        }
    }
}
