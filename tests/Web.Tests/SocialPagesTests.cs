using System.Text.RegularExpressions;

namespace Web.Tests;

[Collection("site")]
public class SocialPagesTests(Site site)
{
    const string Group = "/t/UserInfo/UserGroup.aspx", Tags = "/t/UserInfo/info_Biaoqian.aspx", Letter = "/t/UserInfo/info_PrivateLetter.aspx";

    /// <summary>
    /// int.Parse tolerates the trailing newline that site.Sql leaves after a value, so "4\n" reads
    /// as 4.
    /// </summary>
    int Scalar(string sql) => int.Parse(site.Sql(sql));

    /// <summary>A weibo group (GroupType 1) and another group of <paramref name="me"/>, with a friend row per name; returns (weibo group, other group, friend user ids, friend row ids).</summary>
    (int Weibo, int Other, int[] Users, int[] Rows) Friends(int me, string prefix, params string[] names)
    {
        // last_insert_rowid() gives the id from the same connection, so the INSERT and the SELECT
        // must go in one call. GroupType 1 marks the weibo group.
        var weibo = Scalar($"INSERT INTO ZL_UserFriendGroup(UserID, GroupName, GroupType) VALUES({me}, '{prefix}好友', 1); SELECT last_insert_rowid();");
        var other = Scalar($"INSERT INTO ZL_UserFriendGroup(UserID, GroupName, GroupType) VALUES({me}, '{prefix}同学', 0); SELECT last_insert_rowid();");
        var users = names.Select(n => site.AddUser(n, "pw")).ToArray();
        // Every friend goes into the weibo group, so Rows[i] belongs to names[i].
        var rows = users.Select(u => Scalar($"INSERT INTO ZL_UserFriend(UserID, FriendID, GroupID) VALUES({me}, {u}, {weibo}); SELECT last_insert_rowid();")).ToArray();
        return (weibo, other, users, rows);
    }

    [Fact]
    public void GroupListsFriendsWithNameFaceAndOtherGroups()
    {
        var (c, me) = site.SignedIn("ugList");
        var g = Friends(me, "ugList", "ugListA", "ugListB");
        site.Sql($"INSERT INTO ZL_UserBase(UserId, UserFace) VALUES({g.Users[0]}, '/UploadFiles/ugListA.png');");
        var body = c.Get(Group).Body;
        Assert.Contains($"?uid={g.Users[0]}'>ugListA</a>", body);
        Assert.Contains($"?uid={g.Users[1]}'>ugListB</a>", body);
        Assert.Contains("src='/UploadFiles/ugListA.png'", body);
        // The weibo group is the one being shown, so its name appears in red rather than as a
        // SpanClick target.
        Assert.Contains("<font color=red>ugList好友</font>", body);
        Assert.Contains($"SpanClick({g.Rows[1]},{g.Other})>ugList同学</span>", body);
        // No SpanClick may offer a move into the weibo group.
        Assert.DoesNotContain($",{g.Weibo})>", body);
        Assert.Contains("function SpanClick(curid, groupId)", body);
    }

    [Fact]
    public void MovingAFriendCountsMyFollowAndTheirFans()
    {
        var (c, me) = site.SignedIn("ugMove");
        var g = Friends(me, "ugMove", "ugMoveA", "ugMoveB");
        // Seeds my follow count at 3 and friend B's fan count at 7, so one move should give 4 and
        // 8.
        site.Sql($"INSERT INTO ZL_Microb(UserId, Attention, Fans, AddTime) VALUES({me}, 3, 0, '2024-05-01 09:00:00'), ({g.Users[1]}, 0, 7, '2024-05-01 09:00:00');");
        var body = c.Get($"{Group}?ToGroup={g.Other}&curid={g.Rows[1]}").Body;
        Assert.Contains("ugMoveA</a>", body);
        Assert.DoesNotContain("ugMoveB</a>", body);
        Assert.Equal(g.Other, Scalar($"SELECT GroupID FROM ZL_UserFriend WHERE ID={g.Rows[1]};"));
        Assert.Equal(4, Scalar($"SELECT Attention FROM ZL_Microb WHERE UserId={me};"));
        Assert.Equal(8, Scalar($"SELECT Fans FROM ZL_Microb WHERE UserId={g.Users[1]};"));
        // The same move is repeated and must not be counted a second time.
        c.Get($"{Group}?ToGroup={g.Other}&curid={g.Rows[1]}");
        Assert.Equal(4, Scalar($"SELECT Attention FROM ZL_Microb WHERE UserId={me};"));
        Assert.Equal(8, Scalar($"SELECT Fans FROM ZL_Microb WHERE UserId={g.Users[1]};"));
    }

