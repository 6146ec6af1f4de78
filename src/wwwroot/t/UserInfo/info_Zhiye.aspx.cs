/*
 * Code-behind for a page where a signed-in user views and edits their work details: workplace
 * province and city, employer, department, start and end years, and a privacy choice for this
 * section. On first load it requires login, makes sure a microblog record exists, fills the
 * province, city and year lists, then preselects values from the stored user row. Saving checks
 * the years, then splits the data across two records: the microblog record and the user base
 * record.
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
using EvreTix.Model;
using System.Collections.Generic;
using EvreTix.Components;
using EvreTix.Common;

public partial class Weibo_UserInfo_info_Zhiye : System.Web.UI.Page
{
    /// <summary>
    /// Filled in Page_Load from GetUserByUserId. Each row overwrites the form fields, so with
    /// several rows the last row's values stay on screen.
    /// </summary>
    DataTable table = new DataTable();
    City ct = new City();
    protected M_Microb microb = new M_Microb();
    protected B_WBUser wbUser = new B_WBUser();
    protected B_Microb bmicrob = new B_Microb();
    protected B_User bUser = new B_User();

    protected void Page_Load(object sender, EventArgs e)
    {
            if (!IsPostBack)
            {
                liSite.Text = "<a href='" + SiteConfig.SiteInfo.SiteUrl + "'>" + SiteConfig.SiteInfo.SiteName + "首页</a>";

                if (!bUser.CheckLogin())//判断用户是否登录，没有则跳转
                {
                    Response.Redirect("../Default.aspx");
                    return;
                }

                sear_input.Attributes.Add("onFocus=this.value", "");

                List<province> provinceList = ct.readProvince(Server.MapPath("~/User/Command/SystemData.xml"));
                this.province.DataSource = provinceList;
                this.province.DataTextField = "name";
                this.province.DataValueField = "code";
                this.province.DataBind();
                // Called with nulls so the city list is bound for whichever province DataBind left
                // selected.
                province_SelectedIndexChanged(null, null);

                load_year();

                M_UserInfo mui = bUser.GetLogin();
                // When the user has no microblog record, or its id is not positive, a default one
                // is inserted with zero counters, empty text fields and Start set to 1.
                if (bmicrob.GetSelectUserid(mui.UserID) == null || bmicrob.GetSelectUserid(mui.UserID).id <= 0)
                {
                        M_Microb microb = new M_Microb();
                        microb.UserId = mui.UserID;
                        microb.Keywords = "";
                        microb.MbAdd = "";
                        microb.MbContent = "";
                        microb.Mbtitle = mui.UserName + "正在使用" + SiteConfig.SiteInfo.SiteName + "微博";
                        microb.Record = "";
                        microb.Description ="";
                        microb.Attention = 0;
                        microb.BlogURL = "";
                        microb.Certification = 0;
                        microb.Comment =0;
                        microb.Elect = 0;
                        microb.Fans = 0;
                        microb.MicroBoUrl = "";
                        microb.Reprinted =0;
                        microb.Start =1;
                        microb.AddTime=System.DateTime.Now;
                        bmicrob.GetInsert(microb);
                }


                int userId = mui.UserID;
            
                EvreTix.Model.M_Uinfo mu = bUser.GetUserBaseByuserid(mui.UserID);
                string userName = "";
                if (mu.HoneyName != null && mu.HoneyName != "")
                { userName = mu.HoneyName; }
                else
                { userName = mui.UserName; }
                // The display name prefers a non-empty HoneyName over the login name. It is
                // HTML-encoded before going into the literal.
                logtxt.Text = Server.HtmlEncode(userName) + "," + getgreeting() + " [<a href=\"/user/logout.aspx?url=/t/\">退出</a>]";

                table = wbUser.GetUserByUserId(userId);
                foreach (DataRow dr in table.Rows)
                {
                    // When no item has the stored text, FindByText yields null and IndexOf returns
                    // -1.
                    this.province.SelectedIndex = this.province.Items.IndexOf(this.province.Items.FindByText(dr["workProvince"].ToString()));
                    // Rebinds the city list for the newly selected province, so the stored city
                    // can be found at the next line.
                    province_SelectedIndexChanged(null, null);
                    this.city.SelectedIndex = this.city.Items.IndexOf(this.city.Items.FindByText(dr["workCity"].ToString()));
                    this.txtDanwei.Text =  dr["Danwei"].ToString();
                    this.txtBumen.Text =  dr["Bumen"].ToString();
                    this.ddlBeginDate.SelectedIndex = this.ddlBeginDate.Items.IndexOf(this.ddlBeginDate.Items.FindByText(dr["WorkBegin"].ToString()));
                    this.ddlEndDate.SelectedIndex = this.ddlEndDate.Items.IndexOf(this.ddlEndDate.Items.FindByText(dr["WorkEnd"].ToString()));
                    string Secret = dr["Secrets"].ToString();
                    if (!string.IsNullOrEmpty(Secret))
                    {
                        int startPos = Secret.LastIndexOf(",");
                        // Takes the single character after the last comma. For "0,0,0,0,0,0,0,1"
                        // the last comma is at index 13, so index 14 gives "1".
                        this.ddlSelect.SelectedValue = Secret.Substring(startPos + 1, 1);
                    }                  
                }
            }
    }
    protected string getgreeting()
    {
        // Checks the current hour in order: 13–19, then 6–11, then exactly 12, then 20–22. Any
        // other hour (0–5 or 23) reaches the final return.
        if (System.DateTime.Now.Hour > 12 && System.DateTime.Now.Hour <= 19) { return "下午好"; }
        if (System.DateTime.Now.Hour < 12 && System.DateTime.Now.Hour > 5) { return "上午好"; }
        if (System.DateTime.Now.Hour == 12) { return "中午好"; }
        if (System.DateTime.Now.Hour < 23 && System.DateTime.Now.Hour > 19) { return "晚上好"; }
        return "凌晨好";
    }
    protected void ibSearch_Click(object sender, ImageClickEventArgs e)
    {
        // Navigates by writing a script that sets location, with the search text URL-encoded into
        // the query.
        Response.Write("<script>location.href='../Search.aspx?key=" + Server.UrlEncode(sear_input.Text) + "';</script>");
    }

    protected void load_year()
    {
        ddlBeginDate.Items.Clear();
        // Adds years 1950 through the current year in ascending order to both lists, as text that
        // is also used as the value.
        for (int i = 1950; i <= DateTime.Now.Year; i++)
        {
            ddlBeginDate.Items.Add(i.ToString());
            ddlEndDate.Items.Add(i.ToString());
        }
    }
    //load省
    protected void province_SelectedIndexChanged(object sender, EventArgs e)
    {
        string code = this.province.SelectedValue;
        // An empty code skips rebinding, so the city list keeps its previous items.
        if (code != "")
        {
            List<Pcity> pcity = ct.ReadCity(Server.MapPath("~/User/Command/SystemData.xml"), code);
            city.DataSource = pcity;
            city.DataTextField = "name";
            city.DataValueField = "code";
            city.DataBind();
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(ddlBeginDate.SelectedItem.Text))
        {
            this.lblMessage.Text = "工作结束时间不能小于开始时间";
            return;
        }
        else
        {
            // Both year texts go through CLng before comparing. For example, begin 2010 with end
            // 2008 is rejected, while equal years pass.
            if (DataConverter.CLng(ddlBeginDate.SelectedItem.Text) > DataConverter.CLng(ddlEndDate.SelectedItem.Text))
            {
                lblMessage.Text = "工作结束时间不能小于开始时间"; return;
            }
            else
            {
                M_UserInfo mu = bUser.GetLogin();
                this.lblMessage.Text = "";
                microb = bmicrob.GetSelectUserid(mu.UserID);
                EvreTix.Model.M_Uinfo mimf = bUser.GetUserBaseByuserid(mu.UserID);
                // Province and city are stored on the user base record, with the city text written
                // to WorkCounty. Employer, department and years go to the microblog record.
                mimf.WorkProvince = this.province.SelectedItem.Text.Trim();
                mimf.WorkCounty = this.city.SelectedItem.Text.Trim();
                microb.Danwei = this.txtDanwei.Text.Trim();
                microb.Bumen = this.txtBumen.Text.Trim();
                microb.WorkBegin = this.ddlBeginDate.SelectedItem.Text.Trim();
                microb.WorkEnd = this.ddlEndDate.SelectedItem.Text.Trim();
                if (string.IsNullOrEmpty(microb.Secrets))
                {
                    // Supplies a default of eight comma-separated segments so the split below
                    // always finds a comma.
                    microb.Secrets = "0,0,0,0,0,0,0,0";
                }
                // Keeps everything up to and including the last comma. "0,0,0,0,0,0,0,0" becomes
                // "0,0,0,0,0,0,0," plus the selected value.
                microb.Secrets = microb.Secrets.Substring(0, microb.Secrets.LastIndexOf(",") + 1) + this.ddlSelect.SelectedValue;//最后一位是职业的隐私设置
                // The && short-circuits: if UpdateMicrob returns false, UpdateBase is not called
                // and the failure message is shown.
                if (wbUser.UpdateMicrob(microb) && bUser.UpdateBase(mimf))
                {
                    this.lbltip.Text = "保存成功";
                }
                else
                {
                    this.lbltip.Text = "保存失败";
                }
            }
        }
    }
}
