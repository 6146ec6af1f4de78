<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="info_Touxiang.aspx.cs" Inherits="ML.Web.X1.Weibo.UserInfo.info.Weibo_UserInfo_info_Touxiang" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>修改头像</title>
    <script type="text/javascript">
        function DealwithUploadErrMessage(msg) { alert(msg); }
    </script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
    <div>
        <asp:Literal ID="liSite" runat="server" />
        <asp:Literal ID="logtxt" runat="server" />
        <asp:TextBox ID="sear_input" runat="server" />
        <asp:ImageButton ID="ibSearch" runat="server" AlternateText="搜索" OnClick="ibSearch_Click" />
    </div>
    <h2>修改头像</h2>
    <p><img src="<%= getuserface() %>" alt="头像" /></p>
    <p>
        <asp:FileUpload ID="FupFile" runat="server" /> (jpg, png, gif)
        <asp:Button ID="btnSave" runat="server" Text="上传" OnClick="btnSave_Click" />
        <asp:Label ID="lblMessage" runat="server" />
    </p>
    </form>
</body>
</html>
