/*
 * Lets a logged-in user view and edit their education details (school, class, start and end year,
 * and a privacy choice), along with province and county. On the first request, Page_Load checks
 * the login, fills the province, city and year lists, creates a default microblog record if the
 * user has none, and preselects the saved values. province_SelectedIndexChanged rebuilds the city
 * list for the chosen province. btnSave_Click checks the years, then writes the education fields
 * and a one-character privacy flag into the microblog record, and the province and county into the
 * user's base info.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using System.Xml.Xsl;
using EvreTix.Common;

public partial class Weibo_UserInfo_info_Jiaoyu : System.Web.UI.Page
{
    City ct = new City();
    /// <summary>
    /// Filled only during the first-request branch of Page_Load. Fields are recreated on every
    /// request, so this table is empty during postback handlers.
    /// </summary>
    DataTable table = new DataTable();
    protected EvreTix.Model.M_Microb microb = new EvreTix.Model.M_Microb();
    protected EvreTix.BLL.B_WBUser wbUser = new EvreTix.BLL.B_WBUser();
    protected EvreTix.BLL.B_Microb bmicrob = new EvreTix.BLL.B_Microb();
    protected EvreTix.BLL.B_User bUser = new EvreTix.BLL.B_User();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.liSite.Text = "<a href='" + EvreTix.Components.SiteConfig.SiteInfo.SiteUrl + "'>" + EvreTix.Components.SiteConfig.SiteInfo.SiteName + "首页</a>";
            // Users who are not logged in are sent away before any list is filled or any record is
            // created.
            if (!bUser.CheckLogin())
            {
                Response.Redirect("../Default.aspx");
                return;
            }
            sear_input.Attributes.Add("onFocus=this.value", "");
            List<province> provinceitem = ct.readProvince(Server.MapPath("~/User/Command/SystemData.xml"));
            this.province.DataSource = provinceitem;
            this.province.DataTextField = "name";
            this.province.DataValueField = "code";
            this.province.DataBind();
            // Called with null arguments so the city list matches the default province before any
            // saved values are applied.
            province_SelectedIndexChanged(null, null);
            load_year();
            int UserId = bUser.GetLogin().UserID;
            table = wbUser.GetUserByUserId(UserId);
            EvreTix.Model.M_UserInfo mu = bUser.GetLogin();
            //是个人，还没初始化微博数据就初始化
            if (bmicrob.GetSelectUserid(mu.UserID) == null || bmicrob.GetSelectUserid(mu.UserID).id <= 0)
            {
                EvreTix.Model.M_Microb model = new EvreTix.Model.M_Microb();
                model.UserId = mu.UserID;
                model.Keywords = "";
                model.MbAdd = "";
                model.MbContent = "";
                model.Mbtitle = mu.UserName + "正在使用" + EvreTix.Components.SiteConfig.SiteInfo.SiteName + "微博";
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
                model.AddTime = DateTime.Now;
                bmicrob.GetInsert(model);
            }
            EvreTix.Model.M_Uinfo _Uinfo = bUser.GetUserBaseByuserid(mu.UserID);
            string HoneyName = "";
            // Uses the nickname when one is set and otherwise falls back to the login name. The
            // name is HTML-encoded before it is written into the label.
            if (_Uinfo.HoneyName != null && _Uinfo.HoneyName != "")
            {
                HoneyName = _Uinfo.HoneyName;
            }
            else
            {
                HoneyName = mu.UserName;
            }
            this.logtxt.Text = Server.HtmlEncode(HoneyName) + "," + getgreeting() + " [<a href=\"/user/logout.aspx?url=/t/\">退出</a>]";
            string secrets = "";
            // Each row overwrites the selections, so when several rows exist the last one wins.
            foreach (DataRow dr in table.Rows)
            {
                this.province.SelectedIndex = this.province.Items.IndexOf(this.province.Items.FindByText(dr["Province"].ToString()));
                // The cities are reloaded for the province just selected, so the county can be
                // found by its text in the next step.
                province_SelectedIndexChanged(null, null);
                this.city.SelectedIndex = this.city.Items.IndexOf(this.city.Items.FindByText(dr["County"].ToString()));
                this.txtSchool.Text = dr["School"].ToString();
                this.txtClass.Text = dr["Class"].ToString();
                this.ddlBeginDate.SelectedIndex = this.ddlBeginDate.Items.IndexOf(this.ddlBeginDate.Items.FindByText(dr["BeginTime"].ToString()));
                this.ddlEndDate.SelectedIndex = this.ddlEndDate.Items.IndexOf(this.ddlEndDate.Items.FindByText(dr["EndTime"].ToString()));
                secrets = dr["Secrets"].ToString();
                if (!String.IsNullOrEmpty(secrets))
                {
                    // Reads the single character just before the last comma. For example,
                    // "0,0,0,0,0,0,1,0" has its last comma at index 13, so the character at index
                    // 12, "1", becomes the selected value.
                    int i = secrets.LastIndexOf(",");
                    this.ddlSelect.SelectedValue = secrets.Substring(i - 1, 1);
                }
            }
        }
    }
    protected void ibSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        Response.Write("<script>location.href='../Search.aspx?key=" + Server.UrlEncode(this.sear_input.Text) + "';</script>");
    }
    /// <summary>
    /// Uses the server's local hour: 13–19 is afternoon, 6–11 is morning, 12 is noon, 20–22 is
    /// evening, and 0–5 and 23 fall into the final branch.
    /// </summary>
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

    //加载入学日期
    protected void load_year()
    {
        this.ddlBeginDate.Items.Clear();
        // Both year lists get every year from 1950 up to the current year, so the start and end
        // choices cover the same range.
        for (int i = 1950; i <= DateTime.Now.Year; i++)
        {
            this.ddlBeginDate.Items.Add(i.ToString());
            this.ddlEndDate.Items.Add(i.ToString());
        }
    }
    //选择省时加载市
    protected void province_SelectedIndexChanged(object sender, EventArgs e)
    {
        string codeid = this.province.SelectedValue;
        // An empty province value leaves the current city list unchanged.
        if (codeid != "")
        {
            List<Pcity> pcity = ct.ReadCity(Server.MapPath("~/User/Command/SystemData.xml"), codeid);
            this.city.DataSource = pcity;
            this.city.DataTextField = "name";
            this.city.DataValueField = "code";
            this.city.DataBind();
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Rejects an empty start year or a start year later than the end year, and saves nothing
        // in that case.
        if (string.IsNullOrEmpty(this.ddlBeginDate.SelectedItem.Text) || DataConverter.CLng(this.ddlBeginDate.SelectedItem.Text) > DataConverter.CLng(this.ddlEndDate.SelectedItem.Text))
        {
            this.lblMessage.Text = "入学结束时间不能小于开始时间";
            return;
        }
        EvreTix.Model.M_UserInfo mu = bUser.GetLogin();
        this.lblMessage.Text = "";
        this.microb = bmicrob.GetSelectUserid(mu.UserID);
        EvreTix.Model.M_Uinfo _Uinfo = bUser.GetUserBaseByuserid(mu.UserID);
        _Uinfo.Province = this.province.SelectedItem.Text;
        _Uinfo.County = this.city.SelectedItem.Text;

        this.microb.School = this.txtSchool.Text.Trim();
        this.microb.Class = this.txtClass.Text.Trim();
        this.microb.BeginTime = this.ddlBeginDate.SelectedItem.Text;
        this.microb.EndTime = this.ddlEndDate.SelectedItem.Text;
        if (string.IsNullOrEmpty(this.microb.Secrets))
        {
            // Gives a record with no privacy string an eight-field default, so the position
            // arithmetic below always finds a comma.
            this.microb.Secrets = "0,0,0,0,0,0,0,0";
        }
        int secretPos = this.microb.Secrets.LastIndexOf(",");//倒数第二位是教育的隐私设置
        // Replaces exactly one character before the last comma. With "0,0,0,0,0,0,0,0" and the
        // value "1", Substring(0,12) gives "0,0,0,0,0,0,", the value is appended, and
        // Substring(13) adds ",0".
        this.microb.Secrets = this.microb.Secrets.Substring(0, secretPos - 1) + this.ddlSelect.SelectedValue + this.microb.Secrets.Substring(secretPos);
        // Because of the short-circuit &&, the base info is not updated when the microblog update
        // fails.
        if (wbUser.UpdateMicrob(microb) && bUser.UpdateBase(_Uinfo))
        {
            lbltip.Text = "保存成功";
        }
        else
        {
            lbltip.Text = "保存失败";
        }
    }
}
