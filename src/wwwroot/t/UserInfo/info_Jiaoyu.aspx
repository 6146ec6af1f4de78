<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="info_Jiaoyu.aspx.cs" Inherits="Weibo_UserInfo_info_Jiaoyu" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>教育信息</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
        <asp:Literal ID="liSite" runat="server" />
        <asp:Literal ID="logtxt" runat="server" />
        <asp:TextBox ID="sear_input" runat="server" />
        <asp:ImageButton ID="ibSearch" runat="server" AlternateText="搜索" OnClick="ibSearch_Click" />
    </div>
    <h2>教育信息</h2>
    <p>谁可以看:
        <asp:DropDownList ID="ddlSelect" runat="server">
            <asp:ListItem Value="0">所有人可见</asp:ListItem>
            <asp:ListItem Value="1">我关注的人可见</asp:ListItem>
            <asp:ListItem Value="2">仅自己可见</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>学校所在地:
        <asp:DropDownList ID="province" runat="server" AutoPostBack="true" OnSelectedIndexChanged="province_SelectedIndexChanged" />
        <asp:DropDownList ID="city" runat="server" />
    </p>
    <p>学校: <asp:TextBox ID="txtSchool" runat="server" /></p>
    <p>班级: <asp:TextBox ID="txtClass" runat="server" /></p>
    <p>入学时间: <asp:DropDownList ID="ddlBeginDate" runat="server" /> 至 <asp:DropDownList ID="ddlEndDate" runat="server" />
        <asp:Label ID="lblMessage" runat="server" />
    </p>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
        <asp:Label ID="lbltip" runat="server" />
    </p>
    </form>
</body>
</html>
