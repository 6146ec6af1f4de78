/*
 * Shows a link to the site's home page, and turns a search-button click into a script redirect to
 * the search page that carries the text from the search box.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using System.Xml.Xsl;
using EvreTix.Common;

public partial class Weibo_UserInfo_infoFindPwd : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        this.liSite.Text = "<a href='" + EvreTix.Components.SiteConfig.SiteInfo.SiteUrl + "'>" + EvreTix.Components.SiteConfig.SiteInfo.SiteName + "首页</a>";
    }
    protected void ibSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The text is URL-encoded so that spaces or ampersands stay inside the single key value.
        Response.Write("<script>location.href='../Search.aspx?key=" + Server.UrlEncode(this.sear_input.Text) + "';</script>");
    }
}
