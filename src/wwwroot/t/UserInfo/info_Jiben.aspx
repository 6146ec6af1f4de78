<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="info_Jiben.aspx.cs" Inherits="Weibo_UserInfo_info_Jiben" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>基本信息</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
        <asp:Literal ID="liSite" runat="server" />
        <asp:Literal ID="logtxt" runat="server" />
        <asp:TextBox ID="sear_input" runat="server" />
        <asp:ImageButton ID="ibSearch" runat="server" AlternateText="搜索" OnClick="ibSearch_Click" />
    </div>
    <h2>基本信息</h2>
    <p>昵称: <asp:TextBox ID="txtNichen" runat="server" /></p>
    <p>真实姓名: <asp:TextBox ID="txtName" runat="server" />
        <asp:DropDownList ID="ddlSelect" runat="server">
            <asp:ListItem Value="0">所有人可见</asp:ListItem>
            <asp:ListItem Value="1">我关注的人可见</asp:ListItem>
            <asp:ListItem Value="2">仅自己可见</asp:ListItem>
        </asp:DropDownList>
    </p>
    <div>性别:
        <asp:RadioButtonList ID="rblsex" runat="server">
            <asp:ListItem>男</asp:ListItem>
            <asp:ListItem>女</asp:ListItem>
        </asp:RadioButtonList>
    </div>
    <p>所在地:
        <asp:DropDownList ID="province" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSheng_SelectedIndexChanged" />
        <asp:DropDownList ID="city" runat="server" />
    </p>
    <p>生日:
        <asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlYear_SelectedIndexChanged" />年
        <asp:DropDownList ID="ddlMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlYear_SelectedIndexChanged" />月
        <asp:DropDownList ID="ddlDay" runat="server" />日
        <asp:DropDownList ID="ddlStatus" runat="server">
            <asp:ListItem Value="0">所有人可见</asp:ListItem>
            <asp:ListItem Value="1">我关注的人可见</asp:ListItem>
            <asp:ListItem Value="2">仅自己可见</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>博客地址: <asp:TextBox ID="txtAddress" runat="server" />
        <asp:DropDownList ID="ddlBoke" runat="server">
            <asp:ListItem Value="0">所有人可见</asp:ListItem>
            <asp:ListItem Value="1">我关注的人可见</asp:ListItem>
            <asp:ListItem Value="2">仅自己可见</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>邮箱: <asp:TextBox ID="txtEmail" runat="server" />
        <asp:DropDownList ID="ddlEmail" runat="server">
            <asp:ListItem Value="0">所有人可见</asp:ListItem>
            <asp:ListItem Value="1">我关注的人可见</asp:ListItem>
            <asp:ListItem Value="2">仅自己可见</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>QQ: <asp:TextBox ID="txtQq" runat="server" />
        <asp:DropDownList ID="ddlQq" runat="server">
            <asp:ListItem Value="0">所有人可见</asp:ListItem>
            <asp:ListItem Value="1">我关注的人可见</asp:ListItem>
            <asp:ListItem Value="2">仅自己可见</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>MSN: <asp:TextBox ID="txtMsn" runat="server" />
        <asp:DropDownList ID="ddlMsn" runat="server">
            <asp:ListItem Value="0">所有人可见</asp:ListItem>
            <asp:ListItem Value="1">我关注的人可见</asp:ListItem>
            <asp:ListItem Value="2">仅自己可见</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>个人简介: <asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></p>
    <p>证件:
        <asp:DropDownList ID="ddlType" runat="server">
            <asp:ListItem>身份证</asp:ListItem>
            <asp:ListItem>学生证</asp:ListItem>
            <asp:ListItem>军官证</asp:ListItem>
            <asp:ListItem>护照</asp:ListItem>
        </asp:DropDownList>
        <asp:TextBox ID="txtZheng" runat="server" />
    </p>
    <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></p>
    </form>
</body>
</html>
