namespace ML.Web.X1.Microb.UserInfo
{
    public partial class Microb_UserInfo_UserDomain
    {
        protected global::System.Web.UI.WebControls.ImageButton ibSearch;
        protected global::System.Web.UI.WebControls.TextBox sear_input;
        protected global::System.Web.UI.WebControls.Literal liSite;
        protected global::System.Web.UI.WebControls.Literal logtxt;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl setting;
        protected global::System.Web.UI.WebControls.Label lblCon;
        protected global::System.Web.UI.WebControls.TextBox txtSetting;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl setted;
        protected global::System.Web.UI.WebControls.Literal liUrl;
        protected global::System.Web.UI.WebControls.TextBox txtLink;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
