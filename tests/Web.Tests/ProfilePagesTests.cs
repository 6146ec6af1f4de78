using System.Text.RegularExpressions;

namespace Web.Tests;

[Collection("site")]
public class ProfilePagesTests(Site site)
{
    static string Selected(string html, string list) =>
        Regex.Match(Regex.Match(html, $"<select name=\"{list}\".*?</select>", RegexOptions.Singleline).Value,
            "<option selected=\"selected\" value=\"[^\"]*\">([^<]*)</option>").Groups[1].Value;

    static string Text(string html, string box) =>
        Regex.Match(html, $"<input type=\"text\" value=\"([^\"]*)\" name=\"{box}\"").Groups[1].Value;

    [Fact]
    public void BasicInfoIsSavedAndShownAgain()
    {
        var (c, id) = site.SignedIn("profileJiben");
        var form = c.Get("/t/UserInfo/info_Jiben.aspx").Body;
        Assert.Equal(DateTime.Now.ToString("yyyy|MM|dd"), $"{Selected(form, "ddlYear")}|{Selected(form, "ddlMonth")}|{Selected(form, "ddlDay")}");
        var r = c.PostBack(form, new()
        {
            ["txtNichen"] = "小明", ["txtQq"] = "12345", ["txtContent"] = "爱好摄影", ["txtEmail"] = "ming@example.com",
            ["rblsex"] = "男", ["ddlType"] = "护照", ["txtZheng"] = "E1234", ["ddlQq"] = "2",
        }, "btnSave");
        Assert.Contains("alert('保存成功')", r.Body);
        Assert.Equal("小明|12345|1|护照|E1234\n", site.Sql($"SELECT HoneyName, QQ, UserSex, CardType, IDCard FROM ZL_UserBase WHERE UserId={id};"));

        var page = c.Get("/t/UserInfo/info_Jiben.aspx").Body;
        Assert.Contains("小明,", page);
        Assert.Equal("小明", Text(page, "txtNichen"));
        Assert.Equal("12345", Text(page, "txtQq"));
        Assert.Equal("ming@example.com", Text(page, "txtEmail"));
        Assert.Matches("name=\"txtContent\" id=\"txtContent\">\\s*爱好摄影</textarea>", page);
        Assert.Contains("value=\"男\" checked=\"checked\"", page);
        Assert.Equal("护照", Selected(page, "ddlType"));
        Assert.Equal("仅自己可见", Selected(page, "ddlQq"));

        site.Sql($"UPDATE ZL_UserBase SET Province='浙江省', County='宁波市' WHERE UserId={id};");
        page = c.Get("/t/UserInfo/info_Jiben.aspx").Body;
        Assert.Contains("<option selected=\"selected\" value=\"330000\">浙江省</option>", page);
        Assert.Contains("<option selected=\"selected\" value=\"330200\">宁波市</option>", page);
    }

    [Fact]
    public void ChoosingAnotherProvinceLoadsItsCities()
    {
        var (c, _) = site.SignedIn("profileCity");
        var r = c.PostBack("/t/UserInfo/info_Jiben.aspx", new() { ["province"] = "330000" }, target: "province");
        Assert.Equal("浙江省", Selected(r.Body, "province"));
        var city = Regex.Match(r.Body, "<select name=\"city\".*?</select>", RegexOptions.Singleline).Value;
        Assert.Contains("<option value=\"330100\">杭州市</option>", city);
        Assert.Contains("宁波市", city);
        Assert.DoesNotContain("东城区", city);
    }

    [Fact]
    public void EducationIsSavedAndShownAgain()
    {
        var (c, id) = site.SignedIn("profileJiaoyu");
        var r = c.PostBack("/t/UserInfo/info_Jiaoyu.aspx", new()
        {
            ["txtSchool"] = "第一中学", ["txtClass"] = "三班", ["ddlBeginDate"] = "2001", ["ddlEndDate"] = "2004", ["ddlSelect"] = "1",
        }, "btnSave");
        Assert.Contains("<span id=\"lbltip\">保存成功</span>", r.Body);
        Assert.Equal("第一中学|三班|2001|2004\n", site.Sql($"SELECT School, Class, BeginTime, EndTime FROM ZL_Microb WHERE UserId={id};"));

        var page = c.Get("/t/UserInfo/info_Jiaoyu.aspx").Body;
        Assert.Equal("第一中学", Text(page, "txtSchool"));
        Assert.Equal("三班", Text(page, "txtClass"));
        Assert.Equal("2001", Selected(page, "ddlBeginDate"));
        Assert.Equal("2004", Selected(page, "ddlEndDate"));
        Assert.Contains("<option selected=\"selected\" value=\"2001\">2001</option>", page);
        Assert.Equal("我关注的人可见", Selected(page, "ddlSelect"));
    }

    [Fact]
    public void EducationEndingBeforeItStartsIsRefused()
    {
        var (c, id) = site.SignedIn("profileJiaoyuErr");
        var r = c.PostBack("/t/UserInfo/info_Jiaoyu.aspx", new()
        {
            ["txtSchool"] = "第二中学", ["ddlBeginDate"] = "2005", ["ddlEndDate"] = "2001",
        }, "btnSave");
        Assert.Contains("入学结束时间不能小于开始时间", r.Body);
        Assert.DoesNotContain("保存成功", r.Body);
        Assert.Equal("||\n", site.Sql($"SELECT IFNULL(School,''), IFNULL(BeginTime,''), IFNULL(EndTime,'') FROM ZL_Microb WHERE UserId={id};"));
        Assert.Equal("0\n", site.Sql($"SELECT COUNT(*) FROM ZL_UserBase WHERE UserId={id};"));
    }

    [Fact]
    public void CareerAndWorkPlaceAreSavedAndShownAgain()
    {
        var (c, id) = site.SignedIn("profileZhiye");
        var r = c.PostBack("/t/UserInfo/info_Zhiye.aspx", new() { ["province"] = "510000" }, target: "province");
        r = c.PostBack(r.Body, new()
        {
            ["city"] = "510100", ["txtDanwei"] = "星光公司", ["txtBumen"] = "研发部", ["ddlBeginDate"] = "2008", ["ddlEndDate"] = $"{DateTime.Now.Year}", ["ddlSelect"] = "2",
        }, "btnSave");
        Assert.Contains("<span id=\"lbltip\">保存成功</span>", r.Body);
        Assert.Equal("四川省|成都市\n", site.Sql($"SELECT WorkProvince, WorkCounty FROM ZL_UserBase WHERE UserId={id};"));
        Assert.Equal($"星光公司|研发部|2008|{DateTime.Now.Year}\n", site.Sql($"SELECT Danwei, Bumen, WorkBegin, WorkEnd FROM ZL_Microb WHERE UserId={id};"));

        var page = c.Get("/t/UserInfo/info_Zhiye.aspx").Body;
        Assert.Contains("<option selected=\"selected\" value=\"510000\">四川省</option>", page);
        Assert.Contains("<option selected=\"selected\" value=\"510100\">成都市</option>", page);
        Assert.Equal("星光公司", Text(page, "txtDanwei"));
        Assert.Equal("研发部", Text(page, "txtBumen"));
        Assert.Equal("2008", Selected(page, "ddlBeginDate"));
        Assert.Equal($"{DateTime.Now.Year}", Selected(page, "ddlEndDate"));
        Assert.Equal("仅自己可见", Selected(page, "ddlSelect"));
    }
}
