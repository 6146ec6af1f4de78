/*
 * Builds the signed-in user's microblog page. It lists the topics that Select_AttionMy returns for
 * that user, next to profile details, fan and attention counts, a 7-user sidebar, tag labels and a
 * theme list. Page_Load works only on first load: it redirects visitors who are not logged in,
 * creates a default M_Microb record for users without one, stores the user id in hfid and then
 * calls BindMyMicrob and BindTheme. BindMyMicrob reads hfid and the CurrPage query value to bind
 * one page of seven items and write the page links as HTML. The other protected and public methods
 * return HTML or text fragments: emoticon images, relative times, forward, comment and delete
 * links, and tag links.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text.RegularExpressions;

using EvreTix.Components;
using EvreTix.BLL;
using EvreTix.Model;
using EvreTix.Common;

public partial class t_UserInfo_MyAttion : System.Web.UI.Page
{
    protected B_User ull = new B_User();
    /// <summary>
    /// Page_Load replaces this with the user's stored microblog record once that record is sure to
    /// exist.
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
            liSite.Text = "<a href='" + SiteConfig.SiteInfo.SiteUrl + "'>" + SiteConfig.SiteInfo.SiteName + "首页</a>";
            if (!ull.CheckLogin())
            {
                Response.Redirect("/t/Default.aspx"); return;
            }
            M_UserInfo mu = ull.GetLogin();
            // A user without a microblog record gets one with zero counts, empty text fields and a
            // default title, so later GetSelectUserid calls for this user find a record.
            if (mll.GetSelectUserid(mu.UserID) == null || mll.GetSelectUserid(mu.UserID).id <= 0)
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
                mll.GetInsert(mb);
            }
            // BindMyMicrob reads the user id back from this hidden field, so it must be set before
            // that call.
            hfid.Value = mu.UserID.ToString();
            tll.UpdateTopicByisRead(mu.UserID);
            logtxt.Text = mu.UserName + "," + getgreeting() + " [<a href=\"/user/logout.aspx?url=/t/\">退出</a>]";
            Bname.Text = mu.UserName;
            lblName.Text = mu.UserName;
            M_Uinfo uf = ull.GetUserBaseByuserid(mu.UserID); //头像
            Image1.ImageUrl = uf.UserFace;
            lblAddress.Text = uf.Province + "   " + uf.County;
            // The panel p123 is shown only when QQ, birthday and MSN are all empty. If any one of
            // them is filled, all three labels are written, including the empty ones.
            if (!string.IsNullOrEmpty(uf.QQ) || !string.IsNullOrEmpty(uf.BirthDay) || !string.IsNullOrEmpty(uf.MSN))
            {
                p123.Visible = false;
                labQQ.Text = "QQ:" + uf.QQ;
                BirthDay.Text = "生日:" + uf.BirthDay;
                lbqMSN.Text = "MSN:" + uf.MSN;
            }
            else
            {
                p123.Visible = true;
            }
            int uid = mu.UserID;
            // Fetched again after the possible insert above, so a newly created record supplies
            // the counts.
            microb = mll.GetSelectUserid(uid);
            Fans.Text = microb.Fans.ToString();
            Attention.Text = microb.Attention.ToString();
            Allnum.Text = mll.Select_Unum(mu.UserName).ToString();
            if (!string.IsNullOrEmpty(microb.BlogURL))
            {
                spAdd.InnerHtml = "<a href=" + microb.BlogURL + "><font style='font-size:12px'>" + microb.BlogURL + "</font></a>";
            }
            if (!string.IsNullOrEmpty(mu.Remark))
            {
                spIncon.InnerHtml = "<font style='font-size:12px;color:black'>" + mu.Remark + "</font>";
            }
            BindMyMicrob();
            // Binds at most the first 7 rows, because the paged source stays on page index 0 with
            // a page size of 7.
            DataTable dtfriend = ull.HouseUser(7);
            if (dtfriend != null)
            {
                PagedDataSource pds = new PagedDataSource();
                pds.AllowPaging = true;
                pds.PageSize = 7;
                pds.DataSource = dtfriend.DefaultView;
                Repeater1.DataSource = pds;
                Repeater1.DataBind();
                dtfriend.Dispose();
            }

            int Wblogid = mll.GetSelectUserid(mu.UserID).id;
            DataTable dataTable1 = wbUser.GetBiaoQianById(Wblogid);
            if (dataTable1 != null && dataTable1.Rows.Count > 0)
            {
                String biaoqian = "";
                // Only the last row's BiaoQian value survives the loop, and that value alone
                // decides whether the tag list or its empty-state label is shown. When the table
                // is null or has no rows, neither control's visibility is changed.
                foreach (DataRow drow in dataTable1.Rows)
                {
                    biaoqian = drow["BiaoQian"].ToString();
                }
                if (biaoqian == "")
                {
                    lables.Visible = false;
                    labless.Visible = true;
                }
                else
                {
                    lables.Visible = true;
                    labless.Visible = false;
                    dlBiaoQian.DataSource = dataTable1;
                    dlBiaoQian.DataBind();
                    dataTable1.Dispose();
                }
            }
            BindTheme();
        }
    }

    /// <summary>
    /// Loads the text for a topic id through GetNewBroads and turns every emoticon code in it into
    /// an img tag under the Microblog theme images folder.
    /// </summary>
    public string GetBroads(string id)
    {
        string broad = tll.GetNewBroads(id);
        string biaoqingtemp = "[呵呵],smile.gif|[嘻嘻],tooth.gif|[哈哈],laugh.gif|[爱你],love.gif|[泪],sad.gif|[晕],dizzy.gif|[困],sleepy.gif|[汗],sweat.gif|[怒],angry.gif|[哼],hate.gif|[抓狂],crazy.gif|[蛋糕],cake.gif|[咖啡],cafe_org.gif|[伤心],unheart.gif|[下雨],rain.gif|[猪头],pig.gif|[月亮],moon.gif|[冰棍],ice.gif|[帽子],hat_org.gif|[干杯],cheer.gif|[礼花],bingo_org.gif|[微风],wind_org.gif|[雨伞],umb_org.gif|[电视机],tv_org.gif|[星],star_org.gif|[话筒],star_org.gif|[音乐],music_org.gif|[电影],movie_org.gif|[唱歌],ktv_org.gif|[房子],house_org.gif|[足球],football.gif|[阴天],dark_org.gif";
        foreach (string s in biaoqingtemp.Split('|'))
        {
            string[] info = s.Split(',');
            // Each pipe-separated entry is an emoticon code and an image file name joined by a
            // comma. The brackets are escaped because the code is used as a regular expression,
            // where a bare [..] would be a character class matching any single enclosed character.
            string strTemp = info[0].Replace("[", "\\[").Replace("]", "\\]");
            string strReplace = info[1];
            broad = Replace(broad, strTemp, "<img src=\"/App_Themes/Microblog/images/" + strReplace + "\"  />");
        }
        return broad;
    }

    /// <summary>
    /// 绑定数
    /// </summary>
    private void BindMyMicrob()
    {
        // CurrPage is 1-based. Values of zero or less select the first page, and values past the
        // end select the last page.
        int CurrPage = DataConverter.CLng(Request.QueryString["CurrPage"]);
        PagedDataSource adpds = new PagedDataSource();
        string id = hfid.Value;
        DataTable adRemindDT = tll.Select_AttionMy(DataConverter.CLng(id), 0);
        if (adRemindDT != null && adRemindDT.Rows.Count > 0)
        {

            adpds.DataSource = adRemindDT.DefaultView;
            adpds.AllowPaging = true;
            adpds.PageSize = 7;
            // Rounds the page count up: 20 rows give 20 / 7 = 2 with remainder 6, so 3 pages.
            int remainder = adRemindDT.Rows.Count % adpds.PageSize;
            int pagecount = adRemindDT.Rows.Count / adpds.PageSize;
            if (remainder > 0)
            {
                pagecount++;
            }
            // Maps the 1-based CurrPage to the zero-based CurrentPageIndex, clamped to the valid
            // range. With 3 pages, CurrPage 5 gives index 2 and CurrPage 2 gives index 1.
            if (CurrPage <= 0)
            {
                adpds.CurrentPageIndex = 0;
            }
            else if (CurrPage >= pagecount)
            {
                adpds.CurrentPageIndex = pagecount - 1;
            }
            else
            {
                adpds.CurrentPageIndex = CurrPage - 1;
            }

            MicrobList.DataSource = adpds;
            MicrobList.DataBind();
            liNum.Text = adRemindDT.Rows.Count.ToString();
            PageList.InnerHtml = "";
            // Because CurrentPageIndex is zero-based, it equals the 1-based number of the previous
            // page: on index 2 the link points to CurrPage=2.
            if (adpds.CurrentPageIndex > 0)
            {
                PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelist' style='width:65px'>" + "<a href='MyAttion.aspx?CurrPage=" + adpds.CurrentPageIndex + "' >上一页</a>" + "</div>";
            }
            // Near the start of the list, or when there are ten pages or fewer, links 1 through 10
            // are written, stopping at PageCount.
            if (adpds.CurrentPageIndex < 5 || adpds.PageCount <= 10)
            {
                for (int i = 1; i <= 10; i++)
                {
                    if (i <= adpds.PageCount)
                    {
                        if (i == adpds.CurrentPageIndex + 1)
                        {
                            PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelistCurr'>" + "<a href='MyAttion.aspx?CurrPage=" + i.ToString() + "' >" + i.ToString() + "</a>" + "</div>";
                        }
                        else
                        {
                            PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelist'>" + "<a href='MyAttion.aspx?CurrPage=" + i.ToString() + "' >" + i.ToString() + "</a>" + "</div>";
                        }
                    }
                }
            }
            else
            {
                // Otherwise page 1 and an ellipsis come first, then a window from three before the
                // current index to six after it, capped at PageCount. With index 7 of 20 pages,
                // links 4 through 13 are written and 8 is marked as current.
                PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelist'>" + "<a href='MyAttion.aspx?CurrPage=1" + "' >1</a>" + "</div>";
                PageList.InnerHtml += "<div class='pagesh'>" + "..." + "</div>";
                for (int j = adpds.CurrentPageIndex - 3; j <= adpds.CurrentPageIndex + 6; j++)
                {
                    if (j <= adpds.PageCount)
                    {
                        if (j == adpds.CurrentPageIndex + 1)
                        {
                            PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelistCurr'>" + "<a href='MyAttion.aspx?CurrPage=" + j.ToString() + "' >" + j.ToString() + "</a>" + "</div>";
                        }
                        else
                        {
                            PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelist'>" + "<a href='MyAttion.aspx?CurrPage=" + j.ToString() + "' >" + j.ToString() + "</a>" + "</div>";
                        }
                    }
                }
            }
            // The next link targets CurrentPageIndex + 2 in 1-based terms and is left out on the
            // last page.
            if (adpds.CurrentPageIndex != adpds.PageCount - 1)
            {
                PageList.InnerHtml = PageList.InnerHtml + "<div class='pagelist' style='width:65px'>" + "<a href='MyAttion.aspx?CurrPage=" + (adpds.CurrentPageIndex + 2).ToString() + "' >下一页</a>" + "</div>";
            }

            adRemindDT.Dispose();
        }
        else
        {
            liNum.Text = "0";
        }
    }

    /// <summary>
    /// Formats as month, day, two non-breaking spaces, then the hour and a two-digit minute, e.g.
    /// 3月7日, then 9:05.
    /// </summary>
    protected string GetTimeFormat(string datetimes)
    {
        DateTime dt = DataConverter.CDate(datetimes);
        return dt.Month + "月" + dt.Day + "日&nbsp;&nbsp;" + dt.Hour + ":" + dt.Minute.ToString("00");
    }

    /// <summary>
    /// 绑定启素话题
    /// </summary>
    private void BindTheme()
    {
        // Binds the rows that SelectOrderAtten returns for these arguments; nothing is bound when
        // the table is null or empty.
        DataTable dt = bmbtheme.SelectOrderAtten(10, 0, -1);
        if (dt != null && dt.Rows.Count > 0)
        {
            repTheme.DataSource = dt.DefaultView;
            repTheme.DataBind();
            dt.Dispose();
        }
    }

    /// <summary>
    /// Passes the uid query value unchanged into the profile link when it is present; otherwise the
    /// link carries no uid.
    /// </summary>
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

    /// <summary>
    /// Maps the current server hour: 6–11 morning, 12 noon, 13–19 afternoon, 20–22 evening. Hour 23
    /// and hours 0–5 fall through to the last greeting.
    /// </summary>
    protected string getgreeting()
    {
        if (System.DateTime.Now.Hour > 12 && System.DateTime.Now.Hour <= 19)
        {
            return "下午好";
        }
        if (System.DateTime.Now.Hour < 12 && System.DateTime.Now.Hour > 5)
        {
            return "上午好";
        }
        if (System.DateTime.Now.Hour == 12)
        {
            return "中午好";
        }
        if (System.DateTime.Now.Hour < 23 && System.DateTime.Now.Hour > 19)
        {
            return "晚上好";
        }

        return "凌晨好";
    }

    /// <summary>
    /// Same emoticon substitution as GetBroads, applied to the text from GetContents.
    /// </summary>
    protected string ShowIco(string id)
    {
        string contents = tll.GetContents(id);
        string biaoqingtemp = "[呵呵],smile.gif|[嘻嘻],tooth.gif|[哈哈],laugh.gif|[爱你],love.gif|[泪],sad.gif|[晕],dizzy.gif|[困],sleepy.gif|[汗],sweat.gif|[怒],angry.gif|[哼],hate.gif|[抓狂],crazy.gif|[蛋糕],cake.gif|[咖啡],cafe_org.gif|[伤心],unheart.gif|[下雨],rain.gif|[猪头],pig.gif|[月亮],moon.gif|[冰棍],ice.gif|[帽子],hat_org.gif|[干杯],cheer.gif|[礼花],bingo_org.gif|[微风],wind_org.gif|[雨伞],umb_org.gif|[电视机],tv_org.gif|[星],star_org.gif|[话筒],star_org.gif|[音乐],music_org.gif|[电影],movie_org.gif|[唱歌],ktv_org.gif|[房子],house_org.gif|[足球],football.gif|[阴天],dark_org.gif";
        foreach (string s in biaoqingtemp.Split('|'))
        {
            string[] info = s.Split(',');
            string strTemp = info[0].Replace("[", "\\[").Replace("]", "\\]");
            string strReplace = info[1];
            contents = Replace(contents, strTemp, "<img src=\"/App_Themes/Microblog/images/" + strReplace + "\"  />");
        }
        return contents;

    }

    /// <summary>
    /// 替换内容
    /// </summary>
    /// <param name="content"></param>
    /// <param name="fromtxt"></param>
    /// <param name="totxt"></param>
    /// <returns></returns>
    protected String Replace(String content, String fromtxt, String totxt)
    {
        String strRet = null;
        try
        {
            // Each call compiles fromtxt as a regular expression. If this throws an
            // ArgumentException, which includes ArgumentNullException, the method returns null
            // instead of the content.
            Regex r = new Regex(fromtxt);
            strRet = r.Replace(content, totxt);
        }
        catch (ArgumentException)
        {
        }
        return strRet;
    }

    protected void ibSearch_Click(object sender, ImageClickEventArgs e)
    {
        // Navigates through a client-side script written into the response; the search text is
        // URL-encoded into the key parameter.
        Response.Write("<script>location.href='/t/Search.aspx?key=" + Server.UrlEncode(sear_input.Text) + "';</script>");
    }

    //得到最后一条微博状况
    public string GetLastMob(string userid)
    {
        // Takes the user's topic from GetSelect_userid and strips any <EMBED>…</EMBED> blocks
        // using a case-sensitive pattern. An empty string comes back when no topic with a positive
        // id is found.
        M_Mbtopic model = tll.GetSelect_userid(DataConverter.CLng(userid));
        string result = "";
        if (model != null && model.id > 0)
        {
            result = System.Text.RegularExpressions.Regex.Replace(model.Content, "<EMBED(.*?)</EMBED>", "");
            // Texts of 7 characters or fewer are returned whole. A 10-character text returns its
            // first 7 characters followed by '...'.
            if (result.Length <= 7) return result;
            return result.Substring(0, 7) + "...";
        }
        else
            return result;
    }
    //处理URL 连接
    public string GetLink(string Inputer, string id)
    {
        M_UserInfo use = ull.GetUserByUserID(DataConverter.CLng(Inputer));
        string inputer = (use != null) ? use.UserName : "";
        // When IsUserMircobo returns "1", the item gets forward and comment links. Otherwise it
        // gets a delete link behind a confirm prompt and a grey, unlinked forward label.
        if (tll.IsUserMircobo(Inputer) == "1")
        {
            M_Mbtopic model = tll.GetSelect(DataConverter.CLng(id));
            string remark = "";
            string forwardTxt = "";

            if (model != null && model.id > 0)
            {
                // If the topic is itself a forward, the preview quotes the topic that ForId points
                // to, and forwardTxt carries this topic's own author and text between || markers.
                // For an original topic only the preview is built, from the topic itself. Previews
                // keep 50 characters and then add six dots.
                if (model.ForId > 0)//当这是根的转发的信息的情况下
                {
                    M_Mbtopic model2 = tll.GetSelect(model.ForId);
                    if (model2 != null && model2.id > 0)
                        remark = "<font color=gray>转发 <strong>" + model2.Inputer + "：</strong>" + ((model2.Content.Length > 50) ? (model2.Content.Substring(0, 50) + "......") : model2.Content) + "</font>";//旧的转发信息
                    forwardTxt = " || @" + model.Inputer + "：" + model.Content + "||";//新的转发消息
                }
                else
                    remark = "<font color=gray>转发 <strong>" + model.Inputer + "：</strong>" + ((model.Content.Length > 50) ? (model.Content.Substring(0, 50) + "......") : model.Content) + "</font>";//第一次转发
            }
            // Values are passed through JavaScriptStringEncode first and HtmlAttributeEncode
            // second, because they sit inside a quoted JavaScript string within an onclick
            // attribute. The last addCon argument is '1' for forward and '2' for comment.
            return "<a href='javascript:void(0)' onclick=\"addCon('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(remark)) + "','" + id + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(forwardTxt)) + "','1')\" style=\"color: #39F\"> 转发</a><font color=\"#CCCCCC\">|</font><a href='javascript:void(0)' onclick=\"addCon('对" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(inputer)) + "说：','" + id + "','','2')\"> 评论</a>";
        }
        else
            return "<a href='javascript:void(0)' onclick=\"if(confirm('确定要删除?')){g_del('" + id + "');}\">删除</a><font color=\"#CCCCCC\">|</font><font color=\"#999999\"> 转发</font>";

    }

    public string GetTypes(string Type)
    {
        // Only "0" maps to the first label; any other value, null included, gives the second.
        if (Type == "0")
            return "来自者吧";
        else
            return "来自手机";
    }

    /// <summary>
    /// GetUserinfo
    /// </summary>
    /// <param name="MbID"></param>
    /// <param name="inputer"></param>
    /// <param name="topictype"></param>
    /// <returns></returns>
    public string GetUserinfo(string MbID, string inputer, string topictype)
    {
        // MbID is looked up as a user id; if no user is found, its raw value is shown as the name.
        M_UserInfo useinfo = ull.GetUserByUserID(DataConverter.CLng(MbID));
        string name = (useinfo != null) ? useinfo.UserName : MbID;
        // Type "2" renders "A 对 B 说：" and links B only when inputer resolves as a user id. Other
        // types show a single link to MbID's page, labelled with inputer.
        if (topictype == "2")
        {
            M_UserInfo isto = ull.GetUserByUserID(DataConverter.CLng(inputer));
            if (isto != null)
            {
                return "<a href='" + "/t/UserInfo/info_MyWeibo.aspx?uid=" + MbID + "' ><font color='#1A74E2'>" + name + "</font></a>&nbsp;&nbsp;对&nbsp;&nbsp;<a href='" + "/t/UserInfo/info_MyWeibo.aspx?uid=" + isto.UserID + "' ><font color='#1A74E2'>" + isto.UserName + "</font></a>&nbsp;&nbsp;说：";
            }
            else
            {
                return "<a href='" + "/t/UserInfo/info_MyWeibo.aspx?uid=" + MbID + "' ><font color='#1A74E2'>" + name + "</font></a>&nbsp;&nbsp;对&nbsp;&nbsp;<font color='#1A74E2'>" + inputer + "</font>&nbsp;&nbsp;说：";
            }
        }
        else
        {
            return "<a href='" + "/t/UserInfo/info_MyWeibo.aspx?uid=" + MbID + "' ><font color='#1A74E2'>" + inputer + "</font></a>";
        }
    }
    /// <summary>
    /// 时间
    /// </summary>
    /// <param name="times"></param>
    /// <returns></returns>
    protected string GetTime(string times)
    {
        DateTime MostDate = DataConverter.CDate(times);
        string dateDiff = null;

        TimeSpan ts1 = new TimeSpan(MostDate.Ticks);
        TimeSpan ts2 = new TimeSpan(DateTime.Now.Ticks);
        // Duration makes the span absolute, so a future time is described the same way as a past
        // time equally far away.
        TimeSpan ts = ts1.Subtract(ts2).Duration();
        dateDiff = GetDayDiff(ref MostDate, ref dateDiff, ref ts);
        return dateDiff;
    }

    protected string GetDayDiff(ref DateTime MostDate, ref string dateDiff, ref TimeSpan ts)
    {
        // Within 24 hours the calendar date decides first: 23:50 yesterday read at 00:10 today
        // gives the yesterday label rather than 20 minutes. A span of ten seconds or less gives
        // the just-now label.
        if (ts.Days == 0)
        {
            if (System.DateTime.Now.Date != MostDate.Date)
            {
                dateDiff = " 昨天 " + MostDate.ToShortTimeString();
            }
            else if (ts.Hours > 0)
            {
                dateDiff = ts.Hours + " 小时前";
            }
            else if (ts.Minutes > 0)
            {
                dateDiff = ts.Minutes + " 分钟前";
            }
            else if (ts.Seconds > 10)
            {
                dateDiff = ts.Seconds + " 秒钟前";
            }
            else
            {
                dateDiff = " 刚刚";
            }
        }
        else
        {
            // The checks run in ascending order and each later match overwrites the earlier one,
            // so the highest threshold reached wins. A span of 3 days gives the three-days label;
            // more than 7 gives month and day.
            if (ts.Days >= 1)
            {
                dateDiff = " 昨天 " + MostDate.ToShortTimeString();
            }
            if (ts.Days >= 2)
            {
                dateDiff = " 前天 " + MostDate.ToShortTimeString();
            }
            if (ts.Days >= 3)
            {
                dateDiff = " 三天前";
            }
            if (ts.Days >= 4)
            {
                dateDiff = " 四天前";
            }
            if (ts.Days >= 5)
            {
                dateDiff = " 五天前";
            }
            if (ts.Days >= 6)
            {
                dateDiff = " 六天前";
            }
            if (ts.Days >= 7)
            {
                dateDiff = " 七天前";
            }
            if (ts.Days > 7)
            {
                dateDiff = MostDate.Month + "月" + MostDate.Day + "日";
            }
        }
        return dateDiff;
    }
    /// <summary>
    /// 得到用户的头像
    /// </summary>
    /// <param name="username"></param>
    /// <returns></returns>
    protected string GetUserFace(string username)
    {
        // Resolves the name to a user id, then to the base record, and removes every '~', so an
        // app-relative path such as ~/x becomes /x.
        return ull.GetUserBaseByuserid(ull.GetUserIDByUserName(username).UserID).UserFace.Replace("~", "");
    }
    /// <summary>
    /// 涵数处理
    /// </summary>
    /// <param name="lables"></param>
    /// <returns></returns>
    public string GetCont(string lables)
    {
        string result = "";
        if (!string.IsNullOrEmpty(lables))
        {
            // Empty entries, from doubled or trailing commas, are skipped, so 'a,,b' produces two
            // spans. Each label is URL-encoded in the search link and HTML-encoded in the visible
            // text.
            String[] lablesArray = lables.Split(',');
            if (lablesArray != null && lablesArray.Length > 0)
            {
                for (int i = 0; i < lablesArray.Length; i++)
                {
                    if (!string.IsNullOrEmpty(lablesArray[i]))
                    { 
                        result = result + "<span class='lables'>" + "<a href='../Search.aspx?key=" + Server.UrlEncode(lablesArray[i]) + "&Types=lab&type=2" + "'>" + Server.HtmlEncode(lablesArray[i]) + "</a>" + "&nbsp;&nbsp;&nbsp;&nbsp;" + "</span>";
                    }               
                }
            }
        }
        return result;
    }

}
