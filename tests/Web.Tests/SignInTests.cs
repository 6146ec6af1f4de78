using System.Net;

namespace Web.Tests;

[Collection("site")]
public class SignInTests(Site site)
{
    [Fact]
    public void WrongPasswordIsRefused()
    {
        site.AddUser("wang", "right");
        var c = site.Client();
        var r = c.SignIn("wang", "wrong");
        Assert.Contains("用户名或密码错误", r.Body);
        Assert.Null(c.Cookie("UserState"));
    }

    [Fact]
    public void RightPasswordSignsInAndGoesToMyWeibo()
    {
        site.AddUser("li", "secret");
        var c = site.Client();
        var r = c.SignIn("li", "secret");
        Assert.Equal(HttpStatusCode.Found, r.Status);
        Assert.EndsWith("/t/UserInfo/info_MyWeibo.aspx", r.Location);
        Assert.NotNull(c.Cookie("UserState"));
        Assert.True(c.Cookies.GetAllCookies()["UserState"]!.HttpOnly);
    }
}
