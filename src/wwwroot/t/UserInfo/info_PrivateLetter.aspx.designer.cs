public partial class Microb_UserInfo_info_PrivateLetter
{
    protected global::System.Web.UI.WebControls.HiddenField hfid;
    protected global::System.Web.UI.WebControls.TextBox txtTo;
    protected global::System.Web.UI.WebControls.TextBox txt_Content;
    protected global::System.Web.UI.WebControls.Button btb;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl tips;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
