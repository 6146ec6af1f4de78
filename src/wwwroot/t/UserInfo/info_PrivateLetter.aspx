<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="info_PrivateLetter.aspx.cs" Inherits="Microb_UserInfo_info_PrivateLetter" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>发私信</title>
</head>
<body>
<form id="form1" runat="server">
    <asp:HiddenField ID="hfid" runat="server" />
    <p>发给：<asp:TextBox ID="txtTo" runat="server" /></p>
    <p>内容：<asp:TextBox ID="txt_Content" runat="server" TextMode="MultiLine" /></p>
    <p>
        <asp:Button ID="btb" runat="server" Text="发送" OnClick="btb_Click" />
        <span id="tips" runat="server"></span>
    </p>
</form>
</body>
</html>
