/*
 * Manages the logged-in user's microblog tags: it shows the ten most-used site tags and the user's
 * own tags, and handles adding tags typed as text or picked from the popular list. Page_Load
 * redirects anonymous visitors and makes sure the user has a microblog record. It also rebinds
 * both lists on every request, postbacks included. The user's tags live in the record's BiaoQian
 * string as comma-wrapped names such as ",a,b,", while site-wide tag rows are inserted or updated
 * through B_WBUser. Both add paths cap the user at ten tags, save the record and call Bind again
 * so the lists show the change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.Model;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Components;
using System.Collections.Generic;
public partial class Weibo_UserInfo_info_Biaoqian : System.Web.UI.Page
{
    /// <summary>
    /// Reused by Bind and the add handler for each query result; each use reassigns it rather than
    /// reading a value left by another.
    /// </summary>
    DataTable table = new DataTable();
    /// <summary>
    /// Page-level record that the two add handlers load, edit and save; Page_Load declares its own
    /// local of the same name instead.
    /// </summary>
    protected M_Microb microb = new M_Microb();
    protected B_WBUser wbUser = new B_WBUser();
    protected B_Microb bmicrob = new B_Microb();
    protected B_User bUser = new B_User();
    protected void Page_Load(object sender, EventArgs e)
    {
        liSite.Text = "<a href='" + SiteConfig.SiteInfo.SiteUrl + "'>" + SiteConfig.SiteInfo.SiteName + "首页</a>";
        // There is no IsPostBack guard, so this login check runs on every request and an anonymous
        // postback is redirected before any click handler runs.
        if (!bUser.CheckLogin())
        {
            Response.Redirect("../Default.aspx");
            return;
        }
        this.txtBiaoQian.Attributes.Add("onFocus=this.value", "");
        this.Bind();
        M_UserInfo muser = bUser.GetLogin();
        //判断是否存在该会员微博信息，不存在就添加，已存在不做任何操作
        if (bmicrob.GetSelectUserid(muser.UserID) == null || bmicrob.GetSelectUserid(muser.UserID).id <= 0)
        {
            M_Microb microb = new M_Microb();
            microb.UserId = muser.UserID;
            microb.Keywords = "";
            microb.MbAdd = "";
            microb.MbContent = "";
            microb.Mbtitle = muser.UserName + "正在使用" + SiteConfig.SiteInfo.SiteName + "微博";
            microb.Record = "";
            microb.Description = "";
            microb.Attention = 0;
            microb.BlogURL = "";
            microb.Certification = 0;
            microb.Comment = 0;
            microb.Elect = 0;
            microb.Fans = 0;
            microb.MicroBoUrl = "";
            microb.Reprinted = 0;
            microb.Start = 1;
            microb.AddTime = System.DateTime.Now;
            bmicrob.GetInsert(microb);
        }
        M_Uinfo selfUser = bUser.GetUserBaseByuserid(muser.UserID);
        string name="";
        // The nickname is shown when it is set, otherwise the login name, and either is
        // HTML-encoded before going into the markup.
        if (selfUser.HoneyName != null && selfUser.HoneyName != "")
        {
            name = selfUser.HoneyName;
        }
        else
        {
            name = muser.UserName;
        }
        logtxt.Text = Server.HtmlEncode(name)+"," + this.getgreeting() + " [<a href=\"/user/logout.aspx?url=/t/\">退出</a>]";
    }

    /// <summary>
    /// 绑定列表
    /// </summary>
    private void Bind()
    {
        // Fills the popular-tag list with the top ten site tags, bound through a PagedDataSource
        // with paging on and its default page settings.
        table = wbUser.GetTopBiaoQian(10);
        if (table != null)
        {
            PagedDataSource pds = new PagedDataSource();
            pds.AllowPaging = true;
            pds.DataSource = table.DefaultView;
            this.dlBiaoQian.DataSource = pds;
            this.dlBiaoQian.DataBind();
            table.Dispose();
        }
        // The user's own tags are looked up by microblog record id, not user id; the panel that
        // lists them is hidden when none come back.
        int microbId = bmicrob.GetSelectUserid(bUser.GetLogin().UserID).id;
        table = wbUser.GetBiaoQianById(microbId);
        if (table != null && table.Rows.Count > 0)
        {
            addBiaoQian.Style["Display"] = "block";
            this.dlAddBiaoQian.DataSource = table;
            this.dlAddBiaoQian.DataBind();
            table.Dispose();
        }
        else { addBiaoQian.Style["Display"] = "none"; }
    }

    protected void ibSearch_Click(object sender, ImageClickEventArgs e)
    {
        Response.Write("<script>location.href='../Search.aspx?key=" + Server.UrlEncode(sear_input.Text) + "';</script>");
    }
    /// <summary>
    /// Maps the current server hour to a greeting: 6–11 morning, 12 noon, 13–19 afternoon, 20–22
    /// evening, and 23 or 0–5 fall to the last branch.
    /// </summary>
    protected string getgreeting()
    {
        if (System.DateTime.Now.Hour > 12 && System.DateTime.Now.Hour <= 19)
        {
            return "下午好";
        }
        if (System.DateTime.Now.Hour < 12 && (System.DateTime.Now.Hour) > 5)
        {
            return "上午好";
        }
        if (System.DateTime.Now.Hour == 12)
         {
             return "中午好";
         }
        if (System.DateTime.Now.Hour < 23 && (System.DateTime.Now.Hour) > 19)
        {
            return "晚上好";
        }
        else { return "凌晨好"; }
    }

    protected void btnAddBiaoQian_Click(object sender, EventArgs e)
    {
        // Rejects an empty box or the unchanged placeholder prompt; Bind still runs so both lists
        // reappear after the postback.
        if (txtBiaoQian.Text == null || txtBiaoQian.Text == "" || txtBiaoQian.Text == "请选择你喜欢的标签，标签之间用空格分开")
        {
            lblMessage.Text = "标签不能为空"; Bind(); return;
        }
        lblMessage.Text = "";
        string names = this.txtBiaoQian.Text;
        // Splitting on a single space yields empty entries for repeated spaces, e.g. "a  b" gives
        // "a", "", "b"; the loop below drops them and duplicates.
        string[] nameArr = names.Split(' ');
        //微博
        M_UserInfo muser = bUser.GetLogin();
        int microbId = bmicrob.GetSelectUserid(muser.UserID).id;
        microb = wbUser.GetMicrobById(microbId);
        IList<string> names1 = new List<string>();
        IList<string> names2 = new List<string>();
        //获取已经存在的
        table = wbUser.GetTopBiaoQian(0);
        if (table != null && table.Rows.Count > 0)
        {
            foreach (DataRow dr in table.Rows)
            {
                if (!string.IsNullOrEmpty(dr["name"].ToString()) && !names2.Contains(dr["name"].ToString()))
                {
                    names2.Add(dr["name"].ToString());
                }
            }
        }
        //一次保存中，过滤相同，取消不同
        for (int i = 0; i < nameArr.Length; i++)
        {
            if (!string.IsNullOrEmpty(nameArr[i]) && !names1.Contains(nameArr[i]))
            {
                names1.Add(nameArr[i]);
            }
        }
        //获取标签和当前标签比较，是否存在，存在+1 不存在 添加
        for (int i = 0; i < names1.Count; i++)
        {
            // Wrapping both sides in commas makes the match whole-name only: with BiaoQian ",ab,"
            // the name "a" does not match, so only tags the user lacks are counted.
            if (("," + microb.BiaoQian + ",").Contains("," + names1[i] + ","))
                continue;//已有的标签不再计数
            if (!string.IsNullOrEmpty(names1[i]) && !names2.Contains(names1[i].Trim()))
            {
                M_BiaoQian bq = new M_BiaoQian();
                bq.Name = names1[i].Trim();
                bq.Count = 1;
                bq.Time = DateTime .Now ;
                wbUser.GetInsertBiaoQian(bq);
                // Recording the inserted name means any later occurrence of it in this loop takes
                // the update branch instead of inserting again.
                names2.Add(names1[i].Trim());
            }
            else if(!string.IsNullOrEmpty(names1[i]))
            {
                wbUser.UpdateBiaoQian(names1[i]);
            }
        }
        if (string.IsNullOrEmpty(microb.BiaoQian))
        {
            microb.BiaoQian = ",";
            for (int i = 0; i < names1.Count; i++)
            {
                // In the comma-wrapped form n tags split into n+2 parts, so ",a,b," gives four;
                // more than 11 parts means ten tags are already stored, and adding stops there.
                if (microb.BiaoQian.Split(',').Length > 11)
                { lblMessage.Text = "您的标签不能超过10条"; break; }
                microb.BiaoQian += names1[i] + ",";
            }
        }
        else if(microb.BiaoQian.IndexOf(',')>-1)
        {
            // The stored string gets extra commas so its first and last names also match the
            // ",name," test.
            string newB = ","+microb.BiaoQian+",";
            for (int i = 0; i < names1.Count; i++)
            {
                if (!string.IsNullOrEmpty(names1[i]) && newB.IndexOf(","+names1[i] +",") == -1)
                {
                    if (microb.BiaoQian.Split(',').Length > 11)
                    { lblMessage.Text = "您的标签不能超过10条"; break; }
                    microb.BiaoQian += names1[i] + ",";
                    
                }
            }
        }
        
        // The record is saved even when the ten-tag limit stopped a loop, keeping the tags
        // appended before it.
        wbUser.UpdateMicrob(microb);
        Bind();
    }

    /// <summary>
    /// Turns a comma-separated tag string into HTML chips, skipping the empty parts left by
    /// leading, trailing or doubled commas. Each tag is URL-encoded in the search link,
    /// HTML-encoded as text, and JavaScript-string then attribute encoded inside the DelLetter
    /// call's argument.
    /// </summary>
    public string GetContent(string lables)
    {
        string str = "";
        if (!string.IsNullOrEmpty(lables))
        {
            string[] arr = lables.Split(',');
            if (arr != null && arr.Length > 0)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    if (!string.IsNullOrEmpty(arr[i]))
                        str += "<span   class='lables'><a href='../Search.aspx?key=" + Server.UrlEncode(arr[i]) + "&Types=lab&type=1'>" + Server.HtmlEncode(arr[i]) + "</a>&nbsp;|&nbsp;<a href='javascript:void(0)'   onclick=\"DelLetter('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(arr[i])) + "')\" class='del'>×    </a></span>";
                }
            }
        }
        return str;
    }
    /// <summary>
    /// Handles a click on a popular tag; the command argument carries the tag name.
    /// </summary>
    protected void dlBiaoQian_ItemCommand(object source, DataListCommandEventArgs e)
    {
        if (e.CommandName == "addName")
        {
            lblMessage.Text = "";
            string name = e.CommandArgument.ToString();
            //微博
            M_UserInfo muser = bUser.GetLogin();
            microb = bmicrob.GetSelectUserid(muser.UserID);
            if (string.IsNullOrEmpty(microb.BiaoQian))
            {
                microb.BiaoQian = "," + name + ",";
                wbUser.UpdateBiaoQian(name);
            }
            else
            {
                IList<string> names1 = new List<string>();
                // Rebuilds the stored string from its non-blank, distinct parts, so in this branch
                // it is in the ",a,b," form before the new name is checked.
                string[] Arry = microb.BiaoQian.Split(',');
                microb.BiaoQian = ",";
                for (int i = 0; i < Arry.Length; i++)
                {
                    if (!string.IsNullOrEmpty(Arry[i].Trim()) && !names1.Contains(Arry[i]))
                    {
                        names1.Add(Arry[i]);
                        microb.BiaoQian += Arry[i] + ",";
                    }
                    
                }
                
                if (!names1.Contains(name))
                {
                    // With ten tags the rebuilt string splits into twelve parts, so an eleventh is
                    // refused; the site tag count is updated only when the name is actually
                    // appended.
                    if (microb.BiaoQian.Split(',').Length > 11)
                    { lblMessage.Text = "您的标签不能超过10条"; }
                    else { microb.BiaoQian += name + ",";
                        wbUser.UpdateBiaoQian(name);
                    }
                    
                }                
            }
            wbUser.UpdateMicrob(microb);
            Bind();
        }
    }
}
