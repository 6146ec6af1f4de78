<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="info_Biaoqian.aspx.cs" Inherits="Weibo_UserInfo_info_Biaoqian" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>我的标签</title>
</head>
<body>
<form id="form1" runat="server">
    <div>
        <asp:Literal ID="liSite" runat="server" />
        <asp:Literal ID="logtxt" runat="server" />
        <asp:TextBox ID="sear_input" runat="server" />
        <asp:ImageButton ID="ibSearch" runat="server" AlternateText="搜索" OnClick="ibSearch_Click" />
    </div>
    <div>
        <asp:TextBox ID="txtBiaoQian" runat="server" Text="请选择你喜欢的标签，标签之间用空格分开" />
        <asp:Button ID="btnAddBiaoQian" runat="server" Text="添加" OnClick="btnAddBiaoQian_Click" />
        <asp:Label ID="lblMessage" runat="server" />
    </div>
    <div id="addBiaoQian" runat="server">
        <h3>我的标签</h3>
        <asp:DataList ID="dlAddBiaoQian" runat="server">
            <ItemTemplate><%# GetContent(Eval("BiaoQian").ToString()) %></ItemTemplate>
        </asp:DataList>
    </div>
    <h3>热门标签</h3>
    <asp:DataList ID="dlBiaoQian" runat="server" OnItemCommand="dlBiaoQian_ItemCommand">
        <ItemTemplate>
            <asp:LinkButton runat="server" CommandName="addName" CommandArgument='<%# Eval("name") %>' Text='<%# Server.HtmlEncode(Eval("name").ToString()) %>' />
        </ItemTemplate>
    </asp:DataList>
</form>
</body>
</html>
