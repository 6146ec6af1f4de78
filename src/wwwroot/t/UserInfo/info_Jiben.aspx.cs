/*
 * Edits the logged-in user's profile and privacy settings on one form. The first, non-postback
 * load fills the province, city and date lists and makes sure a microblog record exists, then
 * copies the stored profile into the controls. Province and year changes reload the dependent city
 * and day lists. Saving writes the form back into three records: the microblog record, the base
 * profile and the user account. One alert reports success only if all three updates return true,
 * and the load and save code share the string layouts used for the birthday and the privacy
 * settings.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Components;
using EvreTix.Model;
using System.Collections.Generic;
public partial class Weibo_UserInfo_info_Jiben : System.Web.UI.Page
{
    /// <summary>
    /// Supplies province and city lists read from the XML file under ~/User/Command.
    /// </summary>
    private City ct = new City();
    System.Data.DataTable table = new System.Data.DataTable();
    protected B_WBUser wbUser = new B_WBUser();
    protected B_Microb bmicrob = new B_Microb();
    protected B_User bUser = new B_User();
    protected void Page_Load(object sender, EventArgs e)
    {
        // All setup sits behind IsPostBack, so values the user posts back are not overwritten by
        // the stored profile before the click handlers read them.
        if (!IsPostBack)
        {
            liSite.Text = "<a href='" + SiteConfig.SiteInfo.SiteUrl + "'>" + SiteConfig.SiteInfo.SiteName + "首页</a>";
            //判断是否已经登录
            if (!bUser.CheckLogin())
            {
                Response.Redirect("../Default.aspx");
                return;
            }
            //1.省份
            List<province> province = ct.readProvince(Server.MapPath("~/User/Command/SystemData.xml"));
            this.province.DataSource = province;
            this.province.DataTextField = "name";
            this.province.DataValueField = "code";
            this.province.DataBind();
            // Loads the cities of whichever province is selected after binding, so the city list
            // matches the province list on first view.
            ddlSheng_SelectedIndexChanged(null, null);

            //年月日
            load_year();
            load_month();

            // The date lists default to today; month and day are formatted with "00" to match the
            // zero-padded item texts built by load_month and load_day.
            DateTime d = System.DateTime.Now.Date;
            int year = d.Year;
            int month = d.Month;
            int day = d.Day;
            load_day(year, month);
            this.ddlYear.SelectedValue = year.ToString();
            this.ddlMonth.SelectedValue = month.ToString("00");
            this.ddlDay.SelectedValue = day.ToString("00");

            sear_input.Attributes.Add("onFocus=this.value", "");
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
            string name = "";
            if (selfUser.HoneyName != null && selfUser.HoneyName != "")
            {
                name = selfUser.HoneyName;
            }
            else
            {
                name = muser.UserName;
            }
               logtxt.Text = Server.HtmlEncode(name) + "," + this.getgreeting() + " [<a href=\"/user/logout.aspx?url=/t/\">退出</a>]";
            int userid = muser.UserID;
            table = wbUser.GetUserByUserId(userid);
            foreach (DataRow dr in table.Rows)
            {
                txtNichen.Text = dr["honeyName"].ToString();
                txtName.Text = dr["TrueName"].ToString();
                // Province and county are matched by their stored text, not code; cities are
                // reloaded in between so the county is searched in that province's list.
                this.province.SelectedIndex = this.province.Items.IndexOf(this.province.Items.FindByText(dr["Province"].ToString()));
                ddlSheng_SelectedIndexChanged(null, null);
                this.city.SelectedIndex = this.city.Items.IndexOf(this.city.Items.FindByText(dr["County"].ToString()));
                // A true sex flag selects 男 and anything else 女, the same mapping btnSave_Click
                // reverses when saving.
                bool sex = DataConverter.CBool(dr["UserSex"].ToString());
                if (sex == true)
                {
                    rblsex.SelectedValue = "男";
                }
                else
                {
                    rblsex.SelectedValue = "女";
                }
                string riqi = dr["BirthDay"].ToString();
                if (riqi != null)
                {
                    // Splits a "year-month-day" string at its first and last hyphen: for
                    // "1990-05-07", a=4 and b=7 give "1990", "05" and "07".
                    int a = riqi.IndexOf("-");
                    int b = riqi.LastIndexOf("-");
                    if (a > 0 && riqi.Length > a)
                    {
                        this.ddlYear.SelectedValue = riqi.Substring(0, a);
                        this.ddlMonth.SelectedValue = riqi.Substring(a + 1, b - a - 1);
                        this.ddlDay.SelectedValue = riqi.Substring(b + 1);
                    }
                }
                txtAddress.Text = dr["BlogURL"].ToString();
                txtEmail.Text = dr["Email"].ToString();
                txtQq.Text = dr["QQ"].ToString();
                txtMsn.Text = dr["MSN"].ToString();
                txtContent.Text = dr["Remark"].ToString();
                this.ddlType.SelectedValue = dr["cardType"].ToString();
                txtZheng.Text = dr["IDCard"].ToString();
                string secret = dr["Secrets"].ToString();
                if (!string.IsNullOrEmpty(secret))
                {
                    // Reads the privacy string written by btnSave_Click: the part before the first
                    // comma, then single characters two apart after it. For "2,1,0,1,0,0,0,0", c=1
                    // and reads at 2, 4, 6, 8 and 10 give "1", "0", "1", "0", "0", so each value
                    // after the first must be one character.
                    int c = secret.IndexOf(",");
                    this.ddlSelect.SelectedValue = secret.Substring(0, c);
                    this.ddlStatus.SelectedValue = secret.Substring(c + 1, 1);
                    this.ddlBoke.SelectedValue = secret.Substring(c + 3, 1);
                    this.ddlEmail.SelectedValue = secret.Substring(c + 5, 1);
                    this.ddlQq.SelectedValue = secret.Substring(c + 7, 1);
                    this.ddlMsn.SelectedValue = secret.Substring(c + 9, 1);
                }
            }
            sear_input.Attributes.Add("onFocus=this.value", "");
        }
    }

    protected void ibSearch_Click(object sender, ImageClickEventArgs e)
    {
        Response.Write("<script>location.href='../Search.aspx?key=" + Server.UrlEncode(sear_input.Text) + "';</script>");
    }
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
    /// <summary>
    /// 选择省份并初始化相关城市
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlSheng_SelectedIndexChanged(object sender, EventArgs e)
    {
       //获取省份的代码
       string code = this.province.SelectedValue;
       //在已获取开始省份的基础上再获取城市
       if (code != "")
       {
           // Runs only when a province code is selected; with an empty code the city list keeps
           // its previous items.
           List<Pcity> pp = ct.ReadCity(Server.MapPath("~/User/Command/SystemData.xml"), code);
           this.city.DataSource = pp;
           this.city.DataTextField = "name";
           this.city.DataValueField = "code";
           this.city.DataBind();
       }
    }
    /// <summary>
    /// 出生日期
    /// </summary>
    protected void load_year()
    {
        this.ddlYear.Items.Clear();
        // Years run from 1950 up to the current year, so only birth years in that range have an
        // item to select.
        for (int i = 1950; i <= DateTime.Now.Year; i++)
        {
            ddlYear.Items.Add(i.ToString());
        }
    }
    protected void load_month()
    {
        this.ddlMonth.Items.Clear();
        for (int i = 1; i <= 12; i++)
        {
            if (i <= 9)
            {
                this.ddlMonth.Items.Add("0" + i.ToString());
            }
            else
            {
                ddlMonth.Items.Add(i.ToString());
            }
        }
    }
    protected void load_day(int y, int m)
    {
        // DaysInMonth accounts for leap years: year 2024 and month 2 give 29 items, "01" to "29".
        int days = DateTime.DaysInMonth(y, m);
        this.ddlDay.Items.Clear();
        for (int i = 1; i <= days; i++)
        {
            if (i <= 9)
            {
                this.ddlDay.Items.Add("0" + i.ToString());
            }
            else
            {
                this.ddlDay.Items.Add(i.ToString());
            }
        }
    }
    protected void ddlYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The day list is rebuilt for the chosen year and the currently selected month, both
        // parsed from their zero-padded item text.
        int year = int.Parse(this.ddlYear.Text);
        int month = int.Parse(this.ddlMonth.Text);
        load_day(year, month);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Three objects are loaded and edited: the account gets email and remark, the microblog
        // record gets blog address and privacy, and the base profile gets the rest.
        M_UserInfo muser = bUser.GetLogin();
        M_Microb microb = bmicrob.GetSelectUserid(muser.UserID);
        M_Uinfo mu = bUser.GetUserBaseByuserid(muser.UserID);
        microb.BlogURL = txtAddress.Text.Trim();
        muser.Email = txtEmail.Text.Trim();
        muser.Remark = txtContent.Text.Trim();
        // Builds the same hyphenated form that Page_Load parses, e.g. "1990-05-07".
        mu.BirthDay = ddlYear.SelectedValue + "-" + ddlMonth.SelectedValue + "-" + ddlDay.SelectedValue;
        mu.Province = this.province.SelectedItem.Text;
        mu.County = this.city.SelectedItem.Text;
        mu.CardType = ddlType.SelectedValue;
        mu.HoneyName = txtNichen.Text.Trim();
        mu.IDCard = txtZheng.Text.Trim();
        mu.MSN = txtMsn.Text.Trim();
        mu.QQ = txtQq.Text.Trim();
        mu.TrueName = txtName.Text.Trim();
        string sex = rblsex.SelectedValue;
        if (sex == "男")
        {
            mu.UserSex = true;
        }
        else
        {
            mu.UserSex = false;
        }
        // An empty privacy string is given eight zero fields so that its last two parts exist when
        // they are read below.
        if (string.IsNullOrEmpty(microb.Secrets))
        {
            microb.Secrets = "0,0,0,0,0,0,0,0";
        }
        string selectCode = this.ddlSelect.SelectedValue;
        string statusCode = this.ddlStatus.SelectedValue;
        string bokeCode = this.ddlBoke.SelectedValue;
        string emailCode = this.ddlEmail.SelectedValue;
        string qqCode = this.ddlQq.SelectedValue;
        string msnCode = this.ddlMsn.SelectedValue;
        string[] secrets = microb.Secrets.Split(',');//后两位是教育和职业的隐私设置, 保留
        // The six dropdown values replace the first six fields and the last two existing fields
        // are carried over, giving eight fields again; e.g. "0,0,0,0,0,0,1,2" with choices
        // 2,1,0,1,0,0 becomes "2,1,0,1,0,0,1,2".
        microb.Secrets = selectCode + "," + statusCode + "," + bokeCode + "," + emailCode + "," + qqCode + "," + msnCode + "," + secrets[secrets.Length - 2] + "," + secrets[secrets.Length - 1];
        bool result1 = wbUser.UpdateMicrob(microb);
        bool result2 = bUser.UpdateBase(mu);
        bool result3 = bUser.UpDateUser(muser);
        // All three updates run whatever the earlier ones returned, and the success alert needs
        // all three to be true.
        if (result1 == true && result2 == true && result3 == true)
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "script", "<script>alert('保存成功')</script>");
        }
        else
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "script", "<script>alert('保存失败')</script>");
        }
    }

    protected void imgBtn_Click(object sender, ImageClickEventArgs e)
    {
        // Unlike ibSearch_Click, which writes a script that changes location on the client, this
        // search redirects on the server with the same URL-encoded key.
        Response.Redirect("/t/Search.aspx?key=" + Server.UrlEncode(sear_input.Text));
    }
}
