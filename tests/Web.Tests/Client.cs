using System.Net;
using System.Text.RegularExpressions;

namespace Web.Tests;

/// <summary>What a request returned: status, Location header (for a redirect) and body.</summary>
public record Reply(HttpStatusCode Status, string? Location, string Body);

/// <summary>A browser of one visitor: its own cookies, no automatic redirects, Web Forms postbacks.</summary>
public sealed class Client
{
    public CookieContainer Cookies { get; } = new();
    readonly HttpClient http;
    readonly Uri baseUri;
    Uri last;

    public Client(string baseUrl)
    {
        http = new(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = Cookies }) { Timeout = TimeSpan.FromSeconds(90) };
        baseUri = last = new Uri(baseUrl);
    }

    public string? Cookie(string name) => Cookies.GetCookies(baseUri)[name]?.Value;

    public Reply Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, new Uri(baseUri, path)));

    public Reply SignIn(string name, string password) =>
        PostBack("/t/Default.aspx", new() { ["txtUserName"] = name, ["txtPassword"] = password }, "btnLogin");

    /// <summary>
    /// Posts a Web Forms page back as a browser would: the form's current fields (hidden ones, such as
    /// __VIEWSTATE, __VSTATE, __EVENTVALIDATION, among them), then <paramref name="fields"/>, the clicked
    /// <paramref name="button"/> with its value, or <paramref name="target"/> as __EVENTTARGET (AutoPostBack,
    /// LinkButton), and an uploaded <paramref name="file"/> (multipart). <paramref name="page"/> is a path
    /// (fetched first) or the HTML this client last received.
    /// </summary>
    public Reply PostBack(string page, Dictionary<string, string>? fields = null, string? button = null,
        string? target = null, string argument = "", (string Field, string Name, byte[] Data)? file = null)
    {
        var html = page.StartsWith('/') ? Get(page).Body : page;
        var form = FormFields(html);
        foreach (var (k, v) in fields ?? []) form[k] = v;
        var tag = button == null ? "" : Regex.Match(html, $"<input\\b[^>]*name=\"{Regex.Escape(button)}\"[^>]*>").Value;
        if (Attr(tag, "type") == "image") (form[button + ".x"], form[button + ".y"]) = ("1", "1");
        else if (button != null) form[button] = Attr(tag, "value");
        if (target != null) (form["__EVENTTARGET"], form["__EVENTARGUMENT"]) = (target, argument);
        var action = Regex.Match(html, "<form\\b[^>]*action=\"([^\"]*)\"").Groups[1].Value;
        HttpContent content = new FormUrlEncodedContent(form);
        if (file is var (field, name, data))
        {
            var multi = new MultipartFormDataContent();
            foreach (var (k, v) in form) multi.Add(new StringContent(v), k);
            multi.Add(new ByteArrayContent(data), field, name);
            content = multi;
        }
        return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(last, WebUtility.HtmlDecode(action))) { Content = content });
    }

    /// <summary>The fields a browser would post: inputs (checked ones only for check boxes and radios), selects, text areas.</summary>
    static Dictionary<string, string> FormFields(string html)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(html, "<input\\b[^>]*>"))
        {
            var type = Attr(m.Value, "type");
            if (type is "submit" or "image" or "button" or "file" or "reset") continue;
            if (type is "checkbox" or "radio" && !m.Value.Contains("checked")) continue;
            form[Attr(m.Value, "name")] = Attr(m.Value, "value");
        }
        foreach (Match m in Regex.Matches(html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.Singleline))
        {
            var options = Regex.Matches(m.Groups[2].Value, "<option\\b[^>]*>");
            var chosen = options.FirstOrDefault(o => o.Value.Contains("selected")) ?? options.FirstOrDefault();
            if (chosen != null) form[Attr(m.Groups[1].Value, "name")] = Attr(chosen.Value, "value");
        }
        foreach (Match m in Regex.Matches(html, "<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            form[Attr(m.Groups[1].Value, "name")] = WebUtility.HtmlDecode(m.Groups[2].Value);
        form.Remove("");
        return form;
    }

    static string Attr(string tag, string name) => WebUtility.HtmlDecode(Regex.Match(tag, $"\\b{name}=\"([^\"]*)\"").Groups[1].Value);

    Reply Send(HttpRequestMessage request)
    {
        using var response = http.Send(request);
        last = request.RequestUri!;
        using var reader = new StreamReader(response.Content.ReadAsStream());
        return new Reply(response.StatusCode, response.Headers.Location?.OriginalString, reader.ReadToEnd());
    }
}
