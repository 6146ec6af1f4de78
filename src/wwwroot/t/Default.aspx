<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="t_Default" %>
<%-- 替身: 完整站点中 /t/Default.aspx 是微博首页; 这里只是登录表单, 未登录的访客都被送到这里. --%>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>登录</title>
</head>
<body>
    <form id="form1" runat="server">
    <h2>登录</h2>
    <p>用户名: <asp:TextBox ID="txtUserName" runat="server" /></p>
    <p>密码: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
    <p>
        <asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" />
        <asp:Label ID="lblMessage" runat="server" />
    </p>
    </form>
</body>
</html>
