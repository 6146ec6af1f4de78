public partial class Microb_UserInfo_UserGroup
{
    protected global::System.Web.UI.WebControls.Literal liSite;
    protected global::System.Web.UI.WebControls.Literal logtxt;
    protected global::System.Web.UI.WebControls.TextBox sear_input;
    protected global::System.Web.UI.WebControls.ImageButton ibSearch;
    protected global::System.Web.UI.WebControls.DataList DataList1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
