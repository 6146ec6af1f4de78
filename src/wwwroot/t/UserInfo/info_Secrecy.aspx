<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="info_Secrecy.aspx.cs" Inherits="Microb_UserInfo_info_Secrecy" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>隐私设置</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
        <asp:Literal ID="liSite" runat="server" />
        <asp:Literal ID="logtxt" runat="server" />
        <asp:TextBox ID="sear_input" runat="server" />
        <asp:ImageButton ID="ibSearch" runat="server" AlternateText="搜索" OnClick="ibSearch_Click" />
    </div>
    <h2>隐私设置</h2>
    <div>谁可以评论我的微博:
        <asp:RadioButtonList ID="rdocommond" runat="server">
            <asp:ListItem Value="0">所有人</asp:ListItem>
            <asp:ListItem Value="1">我关注的人</asp:ListItem>
        </asp:RadioButtonList>
    </div>
    <div>谁可以给我发私信:
        <asp:RadioButtonList ID="rdoCon" runat="server">
            <asp:ListItem Value="0">所有人</asp:ListItem>
            <asp:ListItem Value="1">我关注的人</asp:ListItem>
        </asp:RadioButtonList>
    </div>
    <asp:HiddenField ID="hfUserid" runat="server" />
    <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></p>
    </form>
</body>
</html>
