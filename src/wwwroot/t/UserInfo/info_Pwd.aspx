<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="info_Pwd.aspx.cs" Inherits="Weibo_UserInfo_info_Pwd" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>修改密码</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
        <asp:Literal ID="liSite" runat="server" />
        <asp:Literal ID="logtxt" runat="server" />
        <asp:TextBox ID="sear_input" runat="server" />
        <asp:ImageButton ID="ibSearch" runat="server" AlternateText="搜索" OnClick="ibSearch_Click" />
    </div>
    <h2>修改密码</h2>
    <p>当前密码: <asp:TextBox ID="txtCurrentPwd" runat="server" TextMode="Password" /></p>
    <p>新密码: <asp:TextBox ID="txtNewPwdAgain" runat="server" TextMode="Password" /></p>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
        <asp:Label ID="lblMessage" runat="server" />
    </p>
    </form>
</body>
</html>