    [Fact]
    public void DeleteLinkRemovesTheFriend()
    {
        var (c, me) = site.SignedIn("ugDel");
        var g = Friends(me, "ugDel", "ugDelA", "ugDelB");
        // ctl00 is the first DataList item, which is ugDelA, i.e. Rows[0].
        var r = c.PostBack(Group, target: "DataList1$ctl00$LinkButton2");
        Assert.DoesNotContain("ugDelA</a>", r.Body);
        Assert.Contains("ugDelB</a>", r.Body);
        Assert.Equal(0, Scalar($"SELECT COUNT(*) FROM ZL_UserFriend WHERE ID={g.Rows[0]};"));
    }

    [Fact]
    public void TagsPageShowsTheTenMostUsedAndMine()
    {
        var (c, me) = site.SignedIn("bqShow");
        // Counts 9001 to 9011 lift these tags above most tags that other tests in the shared site
        // add. Tags are stored with a leading and a trailing comma, and '' is an escaped quote, so
        // the second tag is bqShow's.
        site.Sql(string.Concat(Enumerable.Range(1, 11).Select(i => $"INSERT INTO ZL_BiaoQian(Name, Count, Time) VALUES('bqShow{i}', {9000 + i}, '2024-05-01 09:00:00');"))
            + $"INSERT INTO ZL_Microb(UserId, BiaoQian, AddTime) VALUES({me}, ',bqShowMine,bqShow''s,', '2024-05-01 09:00:00');");
        var body = c.Get(Tags).Body;
        // The expected top ten comes from the database, because a tag with a higher count from
        // another test, such as bqClickHot at 99999, can push bqShow1 out.
        var top = site.Sql("SELECT Name FROM ZL_BiaoQian ORDER BY Count DESC LIMIT 11;").Split('\n');
        Assert.All(top[..10], t => Assert.Contains($">{t}</a>", body));
        Assert.DoesNotContain($">{top[10]}</a>", body);
        Assert.Contains("key=bqShowMine&Types=lab&type=1'>bqShowMine</a>", body);
        // The apostrophe is URL-encoded in the link (%27) and HTML-encoded in the text (&#39;).
        Assert.Contains("key=bqShow%27s&Types=lab&type=1'>bqShow&#39;s</a>", body);
        Assert.Contains("DelLetter('bqShow\\u0027s')", body);
    }

    [Fact]
    public void TypedTagsAreAddedNewOnesCreatedKnownOnesCounted()
    {
        var (c, me) = site.SignedIn("bqType");
        site.Sql("INSERT INTO ZL_BiaoQian(Name, Count, Time) VALUES('bqTypeOld', 4, '2024-05-01 09:00:00');");
        // Space-separated input. The known tag goes from 4 to 5, and the new tag is created with a
        // count of 1.
        var r = c.PostBack(Tags, new() { ["txtBiaoQian"] = "bqTypeOld bqTypeNew" }, "btnAddBiaoQian");
        Assert.Contains(">bqTypeNew</a>", r.Body);
        Assert.Equal(",bqTypeOld,bqTypeNew,\n", site.Sql($"SELECT BiaoQian FROM ZL_Microb WHERE UserId={me};"));
        Assert.Equal("bqTypeNew|1\nbqTypeOld|5\n", site.Sql("SELECT Name, Count FROM ZL_BiaoQian WHERE Name LIKE 'bqType%' ORDER BY Name;"));
    }

