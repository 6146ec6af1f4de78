public partial class Weibo_UserInfo_infoFindPwd
{
    protected global::System.Web.UI.WebControls.ImageButton ibSearch;
    protected global::System.Web.UI.WebControls.TextBox sear_input;
    protected global::System.Web.UI.WebControls.Literal liSite;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
