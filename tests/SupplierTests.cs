/*
 * Checks the supplier page through Site: the published products and services it lists, with
 * prices, specials, photos and contact details. It also checks paging six items at a time, with
 * separate buttons for each list, along with the tabs, the cart total held in the session, and the
 * redirects to product and service pages. Each test starts a new Site and so gets its own session.
 */
using System.Text.RegularExpressions;
using Xunit;

// Supplier 1 has seven published products and services, supplier 2 fourteen products and no services.
public class SupplierTests
{
    /// <summary>
    /// ASP.NET renders a disabled LinkButton with class aspNetDisabled right after its id, which
    /// ends in an underscore and the control ID.
    /// </summary>
    static bool Disabled(string html, string id) => Regex.IsMatch(html, "_" + id + "\" class=\"aspNetDisabled\"");

    [Fact]
    public void ThePageListsThePublishedProductsAndServicesWithPricesSpecialsPhotosAndContact()
    {
        var site = new Site();
        string html = site.Open("_Suppliers/Supplier.aspx?id=1");
        Assert.Contains("<h3>Plank 01</h3>", html);
        Assert.DoesNotContain("Hidden plank", html);
        // The description shows as its first 20 characters followed by "...".
        Assert.Contains("Kiln dried pine plan...", html);
        Assert.Contains("R 120", html);
        Assert.Contains("src=\"../uploads/1/plank.png\"", html);
        Assert.Single(Regex.Matches(html, "Special: R 100"));
        Assert.Contains("Telephone: 021 555 0101", html);
        Assert.Contains("sales@capetimber.example", html);
        html = site.Open("_Suppliers/Supplier.aspx?id=1&Ser=S");
        Assert.Contains("<h3>Delivery 01</h3>", html);
        Assert.DoesNotContain("Hidden delivery", html);
        Assert.Single(Regex.Matches(html, "Special: R "));
        Assert.Contains("Special: R 60", html);
        Assert.Matches("van.png\" style=\"height:97px;\"", html);
    }

    [Fact]
    public void ProductsPageSixAtATime()
    {
        var site = new Site();
        string html = site.Open("_Suppliers/Supplier.aspx?id=1");
        // Seven products at six a page give two pages: six on the first, and Plank 07 alone on the
        // second.
        Assert.Contains("Page 1 of 2", html);
        Assert.True(Disabled(html, "lbPrev"));
        Assert.Equal(6, Regex.Matches(html, "<h3>Plank").Count);
        html = site.Click("lbNext");
        Assert.Contains("Page 2 of 2", html);
        Assert.Contains("<h3>Plank 07</h3>", html);
        Assert.DoesNotContain("<h3>Plank 01</h3>", html);
        Assert.True(Disabled(html, "lbNext"));
        Assert.Contains("Page 1 of 2", site.Click("lbPrev"));
        // Supplier 2 has no services, so its services list shows the empty text.
        Assert.Contains("No records returned", site.Open("_Suppliers/Supplier.aspx?id=2&Ser=S"));
    }

    [Fact]
    public void ServicesPageThroughTheirOwnButtons()
    {
        var site = new Site();
        site.Open("_Suppliers/Supplier.aspx?id=1&Ser=S");
        // Services page with lbNext2 and lbPrev2, which are separate from the product buttons
        // lbNext and lbPrev.
        string html = site.Click("lbNext2");
        Assert.Contains("Page 2 of 2", html);
        Assert.Contains("<h3>Delivery 07</h3>", html);
        Assert.DoesNotContain("<h3>Delivery 01</h3>", html);
        Assert.True(Disabled(html, "lbNext2"));
        html = site.Click("lbPrev2");
        Assert.Contains("Page 1 of 2", html);
        Assert.True(Disabled(html, "lbPrev2"));
    }

    [Fact]
    public void OpeningASupplierAgainShowsTheFirstPageOfProductsAndServices()
    {
        var site = new Site();
        site.Open("_Suppliers/Supplier.aspx?id=2");
        site.Click("lbNext");
        // Fourteen products at six a page make three pages, and the third starts at Beam 13.
        Assert.Contains("<h3>Beam 13</h3>", site.Click("lbNext"));
        // Opening the page again by GET, in the same session, must reset the products to page 1.
        string html = site.Open("_Suppliers/Supplier.aspx?id=2");
        Assert.Contains("Page 1 of 3", html);
        Assert.Contains("<h3>Beam 01</h3>", html);
        Assert.True(Disabled(html, "lbPrev"));
        Assert.Contains("Page 2 of 3", site.Click("lbNext"));
        Assert.Contains("<h3>Pepper</h3>", site.Open("_Suppliers/Supplier.aspx?id=3"));
        site.Open("_Suppliers/Supplier.aspx?id=1&Ser=S");
        site.Click("lbNext2");
        html = site.Open("_Suppliers/Supplier.aspx?id=1&Ser=S");
        Assert.Contains("Page 1 of 2", html);
        Assert.Contains("<h3>Delivery 01</h3>", html);
    }

