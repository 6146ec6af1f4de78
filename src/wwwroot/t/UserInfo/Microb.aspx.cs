/*
 * Renders one user's microblog profile page, found through the blog domain in the "t" query value,
 * with a page of their posts, follow state, tags and sidebar lists. Page_Load runs only on first
 * load: it redirects when no blog matches the domain or nobody is logged in, and it creates a
 * default blog record for a logged-in user who lacks one. It then fills the labels and binds the
 * repeaters. Order matters: the viewed user id goes into hfid before BindMyMicrob reads it back,
 * and the microb field is filled before GetFriendinfo reads its PrivateLetter flag. The public and
 * protected string helpers are called from the markup's data-binding expressions while each
 * repeated item renders.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EvreTix.Model;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Components;

public partial class Microb_UserInfo_Microb : System.Web.UI.Page
{
    protected M_UserInfo userInfo = new M_UserInfo();
    protected B_User ull = new B_User();
    /// <summary>
    /// Holds the viewed user's blog record once Page_Load assigns it; GetFriendinfo reads its
    /// PrivateLetter flag, so it has to be set before that call.
    /// </summary>
    protected M_Microb microb = new M_Microb();
    protected B_Microb mll = new B_Microb();
    protected B_Mbtopic tll = new B_Mbtopic();
    protected B_MbTheme bmbtheme = new B_MbTheme();
    protected B_UserFriend buserfriend = new B_UserFriend();
    protected B_WBUser wbUser = new B_WBUser();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string Doman = Request.QueryString["t"];
            // A null result or an id of zero both count as an unknown domain and fall through to
            // the redirect at the end of this block.
            EvreTix.Model.M_Microb model = mll.Select_Doman(Doman);//先判断域名是否存在
            if (model != null && model.id > 0)
            {
                liSite.Text = "<a href='" + SiteConfig.SiteInfo.SiteUrl + "'>" + SiteConfig.SiteInfo.SiteName + "首页</a>";
                M_UserInfo userinfo = ull.GetUserByUserID(model.UserId);
                hfAtt.Text = "<a href='/t/Attation.aspx?Type=0&uid=" + model.UserId + "' >关注</a>";
                liHfFans.Text = "<a href='/t/Attation.aspx?Type=1&uid=" + model.UserId + "' > 粉丝</a>";
                liMicb.Text = "<a href='/t/UserInfo/info_MyWeibo.aspx?uid=" + model.UserId + "'>微薄</a>";
                // Response.Redirect with a single argument ends the response, so an anonymous
                // visitor never reaches the profile-building code below.
                if (!ull.CheckLogin())
                {
                    Response.Redirect("/t/Default.aspx");
                }
                // The nav links above use the domain owner's id, but once a non-empty "uid" is
                // given, the rest of the page describes that user instead.
                if (userinfo != null && userinfo.UserID > 0)
                {
                    BindPeo();
                    M_UserInfo muserinfo = ull.GetLogin();
                    // A logged-in user without a blog record gets one here, titled with their user
                    // name and the site name, with all counters at zero and Start set to 1. That
                    // way later lookups for the viewer find a row.
                    if (mll.GetSelectUserid(muserinfo.UserID) == null || mll.GetSelectUserid(muserinfo.UserID).id <= 0)
                    {
                        M_Microb mmib = new M_Microb();
                        mmib.UserId = muserinfo.UserID;
                        mmib.Keywords = "";
                        mmib.MbAdd = "";
                        mmib.MbContent = "";
                        mmib.Mbtitle = muserinfo.UserName + "正在使用" + SiteConfig.SiteInfo.SiteName + "微博";
                        mmib.Record = "";
                        mmib.Description = "";
                        mmib.Attention = 0;
                        mmib.BlogURL = "";
                        mmib.Certification = 0;
                        mmib.Comment = 0;
                        mmib.Elect = 0;
                        mmib.Fans = 0;
                        mmib.MicroBoUrl = "";
                        mmib.Reprinted = 0;
                        mmib.Start = 1;
                        mmib.AddTime = System.DateTime.Now;
                        mll.GetInsert(mmib);

                    }
                    // Lets any profile be viewed through the domain page. DataConverter.CLng turns
                    // the text into the id used for the lookup.
                    if (Request.QueryString["uid"] != null && Request.QueryString["uid"] != "")
                    {
                        userinfo = ull.GetUserByUserID(DataConverter.CLng(Request.QueryString["uid"]));
                    }
                    // BindMyMicrob reads the viewed user id back from this hidden field, so this
                    // assignment must come before that call.
                    hfid.Value = userinfo.UserID.ToString();
                    EvreTix.Model.M_Uinfo muinfo = ull.GetUserBaseByuserid(userinfo.UserID);
                    string str = "";
                    // The greeting name is the viewer's, not the viewed user's: their HoneyName
                    // when the profile has one, otherwise the login user name.
                    EvreTix.Model.M_Uinfo haname = ull.GetUserBaseByuserid(muserinfo.UserID);
                    if (haname != null && !string.IsNullOrEmpty(haname.HoneyName))
                    {
                        str = haname.HoneyName;
                    }
                    else
                    {
                        str = muserinfo.UserName;
                    }
                    if (muinfo.HoneyName != null && muinfo.HoneyName != "")
                    {
                        Bname.Text = Server.HtmlEncode(muinfo.HoneyName);
                        lblName.Text = Server.HtmlEncode(muinfo.HoneyName);
                    }
                    else
                    {
                        Bname.Text = userinfo.UserName;
                        lblName.Text = userinfo.UserName;
                    }
                    logtxt.Text = Server.HtmlEncode(str) + "," + getgreeting() + " [<a href=\"/user/logout.aspx?url=/t/\">退出</a>]";
                    Image1.ImageUrl = muinfo.UserFace;
                    lblAddress.Text = muinfo.Province + "   " + muinfo.County;

                    microb = mll.GetSelectUserid(userinfo.UserID);

                    // If any one of QQ, birthday or MSN is filled in, the placeholder panel p123
                    // is hidden and all three labels are written, even ones whose value is empty.
                    if (!string.IsNullOrEmpty(muinfo.QQ) || !string.IsNullOrEmpty(muinfo.BirthDay) || !string.IsNullOrEmpty(muinfo.MSN))
                    {
                        p123.Visible = false;
                        labQQ.Text = "QQ:" + muinfo.QQ;
                        BirthDay.Text = "生日:" + muinfo.BirthDay;
                        lbqMSN.Text = "MSN:" + muinfo.MSN;
                    }
                    else
                    {
                        p123.Visible = true;
                    }


                    Fans.Text = microb.Fans.ToString();
                    Attention.Text = microb.Attention.ToString();
                    // The post count is looked up by user name, not by id.
                    Allnum.Text = mll.Select_Unum(userinfo.UserName).ToString();

                    if (!string.IsNullOrEmpty(microb.BlogURL))
                    {
                        spAdd.InnerHtml = "<a href=" + microb.BlogURL + "><font style='font-size:12px'>" + microb.BlogURL + "</font></a>";
                    }
                    else
                    {
                        // The prompt to add a blog address goes only to the owner. Other visitors
                        // see a notice instead, plus a blacklist link. Both branches run only when
                        // BlogURL is empty.
                        if (muserinfo.UserID == userinfo.UserID)
                        {
                            spAdd.InnerHtml = "<a href='/t/UserInfo/info_Jiben.aspx'><font style='font-size:12px'>添加</font></a><font style='font-size:12px;color:black'>自己的博客地址</font>";
                        }
                        else
                        {
                            spAdd.InnerHtml = "<font style='font-size:12px;color:black'>TA还没有添加自己的博客地址</font>";
                        }
                        if (muserinfo.UserID != userinfo.UserID)
                        {
                            liBlack.Text = " &nbsp;&nbsp;<a href='javascript:void(0)' onclick=\"Attion('2','" + userinfo.UserID + "',1," + muserinfo.UserID + ")\">拉入黑名单</a>";
                        }
                    }

                    if (!string.IsNullOrEmpty(userinfo.Remark))
                    {
                        // A non-empty Remark wins. Otherwise the owner gets a prompt to write an
                        // introduction and visitors get a notice.
                        spIncon.InnerHtml = "<font style='font-size:12px;color:black'>" + userinfo.Remark + "</font>";
                    }
                    else if (muserinfo.UserID == userinfo.UserID)
                    {
                        spIncon.InnerHtml = "<font style='font-size:12px;color:black'>快来</font><a href='/t/UserInfo/info_Jiben.aspx'><font style='font-size:12px'>介绍一下自己，</font></a><font style='font-size:12px;color:black'>获得更多人关注</font>";
                    }
                    else
                    {
                        spIncon.InnerHtml = "<font style='font-size:12px;color:black'>TA还没有填写个人介绍</font>";
                    }
                    BindMyMicrob();
                    //-------------------------微薄关注用户开始---------------------
                    DataTable dt = ull.HouseUser(7);
                    // The paged source keeps CurrentPageIndex at 0, so only the first seven rows
                    // of the result appear.
                    if (dt != null)
                    {
                        PagedDataSource pds = new PagedDataSource();
                        pds.AllowPaging = true;
                        pds.PageSize = 7;
                        pds.DataSource = dt.DefaultView;
                        Repeater1.DataSource = pds;
                        Repeater1.DataBind();
                        dt.Dispose();
                    }
                    //----------------------微薄话题开始------------------------
                    BindTheme();
                    //--------------------关注（互相关注）--开始--------------------------
                    GetFriendinfo(userinfo.UserID);
                    //-------------微博标签
                    int microbId = mll.GetSelectUserid(userinfo.UserID).id;
                    // Tags are read by the viewed user's blog id, fetched again here rather than
                    // taken from the microb field.
                    DataTable det = wbUser.GetBiaoQianById(microbId);
                    if (det != null && det.Rows.Count > 0)
                    {
                        string cont = "";
                        foreach (DataRow dr in det.Rows)
                        {
                            // Each pass overwrites cont, so only the last row's BiaoQian decides
                            // whether the tag list or the empty-state panel is shown.
                            cont = dr["BiaoQian"].ToString();
                        }

                        if( cont == "")
                        {
                            lables.Visible = false;
                            labless.Visible = true;
                        }
                        else
                        {
                            lables.Visible = true;
                            labless.Visible = false;
                            dlBiaoQian.DataSource = det;
                            dlBiaoQian.DataBind();
                            det.Dispose();
                        }
                       
                    }

                    
                }
            }
            else
            {
                Response.Redirect("/t/Default.aspx");
            }
        }
        // This runs on postbacks as well, because it sits outside the IsPostBack check.
        sear_input.Attributes.Add("onFocus=this.value", "");
    }

    /// <summary>
    /// 获取关注信息
    /// </summary>
    /// <param name="userid"></param>
    private void GetFriendinfo(int userid)
    {
        // Nothing is rendered when nobody is logged in or when the viewer is looking at their own
        // profile.
        M_UserInfo infos = ull.GetLogin();
        if (infos != null && infos.UserID > 0 && infos.UserID != userid)
        {
            // getstate is the viewer's relationship row toward the viewed user, and checkstate is
            // the reverse direction.
            M_UserFriendTable getstate = buserfriend.GetUserFriendByUserIDAndFriendID(infos.UserID, userid);
            M_UserFriendTable checkstate = buserfriend.GetUserFriendByUserIDAndFriendID(userid, infos.UserID);
            // If either side has the other in BlackGroup 1, spHtml is left untouched and no follow
            // control is shown.
            if (getstate == null || getstate.BlackGroup != 1)
            {
                if (checkstate == null || checkstate.BlackGroup != 1)
                {
                    // Rows in both directions give "mutual" with a cancel link, a row only from
                    // the viewer gives "followed" with a cancel link, and no row gives a follow
                    // link. The first Attion argument is 1 to cancel and 0 to follow.
                    if (getstate != null && checkstate != null && getstate.UserID > 0 && checkstate.UserID > 0 && getstate.BlackGroup != 1 && checkstate.BlackGroup != 1)
                    {
                        spHtml.InnerHtml = "<font style='font-size:12px;color:gray'>互相关注</font> <a href='javascript:void(0)' onclick='Attion(1," + userid + ",2," + infos.UserID + ")'><font style='font-size:12px'> | 取消</font></a>";
                    }
                    else if (getstate != null && getstate.UserID > 0 && getstate.BlackGroup != 1)
                    {
                        spHtml.InnerHtml = "<font style='font-size:12px;color:gray'>已关注</font> <a href='javascript:void(0)' onclick='Attion(1," + userid + ",2," + infos.UserID + ")'><font style='font-size:12px'> | 取消</font></a>";
                    }
                    else
                    {
                        spHtml.InnerHtml = "<font style='font-size:12px;color:#FF6D00'><a href='javascript:void(0)' onclick='Attion(0," + userid + ",2," + infos.UserID + ")'><font style='font-size:12px'>+加关注</font></a>";
                    }
                }
            }
            EvreTix.Model.M_Microb mImic = mll.GetSelectUserid(userid);
            if (mImic != null && mImic.id > 0)
            {
                // The private-message link appears when the viewed user's blog has PrivateLetter 1
                // and the viewer holds a non-blacklisted row toward them, or when the microb
                // field's PrivateLetter is 0.
                if (mImic.PrivateLetter == 1 && getstate != null && getstate.BlackGroup != 1)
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
    /// Binds one page of the viewed user's posts and builds the pager HTML. The key and Type query
    /// values filter the posts, and CurrPage is a 1-based page number clamped into range.
    /// </summary>
    private void BindMyMicrob()
    {
        int currpage = DataConverter.CLng(Request.QueryString["CurrPage"]);
        PagedDataSource pds = new PagedDataSource();
        int Types = DataConverter.CLng(Request.QueryString["Type"]);
        string key = Request.QueryString["key"];
        // A positive Type clears the keyword, so type filtering and keyword search never apply
        // together.
        if (Types > 0)
        {
            key = "";
        }
        top_s_input.Value = key;
        string userid = hfid.Value;
        DataTable dt = tll.Select_UserBKey(userid, key, Types);
        if (dt != null && dt.Rows.Count > 0)
        {
            pds.DataSource = dt.DefaultView;
            pds.AllowPaging = true;
            pds.PageSize = 7;
            // This is a ceiling division for the page count. For example, 20 rows at 7 per page
            // gives a remainder of 6 and a quotient of 2, so sumpage is 3.
            int ys = dt.Rows.Count % pds.PageSize;
            int sumpage = dt.Rows.Count / pds.PageSize;
            if (ys > 0)
            {
                sumpage++;
            }
            // The incoming page is 1-based and the index is 0-based. With 3 pages, CurrPage 0 or a
            // missing value gives index 0, CurrPage 2 gives index 1, and CurrPage 5 is clamped to
            // index 2.
            if (currpage <= 0)
            {
                pds.CurrentPageIndex = 0;
            }
            else if (currpage >= sumpage)
            {
                pds.CurrentPageIndex = sumpage - 1;
            }
            else
            {
                pds.CurrentPageIndex = currpage - 1;
            }
            MicrobList.DataSource = pds;
            MicrobList.DataBind();
            PageList.InnerHtml = "";
            // Link numbers are 1-based, so the previous page's number equals the current 0-based
            // index.
            if (pds.CurrentPageIndex > 0)
            {
                PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelist' style='width:65px'><a href='/t/UserInfo/info_MyWeibo.aspx?CurrPage=" + pds.CurrentPageIndex + "&key=" + key + "&Type=" + Types + "&uid=" + hfid.Value + "' >上一页</a></div>";
            }
            // Near the start, or when there are 10 pages or fewer, pages 1 to 10 are listed,
            // capped at PageCount.
            if (pds.CurrentPageIndex < 5 || pds.PageCount <= 10)
            {
                for (int i = 1; i <= 10; i++)
                {
                    if (i <= pds.PageCount)
                    {
                        if (i == pds.CurrentPageIndex + 1)
                        {
                            PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelistCurr'><a href='/t/UserInfo/info_MyWeibo.aspx?CurrPage=" + i.ToString() + "&key=" + key + "&Type=" + Types + "&uid=" + hfid.Value + "' >" + i.ToString() + "</a></div>";
                        }
                        else
                        {
                            PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelist'><a href='/t/UserInfo/info_MyWeibo.aspx?CurrPage=" + i.ToString() + "&key=" + key + "&Type=" + Types + "&uid=" + hfid.Value + "' >" + i.ToString() + "</a></div>";
                        }
                    }
                }
            }
            else
            {
                // Otherwise the pager shows page 1, an ellipsis, and then a window from index-3 to
                // index+6. For index 7 (page 8) of 20 pages, that lists pages 4 to 13, and page 8
                // is styled as current.
                PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelist'><a href='/t/UserInfo/info_MyWeibo.aspx?CurrPage=1&key=" + key + "&Type=" + Types + "&uid=" + hfid.Value + "' >1</a></div>";
                PageList.InnerHtml = PageList.InnerHtml + "<div class='pagesh'>...</div>";
                for (int i = pds.CurrentPageIndex - 3; i <= pds.CurrentPageIndex + 6; i++)
                {
                    if (i <= pds.PageCount)
                    {
                        if (i == pds.CurrentPageIndex + 1)
                        {
                            PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelistCurr'><a href='/t/UserInfo/info_MyWeibo.aspx?CurrPage=" + i.ToString() + "&key=" + key + "&Type=" + Types + "&uid=" + hfid.Value + "' >" + i.ToString() + "</a></div>";
                        }
                        else
                        {
                            PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelist'><a href='/t/UserInfo/info_MyWeibo.aspx?CurrPage=" + i.ToString() + "&key=" + key + "&Type=" + Types + "&uid=" + hfid.Value + "' >" + i.ToString() + "</a></div>";
                        }
                    }
                }
            }
            // The next link is shown on every page but the last. Its number is index+2, the
            // 1-based number of the following page.
            if (pds.CurrentPageIndex != pds.PageCount - 1)
            {
                PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelist' style='width:65px'><a href='/t/UserInfo/info_MyWeibo.aspx?CurrPage=" + (pds.CurrentPageIndex + 2).ToString() + "&key=" + key + "&Type=" + Types + "&uid=" + hfid.Value + "' >下一页</a></div>";
            }
            dt.Dispose();
        }
    }

    /// <summary>
    /// Formats a date as month and day, two spaces, then hour and zero-padded minute. For example,
    /// 9 March 14:05 renders as 3月9日&amp;nbsp;&amp;nbsp;14:05, with the hour left unpadded.
    /// </summary>
    protected string GetTimeFormat(string datetimes)
    {
        System.DateTime tt = DataConverter.CDate(datetimes);
        return tt.Month + "月" + tt.Day + "日&nbsp;&nbsp;" + tt.Hour + ":" + tt.Minute.ToString("00");
    }

    private void BindTheme()
    {
        // Loads up to 10 themes for the topic sidebar. The 0 and -1 arguments are passed straight
        // through to SelectOrderAtten.
        System.Data.DataTable dt = bmbtheme.SelectOrderAtten(10, 0, -1);
        if (dt != null && dt.Rows.Count > 0)
        {
            repTheme.DataSource = dt.DefaultView;
            repTheme.DataBind();
            dt.Dispose();
        }
    }

    protected string getblogurl()
    {
        if (Request.QueryString["uid"] != null && Request.QueryString["uid"] != "")
        {
            return "/t/UserInfo/info_MyWeibo.aspx?uid=" + Request.QueryString["uid"];
        }
        else
        {
            return "/t/UserInfo/info_MyWeibo.aspx";
        }
    }

    protected string getgreeting()
    {
        // Picks the greeting by server hour. 13 to 19 is afternoon, 6 to 11 is morning, 12 is
        // noon, and 20 to 22 is evening. Every other hour, that is 23 and 0 to 5, falls to the
        // last branch.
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
    /// Loads a post's text, turns each emoticon tag into an img element, and turns
    /// [video]url[/video] blocks into a Flash embed.
    /// </summary>
    protected string ShowIco(string id)
    {
        string conne = tll.GetContents(id);

        // Each entry separated by "|" is a bracketed tag and an image file name, split on the
        // comma below.
        string source = "[呵呵],smile.gif|[嘻嘻],tooth.gif|[哈哈],laugh.gif|[爱你],love.gif|[泪],sad.gif|[晕],dizzy.gif|[困],sleepy.gif|[汗],sweat.gif|[怒],angry.gif|[哼],hate.gif|[抓狂],crazy.gif|[蛋糕],cake.gif|[咖啡],cafe_org.gif|[伤心],unheart.gif|[下雨],rain.gif|[猪头],pig.gif|[月亮],moon.gif|[冰棍],ice.gif|[帽子],hat_org.gif|[干杯],cheer.gif|[礼花],bingo_org.gif|[微风],wind_org.gif|[雨伞],umb_org.gif|[电视机],tv_org.gif|[星],star_org.gif|[话筒],star_org.gif|[音乐],music_org.gif|[电影],movie_org.gif|[唱歌],ktv_org.gif|[房子],house_org.gif|[足球],football.gif|[阴天],dark_org.gif";
        string[] sf = source.Split('|');
        System.Text.RegularExpressions.Match str;
        foreach (string s in sf)
        {
            string[] imgs = s.Split(',');
            // Replace treats its pattern as a regex, so the square brackets are escaped to match
            // literally; "[x]" becomes "\[x\]".
            string tagtxt = imgs[0].Replace("[", "\\[").Replace("]", "\\]");
            string imgpath = imgs[1];
            conne = Replace(conne, tagtxt, "<img src=\"/App_Themes/Microblog/images/" + imgpath + "\"  />");
            #region
            str = null;

            try
            {
                // The video pattern runs inside the emoticon loop, so each of the table's entries
                // gives one more pass. Each pass converts the first remaining match, and every
                // copy of that exact block, into an embed.
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"\[video\](?<protocol>https?|ftp)://(?<domain>[-A-Z0-9.]+)(?<file>/[-A-Z0-9+&@#/%=~_|!:,.;]*)?(?<parameters>\?[A-Z0-9+&@#/%=~_|!:,.;]*)?\[/video\]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                str = r.Match(conne);
                if (str.Success)
                {
                    string Url = str.Value.Replace("[video]", "").Replace("[/video]", "");
                    string strs = "<br /><EMBED class=embedCL type=application/x-shockwave-flash pluginspage=http://www.macromedia.com/go/getflashplayer src=" + Url + " allowFullScreen=\"true\" quality=\"high\" width=\"360px\" height=\"280px\" FlashVars=\"vcastr_file=" + Url + "\"></EMBED>";
                    conne = conne.Replace(str.Value, strs);
                }
            }
            catch (ArgumentException)
            {
            }
            #endregion
        }

        return conne;
    }

    protected string Replace(string content, string fromtxt, string totxt)
    {
        string newtxt = null;
        try
        {
            // A pattern that fails to compile raises ArgumentException, which is swallowed; in
            // that case the method returns null instead of the content.
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(fromtxt);
            newtxt = r.Replace(content, totxt);
        }
        catch (ArgumentException)
        {
        }
        return newtxt;
    }

    protected void ibSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        Response.Write("<script>location.href='/t/Search.aspx?key=" + Server.UrlEncode(sear_input.Text) + "';</script>");
    }

    public string GetLastMob(string userid)
    {
        // Returns a short preview of the user's latest post. EMBED blocks are stripped first, then
        // anything over 7 characters is cut to 7 plus "...", so a 10-character text keeps its
        // first 7.
        EvreTix.Model.M_Mbtopic MmbTopic = tll.GetSelect_userid(DataConverter.CLng(userid));
        string info = "";
        if (MmbTopic != null && MmbTopic.id > 0)
        {
            info = System.Text.RegularExpressions.Regex.Replace(MmbTopic.Content, @"<EMBED(.*?)</EMBED>", "");
            return info.Length <= 7 ? info : info.Substring(0, 7) + "...";
        }
        return info;
    }

    public string GetLink(string Inputer, string id)
    {
        EvreTix.Model.M_UserInfo userInfo = ull.GetUserByUserID(DataConverter.CLng(Inputer));
        string name = userInfo != null ? userInfo.UserName : "";
        // When IsUserMircobo returns "1" for the author, forward and comment links are built. Any
        // other result gives a delete link with a greyed-out forward label.
        if (tll.IsUserMircobo(Inputer) == "1")
        {
            EvreTix.Model.M_Mbtopic MmbTopic = tll.GetSelect(DataConverter.CLng(id));
            string txt = "";
            string txtId = "";
            if (MmbTopic != null && MmbTopic.id > 0)
            {
                // For a post that is itself a forward, txt quotes the original post, cut to 50
                // characters, and txtId carries the forwarding post's own author and text. A plain
                // post quotes only itself.
                if (MmbTopic.ForId > 0)
                {
                    EvreTix.Model.M_Mbtopic getCont = tll.GetSelect(MmbTopic.ForId);
                    if (getCont != null && getCont.id > 0)
                    {
                        txt = "<font color=gray>转发 <strong>" + getCont.Inputer + "：</strong>" + (getCont.Content.Length > 50 ? getCont.Content.Substring(0, 50) + "......" : getCont.Content) + "</font>";
                    }
                    txtId = " || @" + MmbTopic.Inputer + "：" + MmbTopic.Content + "||";
                }
                else
                {
                    txt = "<font color=gray>转发 <strong>" + MmbTopic.Inputer + "：</strong>" + (MmbTopic.Content.Length > 50 ? MmbTopic.Content.Substring(0, 50) + "......" : MmbTopic.Content) + "</font>";
                }
            }
            // Values are JavaScript-string-encoded and then HTML-attribute-encoded, because they
            // sit inside a quoted JS argument inside an onclick attribute. The last addCon
            // argument is '1' for forward and '3' for comment.
            return "<a href='javascript:void(0)' onclick=\"addCon('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(txt)) + "','" + id + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(txtId)) + "','1')\" style=\"color: #39F\"> 转发</a><font color=\"#CCCCCC\">|</font><a href='javascript:void(0)' onclick=\"addCon('对" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(name)) + "说：','" + id + "','','3')\"> 评论</a>";
        }
        else
        { return "<a href='javascript:void(0)' onclick=\"if(confirm('确定要删除?')){g_del('" + id + "');}\">删除</a><font color=\"#CCCCCC\">|</font><font color=\"#999999\"> 转发</font>"; }
    }

    public string GetTypes(string Type)
    {
        // Only the exact string "0" gets the first source label; any other value, including null,
        // gets the mobile one.
        return Type == "0" ? "来自者吧" : "来自手机";
    }

    protected void sear_Click(object sender, ImageClickEventArgs e)
    {
        // Sends the keyword from the top search box to the post list page, keeping the current uid
        // so the search stays on the same profile.
        Response.Redirect("/t/UserInfo/info_MyWeibo.aspx?key=" + top_s_input.Value + "&uid=" + Request.QueryString["uid"]);
    }



    /// <summary>
    /// 标签显示
    /// </summary>
    /// <param name="lables"></param>
    /// <returns></returns>
    public string GetCont(string lables)
    {
        // Splits a comma-separated tag string into linked spans and skips empty pieces, so "a,,b"
        // yields two spans. Each tag is URL-encoded in the search link and HTML-encoded in its
        // visible text.
        string spanhtml = "";
        if (!string.IsNullOrEmpty(lables))
        {
            string[] lable = lables.Split(',');
            if (lable != null && lable.Length > 0)
            {
                for (int i = 0; i < lable.Length; i++)
                {
                    if (!string.IsNullOrEmpty(lable[i]))
                    {
                        spanhtml += "<span class='lables'><a href='/t/Search.aspx?key=" + Server.UrlEncode(lable[i]) + "&Types=lab&type=2'>" + Server.HtmlEncode(lable[i]) + "</a>&nbsp;&nbsp;&nbsp;&nbsp;</span>";
                    }
                }
            }
        }
        return spanhtml;
    }


    /// <summary>
    /// 微博用户推荐
    /// </summary>
    public void BindPeo()
    {
        // Binds up to 10 blogs from GetSelectByFans into the recommended-users repeater. An empty
        // or null result leaves it unbound.
        DataTable dt = mll.GetSelectByFans(10);
        if (dt != null && dt.Rows.Count > 0)
        {
            Repeater3.DataSource = dt.DefaultView;
            Repeater3.DataBind();
        }
          
    }

    /// <summary>
    /// 关注链接
    /// </summary>
    /// <param name="userid"></param>
    /// <returns></returns>
    public string GetAttion(string userid)
    {
        // A visitor who is not logged in gets an empty string. Otherwise any friend row with a
        // positive ID gives a cancel link (first Attionss argument 1), and no row gives a follow
        // link (0).
        if (ull.CheckLogin())
        {
            M_UserInfo lognuser = ull.GetLogin();
            EvreTix.Model.M_UserFriendTable friend = buserfriend.GetUserFriendByUserIDAndFriendID(lognuser.UserID, DataConverter.CLng(userid));
            if (friend != null && friend.ID > 0)
            {
                return "<a href='javascript:void(0)'  onclick='Attionss(1," + userid + ",2," + lognuser.UserID + ")'>取消关注</a>";
            }
            else
            {
                return "<a href='javascript:void(0)' onclick='Attionss(0," + userid + ",2," + lognuser.UserID + ")'>关注TA</a>";
            }
        }
        return "";
    }


    /// <summary>
    /// 备注信息
    /// </summary>
    /// <param name="remark"></param>
    /// <returns></returns>
    public string GetRemark(string remark)
    {
        // Truncates to 7 characters plus "...", so a 9-character remark shows its first 7. A null
        // remark is not handled here.
        return remark.Length > 7 ? remark.Substring(0, 7) + "..." : remark;
    }


    /// <summary>
    /// 返回转发时用户名
    /// </summary>
    /// <param name="MbID"></param>
    /// <param name="inputer"></param>
    /// <param name="topictype"></param>
    /// <returns></returns>
    public string GetUserinfo(string MbID, string inputer, string topictype)
    {
        // When no user matches MbID, the raw MbID text is shown as the name.
        EvreTix.Model.M_UserInfo userinfo = ull.GetUserByUserID(DataConverter.CLng(MbID));
        string name = userinfo != null ? userinfo.UserName : MbID;
        // Topic type "2" renders as "A to B said:", with B taken from inputer. The id is looked up
        // if possible, otherwise the raw inputer value is used for both link and text. Any other
        // type links MbID but shows inputer as the text.
        if (topictype == "2")
        {
            EvreTix.Model.M_UserInfo Forinfo = ull.GetUserByUserID(DataConverter.CLng(inputer));
            if (Forinfo != null)
            {
                return "<a href='/t/UserInfo/info_MyWeibo.aspx?uid=" + MbID + "' ><font color='#1A74E2'>" + name + "</font></a>&nbsp;&nbsp;对&nbsp;&nbsp;<a href='/t/UserInfo/info_MyWeibo.aspx?uid=" + Forinfo.UserID + "' ><font color='#1A74E2'>" + Forinfo.UserName + "</font></a>&nbsp;&nbsp;说：";
            }
            else
            {
                return "<a href='/t/UserInfo/info_MyWeibo.aspx?uid=" + MbID + "' ><font color='#1A74E2'>" + name + "</font></a>&nbsp;&nbsp;对&nbsp;&nbsp;<a href='/t/UserInfo/info_MyWeibo.aspx?uid=" + inputer + "' ><font color='#1A74E2'>" + inputer + "</font></a>&nbsp;&nbsp;说：";
            }
        }
        else
        {
            return "<a href='/t/UserInfo/info_MyWeibo.aspx?uid=" + MbID + "' ><font color='#1A74E2'>" + inputer + "</font></a>";
        }
    }

    #region 分享最近
    public string GetBroads(string id)
    {
        // The HTML or text for recent shares comes entirely from the topic layer's GetNewBroads.
        return tll.GetNewBroads(id);
    }
    #endregion

    protected void fabuid_Click(object sender, EventArgs e)
    {
        // The path has no leading slash, so it is resolved against the current page's folder.
        Response.Redirect("t/Content.aspx");
    }

}