    [Fact]
    public void ClickingAListedTagAddsIt()
    {
        var (c, me) = site.SignedIn("bqClick");
        // A count of 99999 keeps this tag among the ten listed, whatever the other tests insert.
        site.Sql("INSERT INTO ZL_BiaoQian(Name, Count, Time) VALUES('bqClickHot', 99999, '2024-05-01 09:00:00');");
        var page = c.Get(Tags).Body;
        // The postback target is read from the link by tag name, so the test does not depend on
        // where the tag sits. The &#39; entities are the encoded quotes around the arguments.
        var target = Regex.Match(page, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">bqClickHot<").Groups[1].Value;
        c.PostBack(page, target: target);
        Assert.Equal(",bqClickHot,\n", site.Sql($"SELECT BiaoQian FROM ZL_Microb WHERE UserId={me};"));
        Assert.Equal(100000, Scalar("SELECT Count FROM ZL_BiaoQian WHERE Name='bqClickHot';"));
    }

    [Fact]
    public void EmptyTagBoxIsRefused()
    {
        var (c, _) = site.SignedIn("bqEmpty");
        Assert.Contains("标签不能为空", c.PostBack(Tags, new() { ["txtBiaoQian"] = "" }, "btnAddBiaoQian").Body);
    }

    [Fact]
    public void NoMoreThanTenTags()
    {
        var (c, me) = site.SignedIn("bqMany");
        var r = c.PostBack(Tags, new() { ["txtBiaoQian"] = string.Join(" ", Enumerable.Range(1, 12).Select(i => $"bqMany{i}")) }, "btnAddBiaoQian");
        Assert.Contains("您的标签不能超过10条", r.Body);
        // Trim drops the newline and the edge commas. If nothing was saved, "" still splits into
        // one element, so 1 to 10 also allows no tags stored.
        Assert.InRange(site.Sql($"SELECT BiaoQian FROM ZL_Microb WHERE UserId={me};").Trim().Trim(',').Split(',').Length, 1, 10);
    }

    [Fact]
    public void LetterToUidIsStored()
    {
        var (c, me) = site.SignedIn("plFrom");
        var to = site.AddUser("plTo", "pw");
        var page = c.Get($"{Letter}?uid={to}").Body;
        Assert.Contains("value=\"plTo\" name=\"txtTo\"", page);
        var r = c.PostBack(page, new() { ["txt_Content"] = "plHello" }, "btb");
        Assert.Contains("发送成功!", r.Body);
        // TopicType 3 is a letter. MbID holds the sender's id and Inputer the recipient's name.
        Assert.Equal($"3|{me}|plTo\n", site.Sql("SELECT TopicType, MbID, Inputer FROM ZL_Mbtopic WHERE Content='plHello';"));
    }

    [Theory]
    [InlineData("plBad1", "plBadTo", "", "请输入内容")]
    [InlineData("plBad2", "plNobody", "plHi", "该用户不存在!")]
    [InlineData("plBad3", "plBad3", "plHi", "不能给自己发私信!")]
    public void BadLettersAreRefused(string from, string to, string content, string message)
    {
        var (c, _) = site.SignedIn(from);
        // The theory runs three times, so the recipient may already exist. plNobody is never
        // created, and plBad3 writes to itself.
        site.Sql("INSERT OR IGNORE INTO ZL_User(UserName, UserPwd) VALUES('plBadTo', 'x');");
        var r = c.PostBack(Letter, new() { ["txtTo"] = to, ["txt_Content"] = content }, "btb");
        Assert.Contains(message, r.Body);
        Assert.Equal("0\n", site.Sql($"SELECT COUNT(*) FROM ZL_Mbtopic WHERE TopicType=3 AND Inputer='{to}';"));
    }
}
