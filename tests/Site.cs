using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// One visitor of the site that tests/run.sh serves: its own session cookie, the page it has open, and
// the postbacks of that page's form.
class Site
{
    readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri("http://localhost:8080/") };
    string url = "";
    public string Html = "";
    public string? Location;

    public string Open(string url)
    {
        this.url = url;
        return Read(http.GetAsync(url).Result);
    }

    // Posts the form back with its hidden fields and the given name and value pairs.
    public string Post(params string[] fields)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        for (int i = 0; i < fields.Length; i += 2)
            form[fields[i]] = fields[i + 1];
        return Read(http.PostAsync(url, new FormUrlEncodedContent(form)).Result);
    }

    // The form name of the nth control whose ID is id; a disabled LinkButton has none.
    public string Name(string id, int nth = 0) => Regex.Matches(Html, @"[\w$]+\$" + id + @"\b")[nth].Value;

    public string Click(string id, int nth = 0) => Post("__EVENTTARGET", Name(id, nth));

    public string Press(string id, int nth = 0) => Post(Name(id, nth) + ".x", "1", Name(id, nth) + ".y", "1");

    string Read(HttpResponseMessage response)
    {
        Location = response.Headers.Location?.OriginalString;
        Html = response.Content.ReadAsStringAsync().Result;
        Assert.True(response.IsSuccessStatusCode || Location != null, Html);
        return Html;
    }
}
