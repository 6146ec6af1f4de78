public partial class Weibo_UserInfo_info_MyWeibo
{
    protected global::System.Web.UI.WebControls.Literal liSite;
    protected global::System.Web.UI.WebControls.Literal logtxt;
    protected global::System.Web.UI.WebControls.TextBox sear_input;
    protected global::System.Web.UI.WebControls.ImageButton ibSearch;
    protected global::System.Web.UI.WebControls.HiddenField hfid;
    protected global::System.Web.UI.WebControls.Image Image1;
    protected global::System.Web.UI.WebControls.Label Bname;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spHtml;
    protected global::System.Web.UI.WebControls.Literal liLetter;
    protected global::System.Web.UI.WebControls.Literal liBlack;
    protected global::System.Web.UI.WebControls.Label lblName;
    protected global::System.Web.UI.WebControls.Label lblAddress;
    protected global::System.Web.UI.WebControls.Label labQQ;
    protected global::System.Web.UI.WebControls.Label BirthDay;
    protected global::System.Web.UI.WebControls.Label lbqMSN;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl p123;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spAdd;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spIncon;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivUpd;
    protected global::System.Web.UI.WebControls.Label Attention;
    protected global::System.Web.UI.WebControls.Label Fans;
    protected global::System.Web.UI.WebControls.Label Allnum;
    protected global::System.Web.UI.HtmlControls.HtmlInputText top_s_input;
    protected global::System.Web.UI.WebControls.Button fabuid;
    protected global::System.Web.UI.WebControls.Repeater MicrobList;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageList;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lables;
    protected global::System.Web.UI.WebControls.DataList dlBiaoQian;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl labless;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivLab;
    protected global::System.Web.UI.WebControls.Repeater repTheme;
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
    protected global::System.Web.UI.WebControls.Repeater Repeater3;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
