using System.Net;

namespace Web.Tests;

[Collection("site")]
public class WeiboPagesTests(Site site)
{
    /// <summary>
    /// Values are spliced into the SQL as they are, so callers must double any apostrophe. Type 3
    /// is a letter.
    /// </summary>
    void Post(int mbId, string inputer, string content, string time, int type = 1) =>
        site.Sql($"INSERT INTO ZL_Mbtopic(Content, MbID, Inputer, TopicType, SendType, CreateTime) VALUES('{content}', {mbId}, '{inputer}', {type}, 0, '{time}');");

    /// <summary>
    /// Cuts the body at the pager so matches only see the list. It throws if the pager is missing,
    /// because IndexOf then returns -1.
    /// </summary>
    static string List(string body) => body[..body.IndexOf("id=\"PageList\"")];

    [Fact]
    public void MyWeiboListsMyPostsNewestFirstWithoutLettersAndKeyNarrowsThem()
    {
        var (c, me) = site.SignedIn("wpmine");
        Post(me, "wpmine", "wpmine older apple", "2024-03-01 09:00:00");
        Post(me, "wpmine", "wpmine newer pear", "2024-03-02 09:00:00");
        // A letter under my MbID must stay out of the list and out of the total of 2.
        Post(me, "wpfriend", "wpmine secret letter", "2024-03-03 09:00:00", 3);

        var body = List(c.Get("/t/UserInfo/info_MyWeibo.aspx").Body);
        Assert.Contains("<span id=\"Bname\">wpmine</span>", body);
        Assert.True(body.IndexOf("wpmine newer pear") < body.IndexOf("wpmine older apple"));
        Assert.Contains("wpmine older apple", body);
        Assert.DoesNotContain("secret letter", body);
        Assert.Contains("<span id=\"Allnum\">2</span>", body);

        body = List(c.Get("/t/UserInfo/info_MyWeibo.aspx?key=apple").Body);
        Assert.Contains("wpmine older apple", body);
        Assert.DoesNotContain("wpmine newer pear", body);
    }

    [Fact]
    public void UidShowsAnotherUsersPageWithAtTaAndFollowLink()
    {
        var (c, _) = site.SignedIn("wpvisitor");
        var other = site.AddUser("wpother", "pw");
        Post(other, "wpother", "wpother says hello", "2024-03-01 09:00:00");

        var body = c.Get($"/t/UserInfo/info_MyWeibo.aspx?uid={other}").Body;
        Assert.Contains("<span id=\"Bname\">wpother</span>", body);
        Assert.Contains("wpother says hello", body);
        Assert.Contains("value=\"@TA\"", body);
        Assert.Contains("+加关注", body);
    }

    [Fact]
    public void DomainShowsThatUsersPageAndUnknownDomainIsSentAway()
    {
        var (c, _) = site.SignedIn("wpguest");
        var owner = site.AddUser("wpowner", "pw");
        site.Sql($"INSERT INTO ZL_Microb(UserId, Doman) VALUES({owner}, 'wpdomain');");
        Post(owner, "wpowner", "wpowner domain post", "2024-03-01 09:00:00");

        var body = c.Get("/t/UserInfo/Microb.aspx?t=wpdomain").Body;
        Assert.Contains("<span id=\"Bname\">wpowner</span>", body);
        Assert.Contains("wpowner domain post", body);

        var r = c.Get("/t/UserInfo/Microb.aspx?t=wpnowhere");
        // An unknown domain redirects with a 302 to the home page.
        Assert.Equal(HttpStatusCode.Found, r.Status);
        Assert.Equal("/t/Default.aspx", r.Location);
    }

    [Fact]
    public void AtMeListsMentionsOfOthersAndMarksThemRead()
    {
        var (c, _) = site.SignedIn("wpat");
        var other = site.AddUser("wpmentioner", "pw");
        Post(other, "wpmentioner", "hi @wpat look, it''s fun", "2024-03-01 09:00:00");
        Post(other, "wpmentioner", "wpmentioner talks alone", "2024-03-02 09:00:00");

        var body = List(c.Get("/t/UserInfo/MyAttion.aspx").Body);
        Assert.Contains("hi @wpat look", body);
        Assert.Contains("\\u003cstrong\\u003ewpmentioner：\\u003c/strong\\u003ehi @wpat look, it\\u0027s fun", body);
        Assert.DoesNotContain("talks alone", body);
        Assert.Contains("提到我的微博（1）", body);
        // Opening the page marks the mention as read.
        Assert.Equal("1", site.Sql($"SELECT IsRead FROM ZL_Mbtopic WHERE Content LIKE 'hi @wpat look%';").Trim());
    }

    [Fact]
    public void SearchBoxAnswersWithScriptToSearchPage()
    {
        var (c, _) = site.SignedIn("wpsearch");
        var r = c.PostBack("/t/UserInfo/info_MyWeibo.aspx", new() { ["sear_input"] = "wpword" }, "ibSearch");
        // The search is answered with a script redirect in the body, not an HTTP redirect.
        Assert.StartsWith("<script>location.href='/t/Search.aspx?key=wpword';</script>", r.Body);
    }
}
