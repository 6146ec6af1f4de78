using System.Net;

namespace Web.Tests;

[Collection("site")]
public class AccountPagesTests(Site site)
{
    [Fact]
    public void DomainIsSetAndLeadsToTheUsersPage()
    {
        var c = site.SignedIn("acc_dom").Client;
        var form = c.Get("/t/UserInfo/UserDomain.aspx").Body;
        Assert.Contains("name=\"txtSetting\"", form);
        var r = c.PostBack(form, new() { ["txtSetting"] = "accdom" }, "btnSave");
        Assert.Contains("alert('设置成功!')", r.Body);
        Assert.Contains("http://t.127.0.0.1:8080/m/accdom", r.Body);
        Assert.Contains("/User/Register.aspx?SendID=", r.Body);
        Assert.DoesNotContain("name=\"txtSetting\"", r.Body);
        Assert.Equal("accdom\n", site.Sql("SELECT Doman FROM ZL_Microb m JOIN ZL_User u ON u.UserID=m.UserId WHERE u.UserName='acc_dom';"));
        Assert.Equal("~/m/(\\w+)/|~/t/UserInfo/Microb.aspx?t=$1\n", site.Sql("SELECT LookFor||'|'||Sendto FROM ZL_URLRewriter WHERE KeyName='Domain';"));
        Assert.True(File.Exists(Path.Combine(site.Root, "m", "accdom", "Default.aspx")));
        var page = c.Get("/m/accdom/");
        Assert.Equal(HttpStatusCode.OK, page.Status);
        Assert.Contains("<span id=\"Bname\">acc_dom</span>", page.Body);
    }

    [Fact]
    public void TakenDomainIsRefused()
    {
        var other = site.AddUser("acc_dom_owner", "pw");
        site.Sql($"INSERT INTO ZL_Microb(UserId, Doman, AddTime) VALUES({other}, 'acctaken', '2024-01-02 10:00:00');");
        var c = site.SignedIn("acc_dom2").Client;
        var r = c.PostBack("/t/UserInfo/UserDomain.aspx", new() { ["txtSetting"] = "acctaken" }, "btnSave");
        Assert.Contains("alert('已经存在该域名!')", r.Body);
        Assert.Equal("\n", site.Sql("SELECT IFNULL(Doman,'') FROM ZL_Microb m JOIN ZL_User u ON u.UserID=m.UserId WHERE u.UserName='acc_dom2';"));
    }

    [Fact]
    public void FaceIsUploaded()
    {
        var (c, id) = site.SignedIn("acc_face");
        site.Sql($"INSERT INTO ZL_UserBase(UserId, HoneyName) VALUES({id}, 'Tom & Jerry');");
        var png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
        var page = c.Get("/t/UserInfo/info_Touxiang.aspx").Body;
        Assert.Contains("noface.gif", page);
        Assert.Contains("Tom &amp; Jerry,", page);
        var r = c.PostBack("/t/UserInfo/info_Touxiang.aspx", button: "btnSave", file: ("FupFile", "acc_face.png", png));
        Assert.Contains("alert('修改成功')", r.Body);
        Assert.Equal($"/UploadFiles/userface/{id}_acc_face.png\n", site.Sql($"SELECT UserFace FROM ZL_UserBase WHERE UserId={id};"));
        Assert.Contains($"src=\"/UploadFiles/userface/{id}_acc_face.png\"", c.Get("/t/UserInfo/info_Touxiang.aspx").Body);
        site.SignedIn("acc_face_b").Client.PostBack("/t/UserInfo/info_Touxiang.aspx", button: "btnSave", file: ("FupFile", "acc_face.png", [1, 2, 3]));
        Assert.Equal(png, File.ReadAllBytes(Path.Combine(site.Root, "UploadFiles", "userface", $"{id}_acc_face.png")));
    }

    [Fact]
    public void FaceUploadRefusesLargeOrMissingFile()
    {
        var c = site.SignedIn("acc_face2").Client;
        var big = c.PostBack("/t/UserInfo/info_Touxiang.aspx", button: "btnSave", file: ("FupFile", "acc_big.png", new byte[600 * 1024]));
        Assert.Contains("你的文件过大", big.Body);
        Assert.DoesNotContain("修改成功", big.Body);
        Assert.False(File.Exists(Path.Combine(site.Root, "UploadFiles", "userface", "acc_big.png")));
        var none = c.PostBack("/t/UserInfo/info_Touxiang.aspx", button: "btnSave");
        Assert.Contains("DealwithUploadErrMessage(\"请指定一个上传文件\")", none.Body);
    }

    [Fact]
    public void PasswordIsChanged()
    {
        var c = site.SignedIn("acc_pwd", "old1").Client;
        var r = c.PostBack("/t/UserInfo/info_Pwd.aspx", new() { ["txtCurrentPwd"] = "old1", ["txtNewPwdAgain"] = "new1" }, "btnSave");
        Assert.Contains("修改成功!", r.Body);
        var next = c.Get("/t/UserInfo/info_Pwd.aspx");
        Assert.Equal(HttpStatusCode.OK, next.Status);
        Assert.Contains("acc_pwd,", next.Body);
        Assert.Equal(HttpStatusCode.Found, site.Client().SignIn("acc_pwd", "new1").Status);
        Assert.Contains("用户名或密码错误", site.Client().SignIn("acc_pwd", "old1").Body);
    }

    [Fact]
    public void WrongCurrentPasswordChangesNothing()
    {
        var c = site.SignedIn("acc_pwd2", "old2").Client;
        var r = c.PostBack("/t/UserInfo/info_Pwd.aspx", new() { ["txtCurrentPwd"] = "bad", ["txtNewPwdAgain"] = "new2" }, "btnSave");
        Assert.Contains("修改失败", r.Body);
        Assert.Equal(HttpStatusCode.Found, site.Client().SignIn("acc_pwd2", "old2").Status);
    }

    [Fact]
    public void PrivacyChoicesAreSaved()
    {
        var c = site.SignedIn("acc_priv").Client;
        Assert.Matches("name=\"rdocommond\" value=\"0\" checked", c.Get("/t/UserInfo/info_Secrecy.aspx").Body);
        var r = c.PostBack("/t/UserInfo/info_Secrecy.aspx", new() { ["rdocommond"] = "1", ["rdoCon"] = "1" }, "btnSave");
        Assert.Contains("alert('修改成功')", r.Body);
        var again = c.Get("/t/UserInfo/info_Secrecy.aspx").Body;
        Assert.Matches("name=\"rdocommond\" value=\"1\" checked", again);
        Assert.Matches("name=\"rdoCon\" value=\"1\" checked", again);
    }

    [Fact]
    public void FindPasswordPageOpens()
    {
        var r = site.Client().Get("/t/UserInfo/infoFindPwd.aspx");
        Assert.Equal(HttpStatusCode.OK, r.Status);
        Assert.Contains("<a href='http://127.0.0.1:8080/'>微博首页</a>", r.Body);
        Assert.Contains("name=\"sear_input\"", r.Body);
    }
}
