public partial class Weibo_UserInfo_info_Pwd
{
    protected global::System.Web.UI.WebControls.ImageButton ibSearch;
    protected global::System.Web.UI.WebControls.TextBox sear_input;
    protected global::System.Web.UI.WebControls.Literal liSite;
    protected global::System.Web.UI.WebControls.Literal logtxt;
    protected global::System.Web.UI.WebControls.TextBox txtCurrentPwd;
    protected global::System.Web.UI.WebControls.TextBox txtNewPwdAgain;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
