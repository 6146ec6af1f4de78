public partial class Weibo_UserInfo_info_Biaoqian
{
    protected global::System.Web.UI.WebControls.Literal liSite;
    protected global::System.Web.UI.WebControls.Literal logtxt;
    protected global::System.Web.UI.WebControls.TextBox sear_input;
    protected global::System.Web.UI.WebControls.ImageButton ibSearch;
    protected global::System.Web.UI.WebControls.TextBox txtBiaoQian;
    protected global::System.Web.UI.WebControls.Button btnAddBiaoQian;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl addBiaoQian;
    protected global::System.Web.UI.WebControls.DataList dlAddBiaoQian;
    protected global::System.Web.UI.WebControls.DataList dlBiaoQian;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
