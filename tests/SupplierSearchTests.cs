/*
 * Drives the supplier search page through Site. Each search opens the page fresh and posts the
 * name box together with the search button. The tests then check the listed names, the logo sizes
 * and the redirect that a logo click gives.
 */
using System.Text.RegularExpressions;
using Xunit;

public class SupplierSearchTests
{
    static string Search(Site site, string name)
    {
        site.Open("_Suppliers/SupplierSearch.aspx");
        return site.Post(site.Name("txtSupplierName"), name, site.Name("btnSupplierSearch"), "Search");
    }

    [Fact]
    public void APartOfANameListsTheSuppliersThatHoldItAndAnEmptyBoxListsAll()
    {
        string html = Search(new Site(), "imber");
        Assert.Contains("Cape Timber Works", html);
        Assert.Contains("Karoo Timber Yard", html);
        Assert.DoesNotContain("Durban Spice Traders", html);
        // An empty search lists all three suppliers, counted by their class="name" elements.
        Assert.Equal(3, Regex.Matches(Search(new Site(), ""), "class=\"name\"").Count);
    }

    [Fact]
    public void ALogoHasItsLongerSideLimitedTo97AndAMissingOneIsBlank()
    {
        string html = Search(new Site(), "");
        Assert.Matches("wide.png[^>]*style=\"width:97px;\"", html);
        Assert.Matches("tall.png[^>]*style=\"height:60px;\"", html);
        Assert.Matches("src=\"[^\"]*css/layout/blank.gif\"", html);
    }

    [Fact]
    public void ALogoClickOpensTheSupplierPage()
    {
        var site = new Site();
        Search(site, "Karoo");
        site.Press("imgLogo");
        // Site does not follow redirects, so the supplier page is checked through the Location
        // header; Karoo gives supplier 2.
        Assert.Equal("/_Suppliers/Supplier.aspx?id=2", site.Location);
    }
}
