public partial class Weibo_UserInfo_info_Jiben
{
    protected global::System.Web.UI.WebControls.ImageButton ibSearch;
    protected global::System.Web.UI.WebControls.TextBox sear_input;
    protected global::System.Web.UI.WebControls.Literal liSite;
    protected global::System.Web.UI.WebControls.Literal logtxt;
    protected global::System.Web.UI.WebControls.TextBox txtNichen;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.DropDownList ddlSelect;
    protected global::System.Web.UI.WebControls.RadioButtonList rblsex;
    protected global::System.Web.UI.WebControls.DropDownList province;
    protected global::System.Web.UI.WebControls.DropDownList city;
    protected global::System.Web.UI.WebControls.DropDownList ddlYear;
    protected global::System.Web.UI.WebControls.DropDownList ddlMonth;
    protected global::System.Web.UI.WebControls.DropDownList ddlDay;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.TextBox txtAddress;
    protected global::System.Web.UI.WebControls.DropDownList ddlBoke;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmail;
    protected global::System.Web.UI.WebControls.TextBox txtQq;
    protected global::System.Web.UI.WebControls.DropDownList ddlQq;
    protected global::System.Web.UI.WebControls.TextBox txtMsn;
    protected global::System.Web.UI.WebControls.DropDownList ddlMsn;
    protected global::System.Web.UI.WebControls.TextBox txtContent;
    protected global::System.Web.UI.WebControls.DropDownList ddlType;
    protected global::System.Web.UI.WebControls.TextBox txtZheng;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
