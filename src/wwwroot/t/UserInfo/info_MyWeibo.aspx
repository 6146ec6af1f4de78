<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="info_MyWeibo.aspx.cs" Inherits="Weibo_UserInfo_info_MyWeibo" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>微博</title>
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
        <asp:HiddenField ID="hfid" runat="server" />
        <asp:Image ID="Image1" runat="server" AlternateText="头像" />
        <h2><asp:Label ID="Bname" runat="server" /></h2>
        <span id="spHtml" runat="server"></span>
        <asp:Literal ID="liLetter" runat="server" />
        <asp:Literal ID="liBlack" runat="server" />
        <p>昵称：<asp:Label ID="lblName" runat="server" /></p>
        <p>地区：<asp:Label ID="lblAddress" runat="server" /></p>
        <p><asp:Label ID="labQQ" runat="server" /> <asp:Label ID="BirthDay" runat="server" /> <asp:Label ID="lbqMSN" runat="server" /></p>
        <p id="p123" runat="server">暂无联系方式</p>
        <p>博客：<span id="spAdd" runat="server"></span></p>
        <p>简介：<span id="spIncon" runat="server"></span></p>
        <p><a href="<%= getblogurl() %>">微博地址</a></p>
        <div id="DivUpd" runat="server"><a href="/t/UserInfo/info_Jiben.aspx">修改个人资料</a></div>
        <p>
            <asp:Label ID="Attention" runat="server" /> 关注
            <asp:Label ID="Fans" runat="server" /> 粉丝
            <asp:Label ID="Allnum" runat="server" /> 微博
        </p>
    </div>
    <div>
        <input id="top_s_input" type="text" runat="server" />
        <asp:ImageButton runat="server" AlternateText="搜索微博" OnClick="sear_Click" />
        <asp:Button ID="fabuid" runat="server" Text="发微博" OnClick="fabuid_Click" />
    </div>
    <asp:Repeater ID="MicrobList" runat="server">
        <ItemTemplate>
            <div>
                <div><%# GetUserinfo(Eval("MbID").ToString(), Eval("Inputer").ToString(), Eval("TopicType").ToString()) %></div>
                <div><%# ShowIco(Eval("id").ToString()) %></div>
                <div><%# GetTimeFormat(Eval("CreateTime").ToString()) %> <%# GetTypes(Eval("SendType").ToString()) %> <%# GetLink(Eval("MbID").ToString(), Eval("id").ToString()) %></div>
            </div>
        </ItemTemplate>
    </asp:Repeater>
    <div id="PageList" runat="server"></div>
    <h3>标签</h3>
    <div id="lables" runat="server" visible="false">
        <asp:DataList ID="dlBiaoQian" runat="server">
            <ItemTemplate><%# GetCont(Eval("BiaoQian").ToString()) %></ItemTemplate>
        </asp:DataList>
    </div>
    <div id="labless" runat="server">还没有标签</div>
    <div id="DivLab" runat="server"><a href="/t/UserInfo/info_Biaoqian.aspx">设置标签</a></div>
    <h3>微博话题</h3>
    <asp:Repeater ID="repTheme" runat="server">
        <ItemTemplate>
            <div><a href='/t/Search.aspx?key=<%# Server.UrlEncode(Eval("title").ToString()) %>'><%# Eval("title") %></a> (<%# Eval("Attention") %>)</div>
        </ItemTemplate>
    </asp:Repeater>
    <h3>最新加入</h3>
    <asp:Repeater ID="Repeater1" runat="server">
        <ItemTemplate>
            <div>
                <img src='<%# Eval("UserFace") %>' alt="" />
                <a href='/t/UserInfo/info_MyWeibo.aspx?uid=<%# Eval("UserID") %>'><%# Eval("UserName") %></a>
                <%# GetRemark(Eval("Remark").ToString()) %>
                <%# GetLastMob(Eval("UserID").ToString()) %>
            </div>
        </ItemTemplate>
    </asp:Repeater>
    <h3>你可能感兴趣的人</h3>
    <asp:Repeater ID="Repeater3" runat="server">
        <ItemTemplate>
            <div>
                <img src='<%# Eval("UserFace") %>' alt="" />
                <a href='/t/UserInfo/info_MyWeibo.aspx?uid=<%# Eval("UserId") %>'><%# Eval("UserName") %></a>
                粉丝 <%# Eval("Fans") %>
                <%# GetAttion(Eval("UserId").ToString()) %>
            </div>
        </ItemTemplate>
    </asp:Repeater>
</form>
</body>
</html>
