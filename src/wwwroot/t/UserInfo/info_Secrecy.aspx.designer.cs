public partial class Microb_UserInfo_info_Secrecy
{
    protected global::System.Web.UI.WebControls.ImageButton ibSearch;
    protected global::System.Web.UI.WebControls.TextBox sear_input;
    protected global::System.Web.UI.WebControls.Literal liSite;
    protected global::System.Web.UI.WebControls.Literal logtxt;
    protected global::System.Web.UI.WebControls.RadioButtonList rdocommond;
    protected global::System.Web.UI.WebControls.RadioButtonList rdoCon;
    protected global::System.Web.UI.WebControls.HiddenField hfUserid;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