    [Fact]
    public void TheServicesTabShowsTheServices()
    {
        var site = new Site();
        site.Open("_Suppliers/Supplier.aspx?id=1");
        string html = site.Click("Services");
        Assert.Contains("<h3>Delivery 01</h3>", html);
        Assert.DoesNotContain("<h3>Plank 01</h3>", html);
        // The selected tab link carries class selectedtab; &#39; is the HTML-encoded quote inside
        // its __doPostBack call.
        Assert.Contains("class=\"selectedtab\" href=\"javascript:__doPostBack(&#39;ctl00$MainContent$Services", html);
        Assert.Contains("<h3>Plank 01</h3>", site.Click("Products"));
    }

    [Fact]
    public void AProductGoesIntoTheCartOnceAtItsSpecialPrice()
    {
        var site = new Site();
        site.Open("_Suppliers/Supplier.aspx?id=1");
        // Posting the button's name with its text clicks the first product's Add to cart button,
        // and the page answers with a redirect back to the same supplier.
        site.Post(site.Name("btnAddCart"), "Add to cart");
        Assert.Equal("/_Suppliers/Supplier.aspx?id=1", site.Location);
        // The first product goes into the cart at its special price, R 100, rather than R 120.
        Assert.Contains("Cart total: R 100", site.Open(site.Location!));
        site.Post(site.Name("btnAddCart"), "Add to cart");
        // Adding the same product again leaves the total at R 100.
        Assert.Contains("Cart total: R 100", site.Open(site.Location!));
        site.Post(site.Name("btnAddCart", 1), "Add to cart");
        // The second product adds its R 120: 100 + 120 = 220.
        Assert.Contains("Cart total: R 220", site.Open(site.Location!));
        // The total is shown on other pages too, because the master page reads it from the
        // session.
        Assert.Contains("Cart total: R 220", site.Open("_Suppliers/SupplierSearch.aspx"));
    }

    [Fact]
    public void AServiceGoesIntoTheCartAndTheServicesTabStaysSelected()
    {
        var site = new Site();
        site.Open("_Suppliers/Supplier.aspx?id=1");
        site.Post(site.Name("btnAddCart"), "Add to cart");
        site.Open(site.Location!);
        site.Click("Services");
        site.Post(site.Name("btnAddCart"), "Add to cart");
        // A service added from the services list redirects with Ser=S kept, so that list stays
        // open.
        Assert.Equal("/_Suppliers/Supplier.aspx?id=1&Ser=S", site.Location);
        string html = site.Open(site.Location!);
        // The first service at its special R 60, added to the product's R 100, gives R 160.
        Assert.Contains("Cart total: R 160", html);
        Assert.Contains("class=\"selectedtab\" href=\"javascript:__doPostBack(&#39;ctl00$MainContent$Services", html);
        site.Post(site.Name("btnAddCart", 1), "Add to cart");
        Assert.Contains("Cart total: R 240", site.Open(site.Location!));
    }

    [Fact]
    public void APhotoClickAndMoreInfoOpenTheProductOrServicePage()
    {
        var site = new Site();
        site.Open("_Suppliers/Supplier.aspx?id=1");
        // Pressing the first photo posts image coordinates, and the redirect names the product
        // page with that item's ID.
        site.Press("imgbtnPhoto");
        Assert.Equal("/_Products/Product.aspx?ID=1", site.Location);
        site.Open("_Suppliers/Supplier.aspx?id=1");
        site.Click("lbMoreInfo", 1);
        Assert.Equal("/_Products/Product.aspx?ID=2", site.Location);
        site.Open("_Suppliers/Supplier.aspx?id=1&Ser=S");
        site.Press("imgbtnPhoto", 1);
        Assert.Equal("/_Services/Service.aspx?ID=2", site.Location);
        site.Open("_Suppliers/Supplier.aspx?id=1&Ser=S");
        site.Click("lbMoreInfo");
        Assert.Equal("/_Services/Service.aspx?ID=1", site.Location);
    }
}
