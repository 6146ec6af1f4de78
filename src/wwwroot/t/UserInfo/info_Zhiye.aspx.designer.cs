public partial class Weibo_UserInfo_info_Zhiye
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.WebControls.ImageButton ibSearch;
    protected global::System.Web.UI.WebControls.TextBox sear_input;
    protected global::System.Web.UI.WebControls.Literal liSite;
    protected global::System.Web.UI.WebControls.Literal logtxt;
    protected global::System.Web.UI.WebControls.DropDownList ddlSelect;
    protected global::System.Web.UI.WebControls.DropDownList province;
    protected global::System.Web.UI.WebControls.DropDownList city;
    protected global::System.Web.UI.WebControls.TextBox txtDanwei;
    protected global::System.Web.UI.WebControls.DropDownList ddlBeginDate;
    protected global::System.Web.UI.WebControls.DropDownList ddlEndDate;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.TextBox txtBumen;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Label lbltip;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
