<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserGroup.aspx.cs" Inherits="Microb_UserInfo_UserGroup" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>我的关注</title>
    <script type="text/javascript">
        function SpanClick(curid, groupId) {
            location.href = 'UserGroup.aspx?ToGroup=' + groupId + '&curid=' + curid;
        }
    </script>
</head>
<body>
<form id="form1" runat="server">
    <div>
        <asp:Literal ID="liSite" runat="server" />
        <asp:Literal ID="logtxt" runat="server" />
        <asp:TextBox ID="sear_input" runat="server" />
        <asp:ImageButton ID="ibSearch" runat="server" AlternateText="搜索" OnClick="ibSearch_Click" />
    </div>
    <asp:DataList ID="DataList1" runat="server" DataKeyField="ID">
        <ItemTemplate>
            <img src='<%# GetPic(Eval("FriendID").ToString()) %>' alt="" />
            <a href='/t/UserInfo/info_MyWeibo.aspx?uid=<%# Eval("FriendID") %>'><%# GetName(Eval("FriendID").ToString()) %></a>
            <%# ShowDivStr(Eval("UserID").ToString(), Eval("ID").ToString()) %>
            <asp:LinkButton ID="LinkButton2" runat="server" OnClick="LinkButton2_Click">删除</asp:LinkButton>
        </ItemTemplate>
    </asp:DataList>
</form>
</body>
</html>
