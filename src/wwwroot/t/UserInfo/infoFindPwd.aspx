<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="infoFindPwd.aspx.cs" Inherits="Weibo_UserInfo_infoFindPwd" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>找回密码</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
        <asp:Literal ID="liSite" runat="server" />
        <asp:TextBox ID="sear_input" runat="server" />
        <asp:ImageButton ID="ibSearch" runat="server" AlternateText="搜索" OnClick="ibSearch_Click" />
    </div>
    <h2>找回密码</h2>
    </form>
</body>
</html>
