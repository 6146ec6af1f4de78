<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserDomain.aspx.cs" Inherits="ML.Web.X1.Microb.UserInfo.Microb_UserInfo_UserDomain" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>个性域名</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
        <asp:Literal ID="liSite" runat="server" />
        <asp:Literal ID="logtxt" runat="server" />
        <asp:TextBox ID="sear_input" runat="server" />
        <asp:ImageButton ID="ibSearch" runat="server" AlternateText="搜索" OnClick="ibSearch_Click" />
    </div>
    <h2>个性域名</h2>
    <div id="setting" runat="server">
        <asp:Label ID="lblCon" runat="server" /><asp:TextBox ID="txtSetting" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    </div>
    <div id="setted" runat="server" visible="false">
        <p>你的微博地址: <asp:Literal ID="liUrl" runat="server" /></p>
        <p>邀请链接: <asp:TextBox ID="txtLink" runat="server" ReadOnly="true" /></p>
    </div>
    </form>
</body>
</html>
