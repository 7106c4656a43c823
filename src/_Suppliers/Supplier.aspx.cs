/*
 * Shows one supplier, chosen by the "id" query string value, with its published stock items and
 * services in two paged lists, and lets the visitor add either kind to a cart held in the session.
 * Page_Load binds only on a non-postback request and sets Session["first"] so that BindList resets
 * both page indexes. The prev/next handlers then shift Session["currentPage"] or
 * Session["currentPage2"] and call BindList again. During binding, the ItemDataBound handlers
 * reload each entity to fill its name, prices, description and a photo or logo whose longer side
 * is capped at 97 pixels. The cart is an ArrayList of "id|kind|1" strings plus a running decimal
 * Session["total"], and every add ends with a redirect back to this page.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Bralafen.DAL;
using DAL;
using SubSonic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
public partial class _Suppliers_Supplier : System.Web.UI.Page 
{
    /// <summary>
    /// The member names must equal the IDs of LinkButtons inside ItemView, because ClearItemTabs
    /// finds each tab by its enum name and a missing control leaves lb null there.
    /// </summary>
    public enum itemtabs
    {
        Products,
        Services     
    }
    /// <summary>
    /// Rebinds the supplier, products and services from the "id" query string; without an id only
    /// the views are switched, and a non-numeric id makes int.Parse throw FormatException.
    /// </summary>
    private void BindList()
    {
       
        mltReults.SetActiveView(ItemView);

        // "Ser=S" comes from the redirect after a service is added, so the services tab reopens
        // after that round trip.
        if (Request.QueryString["Ser"] == "S")
        {

            ClearItemTabs();
            mltSearch.SetActiveView(ServicesView);
            Services.CssClass = "selectedtab";

        }

        // Convert.ToBoolean turns a missing session value into false, so an absent flag counts as
        // not a first load.
        bool firstLoad = Convert.ToBoolean(Session["first"]);
        
        // The cast requires the master page to be a page_Internet, otherwise it throws
        // InvalidCastException.
        if (Request.QueryString["id"] != null)
        { ((page_Internet)this.Master).UpdateContact(int.Parse(Request.QueryString["id"])); 
            // The matching legal entity rows feed rptSupplier, whose ItemDataBound handler fills
            // in the logo.
            LegalEntityCollection legalEntityCollection = new LegalEntityCollection().Where(LegalEntity.Columns.LegalEntityId, int.Parse(Request.QueryString["id"])).Load();
            DataTable supplierTable = legalEntityCollection.ToDataTable();
             rptSupplier.DataSource = supplierTable;
            rptSupplier.DataBind();
            Query ItemQuery = new Query(StockItem.Schema);

            // Only this supplier's stock items with PublishItem set to true are fetched, sorted
            // ascending.
            ItemQuery.AddWhere(StockItem.Columns.LegalEntityId, int.Parse(Request.QueryString["id"]));
            ItemQuery.AND(StockItem.Columns.PublishItem, true).ORDER_BY(Service.Columns.Name, "asc");

            StockItemController ItemController = new StockItemController();

            StockItemCollection ItemCollection = ItemController.FetchByQuery(ItemQuery);
            DataTable ItemTable = ItemCollection.ToDataTable();

            Query ServiceQuery = new Query(Service.Schema);

            ServiceQuery.AddWhere(Service.Columns.LegalEntityId, int.Parse(Request.QueryString["id"]));
            ServiceQuery.AND(Service.Columns.PublishItem, true).ORDER_BY(Service.Columns.Name, "asc");


            ServiceController ServiceController = new ServiceController();

            ServiceCollection ServiceCollection = ServiceController.FetchByQuery(ServiceQuery);
            DataTable ServiceTable = ServiceCollection.ToDataTable();

            // PagedDataSource slices the view into pages; with PageSize 6, 14 products give
            // PageCount 3, and page index 2 shows rows 12 and 13.
            PagedDataSource pds = new PagedDataSource();
            pds.AllowPaging = true;
            pds.DataSource = ItemTable.DefaultView;
            // Count is nonzero only when the first page has rows, which means the table has at
            // least one row.
            if (pds.Count != 0)
            {
                pds.PageSize = 6;
                // The page index is kept in the session and starts again at the first page on a first
                // load, before the rows are bound.
                if (Session["currentPage"] == null || firstLoad) { Session["currentPage"] = 0; }
                pds.CurrentPageIndex = (int)Session["currentPage"];
                rptProducts.DataSource = pds;
                rptProducts.DataBind();
                

                // Disabling the buttons at either end keeps the click handlers from moving the
                // index below 0 or past the last page.
                lbNext.Enabled = !pds.IsLastPage;
                lbPrev.Enabled = !pds.IsFirstPage;

                lblPage.Text = "Page " + (pds.CurrentPageIndex + 1) + " of " + pds.PageCount;
                // Clearing the flag lets later rebinds from paging keep the stored index instead
                // of resetting it.
                Session["first"] = false; 
            }
            else
            {
                // With no rows the pager is hidden and Session["currentPage"] is left untouched.
                lbNext.Visible = false;
                lbPrev.Visible = false;
                lblPage.Text = "No records returned";
            }

            // Services page with their own session key, so the two lists move independently of
            // each other.
            PagedDataSource pds2 = new PagedDataSource();
            pds2.AllowPaging = true;
            pds2.DataSource = ServiceTable.DefaultView;
            if (pds2.Count != 0)
            {
                pds2.PageSize = 6;
                if (Session["currentPage2"] == null || firstLoad) { Session["currentPage2"] = 0; }
                pds2.CurrentPageIndex = (int)Session["currentPage2"];
                rptServices.DataSource = pds2;
                rptServices.DataBind();

                lbNext2.Enabled = !pds2.IsLastPage;
                lbPrev2.Enabled = !pds2.IsFirstPage;

                  lblPage2.Text = "Page " + (pds2.CurrentPageIndex + 1) + " of " + pds2.PageCount;
                  Session["first"] = false;
            }
            else
            {
                
                lbNext2.Visible = false;
                lbPrev2.Visible = false;
                lblPage2.Text = "No records returned";
            }

        }
    }

    /// <summary>
    /// Relies on an earlier bind having stored Session["currentPage"]; unboxing a null value would
    /// throw.
    /// </summary>
    protected void lbPrev_Click(object sender, EventArgs e)
    {
        Session["currentPage"] = (int)Session["currentPage"] - 1;
        BindList();
    }

    protected void lbNext_Click(object sender, EventArgs e)
    {
        Session["currentPage"] = (int)Session["currentPage"] + 1;
        BindList();
    }

    protected void lbServPrev_Click(object sender, EventArgs e)
    {
        Session["currentPage2"] = (int)Session["currentPage2"] - 1;
        BindList();
    }

    protected void lbServNext_Click(object sender, EventArgs e)
    {
        Session["currentPage2"] = (int)Session["currentPage2"] + 1;
        BindList();
    }

    /// <summary>
    /// A non-postback request marks a first load before binding, so both lists start at page 1;
    /// postbacks rebind only through the paging handlers.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            Session["first"] = true;

            BindList();
        }
    }

    /// <summary>
    /// Resets every tab button to the unselected style before the caller marks one as selected.
    /// </summary>
    private void ClearItemTabs()
    {
        foreach (string itemtabname in Enum.GetNames(typeof(itemtabs)))
        {
            LinkButton lb = (LinkButton)ItemView.FindControl(itemtabname);
            lb.CssClass = "unselectedtab";
        }
    }

    /// <summary>
    /// The clicked tab's CommandArgument must be the ID of a View inside ItemView; that view
    /// becomes active in mltSearch.
    /// </summary>
    protected void SwitchItemPanel(object sender, EventArgs e)
    {
        LinkButton lb = (LinkButton)sender;
        ClearItemTabs();
        View v = (View)ItemView.FindControl(lb.CommandArgument);
        mltSearch.SetActiveView(v);
        lb.CssClass = "selectedtab";

    }

    /// <summary>
    /// Handles the product list commands, where CommandArgument carries the stock item id.
    /// </summary>
    protected void btnAddCartItem_Click(object sender, DataListCommandEventArgs e)
    {
        
        if (e.CommandName == "addToCart")
        {
            string itemId = e.CommandArgument.ToString();
            StockItem item = new StockItem(int.Parse(itemId));

            decimal price;
            // The special price applies only when it is set, above zero, and today lies within
            // SpecialStart to SpecialEnd inclusive; on the SpecialEnd day itself it still applies,
            // and on the day after SellingPricePerUnit is used.
            if ((item.SpecialPrice != null) && (item.SpecialPrice > 0) && (item.SpecialStart <= System.DateTime.Today) && (item.SpecialEnd >= System.DateTime.Today))
            {

                price = Convert.ToDecimal(item.SpecialPrice);
            }
            else
            {
                price = Convert.ToDecimal(item.SellingPricePerUnit);
            }

            // The cart entry is id, kind "I" and quantity "1" joined by pipes; item 42 becomes
            // "42|I|1".
            string selectedItem = itemId + '|' + "I" + '|' + "1" ;
            ArrayList shoppingCart = (ArrayList)Session["ShoppingCart"];

            if (shoppingCart == null)
            {

                // The total starts at zero when missing and grows by the price once for each new
                // cart entry.
                if (Session["total"] == null) { Session["total"] = new decimal(); }
                Session["total"] = (decimal)Session["total"] + price;
                ((page_Internet)this.Master).UpdateTotal();
                ArrayList cart = new ArrayList();
                cart.Add(selectedItem);
                Session["ShoppingCart"] = cart;
            }
            else
            {
                // Duplicates are matched on both kind and id, so item 7 and service 7 can sit in
                // the cart together; adding an existing item changes neither the cart nor the
                // total.
                bool alreadyExists = false;
                foreach (string cartItem in shoppingCart)
                {
                    string[] cartString = cartItem.Split('|');
                    if ((cartString[1] == "I") && (cartString[0] == itemId))
                    {
                        alreadyExists = true;
                    }
                }

                if (!alreadyExists)
                {
                    if (Session["total"] == null) { Session["total"] = new decimal(); }
                    Session["total"] = (decimal)Session["total"] + price;
                    ((page_Internet)this.Master).UpdateTotal();
                    shoppingCart.Add(selectedItem);
                    Session["ShoppingCart"] = shoppingCart;
                }


            }

            // The redirect is a non-postback request, so Page_Load marks a first load again and
            // both lists return to page 1 on the products tab.
            Response.Redirect("~/_Suppliers/Supplier.aspx?id=" + Request.QueryString["id"]);
        }
        else if (e.CommandName == "photoClick")
        { string itemId = e.CommandArgument.ToString();

            // photoClick and MoreInfo both open the product page for the item id.
            Response.Redirect("~/_Products/Product.aspx?ID=" + itemId);

        }
        else if (e.CommandName == "MoreInfo")
        {
            string itemId = e.CommandArgument.ToString();
            Response.Redirect("~/_Products/Product.aspx?ID=" + itemId);
        }
    }

       
        
   

    /// <summary>
    /// Counterpart for services: entries are tagged "S" and the price falls back to Price.
    /// </summary>
    protected void btnAddCartServices_Click(object sender, DataListCommandEventArgs e)
    {

        if (e.CommandName == "addToCart")
        {
            string serviceId = e.CommandArgument.ToString();
            Service service = new Service(int.Parse(serviceId));

            decimal price;
            if ((service.SpecialPrice != null) && (service.SpecialPrice > 0) && (service.SpecialStart <= System.DateTime.Today) && (service.SpecialEnd >= System.DateTime.Today))
            {

                price = Convert.ToDecimal(service.SpecialPrice);
            }
            else
            {
                price = Convert.ToDecimal(service.Price);
            }

            string selectedService = serviceId + '|' + "S" + '|' + "1";
            ArrayList shoppingCart = (ArrayList)Session["ShoppingCart"];
            if (shoppingCart == null)
            {

                if (Session["total"] == null) { Session["total"] = new decimal(); }
                Session["total"] = (decimal)Session["total"] + price;
                ((page_Internet)this.Master).UpdateTotal();
                ArrayList cart = new ArrayList();
                cart.Add(selectedService);
                Session["ShoppingCart"] = cart;
            }
            else
            {
                bool alreadyExists = false;
                foreach (string cartItem in shoppingCart)
                {
                    string[] cartString = cartItem.Split('|');
                    if ((cartString[1] == "S") && (cartString[0] == serviceId))
                    {
                        alreadyExists = true;
                    }
                }

                if (!alreadyExists)
                {
                    if (Session["total"] == null) { Session["total"] = new decimal(); }
                    Session["total"] = (decimal)Session["total"] + price;
                    ((page_Internet)this.Master).UpdateTotal();
                    shoppingCart.Add(selectedService);
                    Session["ShoppingCart"] = shoppingCart;
                }


            }

            // "&Ser=S" makes BindList reopen the services tab after the reload.
            Response.Redirect("~/_Suppliers/Supplier.aspx?id=" + Request.QueryString["id"] + "&Ser=S");
        }
        else if (e.CommandName == "photoClick")
        {
            string serviceId = e.CommandArgument.ToString();

            Response.Redirect("~/_Services/Service.aspx?ID=" + serviceId);

        }
        else if (e.CommandName == "MoreInfo")
        {
            string serviceId = e.CommandArgument.ToString();
            Response.Redirect("~/_Services/Service.aspx?ID=" + serviceId);
        }
    }

    /// <summary>
    /// Needs Session["itemid"] to hold a product id; calling ToString on a null value throws.
    /// </summary>
    protected void imgbtnPhoto_Click(object sender, EventArgs e)
    {
        string itemid = Session["itemid"].ToString();
        Response.Redirect("~/_Products/Product.aspx?ID=" + itemid);
    }

    protected void imgbtnPhotoS_Click(object sender, EventArgs e)
    {
        string serviceId = Session["serviceid"].ToString();
        Response.Redirect("~/_Services/Service.aspx?ID=" + serviceId);
    }
    /// <summary>
    /// Reloads the supplier by the id in the bound literal, then turns LogoPath into a file path in
    /// order to choose and size the logo.
    /// </summary>
    protected void rptSupplier_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        Literal litLegalEntityId = e.Item.FindControl("litLegalEntityId") as Literal;
        LegalEntity legalEntity = new LegalEntity(litLegalEntityId.Text);
        string webdns = System.Configuration.ConfigurationSettings.AppSettings["webdns"];
        string legalEntityPath = legalEntity.LogoPath;

        if (legalEntityPath != null)
        {
            // Drops as many leading characters as the webdns setting has, assuming LogoPath starts
            // with it; a shorter LogoPath throws ArgumentOutOfRangeException.
            string legalEntityPath2 = "~/" + legalEntityPath.Substring(webdns.Length);
            string filepath = Server.MapPath(legalEntityPath2);
            string connect1 = System.Configuration.ConfigurationSettings.AppSettings["Connect1"];
            string connect2 = System.Configuration.ConfigurationSettings.AppSettings["Connect2"];
            // Every occurrence of the Connect1 setting in the mapped path is replaced with
            // Connect2 before the file check.
            filepath = filepath.Replace(connect1, connect2);

            // The fresh Guid query string makes each rendered logo URL unique, so browsers fetch
            // the logo again instead of using a cached copy.
            if (System.IO.File.Exists(filepath))
            {

                
                (e.Item.FindControl("imgLogo") as System.Web.UI.WebControls.ImageButton).ImageUrl = legalEntity.LogoPath + "?id=" + Guid.NewGuid().ToString();
                (e.Item.FindControl("imgLogo") as System.Web.UI.WebControls.ImageButton).AlternateText = legalEntity.Name;
            }
            else
            {
                (e.Item.FindControl("imgLogo") as System.Web.UI.WebControls.ImageButton).ImageUrl = "~/css/layout/blank.gif";
                
            }
            // Only one dimension is set, so the browser scales the other one; a 200×120 logo gets
            // Width 97, a 60×150 logo gets Height 97, and an 80×50 logo gets Width 80.
            if (System.IO.File.Exists(filepath))
            {
                System.Drawing.Image image = System.Drawing.Image.FromFile(filepath);
                if (image.Height > image.Width)
                {
                    if (image.Height > 97)
                    {
                        (e.Item.FindControl("imgLogo") as System.Web.UI.WebControls.ImageButton).Height = 97;
                       
                    }
                    else
                    {
                        (e.Item.FindControl("imgLogo") as System.Web.UI.WebControls.ImageButton).Height = image.Height;
                    }
                }
                else if (image.Width > 97)
                {
                    (e.Item.FindControl("imgLogo") as System.Web.UI.WebControls.ImageButton).Width = 97;
                }

                else
                {
                    (e.Item.FindControl("imgLogo") as System.Web.UI.WebControls.ImageButton).Width = image.Width;
                }

                // Image.FromFile holds the file open until Dispose releases it.
                image.Dispose();

            }

        }
        
    }

    /// <summary>
    /// Reloads the StockItem and its photos from the id bound into litItemId.
    /// </summary>
    protected void rptProducts_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        Literal litItemId = e.Item.FindControl("litItemId") as Literal;
        Literal LitPrice = e.Item.FindControl("LitPrice") as Literal;
        Literal litName = e.Item.FindControl("litName") as Literal;
        Literal LitSpecialPrice = (e.Item.FindControl("LitSpecialPrice") as Literal);
        Literal Literal1 = (e.Item.FindControl("Literal1") as Literal);
        Literal litDescription  = e.Item.FindControl("litDescription") as Literal;
       
        HyperLink hyperlinkProduct = e.Item.FindControl("hyperlinkProduct") as HyperLink;
       
        string itemId = litItemId.Text;
        StockItem stockItem = new StockItem(itemId);
        PhotoCollection photoCollection = new PhotoCollection().Where(Photo.Columns.ItemId, itemId).Load();
        litItemId.Text =  stockItem.ItemId.ToString();

        // The description is cut to 20 characters and "..." is added, so 35 characters become 23;
        // shorter text still gets "...", and the link shows only when text exists.
        if (((litDescription.Text != null) && (litDescription.Text != ""))) 
        {
            if (litDescription.Text.Length > 20)
            {
                litDescription.Text = litDescription.Text.Remove(20);
            }
            litDescription.Text = litDescription.Text + "...";
            
                hyperlinkProduct.Visible = true;
           
        }
        litName.Text = stockItem.Name.ToString();        
        // The special price is shown under the same date and amount rule used when adding to the
        // cart, while the regular price is always shown.
        if ((stockItem.SpecialPrice != null) && (stockItem.SpecialPrice > 0) && (stockItem.SpecialStart <= System.DateTime.Today) && (stockItem.SpecialEnd >= System.DateTime.Today))
        {
            LitSpecialPrice.Text = "R " +  stockItem.SpecialPrice.ToString();
           
                LitSpecialPrice.Visible = true;
                Literal1.Visible = true;
        }

        LitPrice.Text = "R " + stockItem.SellingPricePerUnit.ToString();        
        
        // Only the first photo counts: the loop breaks on its first pass whether or not the file
        // exists, so a missing first file leaves no image.
        foreach (Photo photo in photoCollection)
        {
            // The physical path is the mapped uploadRoot plus the item id folder and the filename,
            // with Connect1 then replaced by Connect2.
            string uploadRoot = System.Configuration.ConfigurationSettings.AppSettings["uploadRoot"];
            uploadRoot = uploadRoot + photo.ItemId + "\\";
            string strPath = Server.MapPath(uploadRoot);
            strPath += photo.Filename;
            string connect1 = System.Configuration.ConfigurationSettings.AppSettings["Connect1"];
            string connect2 = System.Configuration.ConfigurationSettings.AppSettings["Connect2"];
            strPath = strPath.Replace(connect1, connect2);
          
            if (!System.IO.File.Exists(strPath))
            {
                break;
            }

            (e.Item.FindControl("imgbtnPhoto") as System.Web.UI.WebControls.ImageButton).ImageUrl = GetRealPath(photo.Path);                
            System.Drawing.Image image = System.Drawing.Image.FromFile(strPath);
         
            image.Dispose();

            break;
        }
    }

    /// <summary>
    /// Counterpart for services, which also sizes the photo with the same 97-pixel rule used for
    /// logos.
    /// </summary>
    protected void rptServices_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        Literal litServiceId = e.Item.FindControl("litServiceId") as Literal;
        Literal LitPrice = e.Item.FindControl("LitPrice") as Literal;
        Literal litName = e.Item.FindControl("litName") as Literal;
        Literal LitSpecialPrice = (e.Item.FindControl("LitSpecialPrice") as Literal);
        Literal Literal1 = (e.Item.FindControl("Literal1") as Literal);
        Literal litDescription = e.Item.FindControl("litDescription") as Literal;

        HyperLink hyperlinkProduct = e.Item.FindControl("hyperlinkProduct") as HyperLink;

        string serviceId = litServiceId.Text;
        Service service = new Service(serviceId);
        PhotoServiceCollection photoServCollection = new PhotoServiceCollection().Where(PhotoService.Columns.ServiceId, serviceId).Load();
        litServiceId.Text = service.ServiceId.ToString();

        if (((litDescription.Text != null) && (litDescription.Text != "")))
        {
            if (litDescription.Text.Length > 20)
            {
                litDescription.Text = litDescription.Text.Remove(20);
            }
            litDescription.Text = litDescription.Text + "...";

            hyperlinkProduct.Visible = true;

        }
        litName.Text = service.Name.ToString();
               
                    
        if ((service.SpecialPrice != null) && (service.SpecialPrice > 0) && (service.SpecialStart <= System.DateTime.Today) && (service.SpecialEnd >= System.DateTime.Today))
               {
                   
                   LitSpecialPrice.Text = "R " + service.SpecialPrice.ToString();
                   LitSpecialPrice.Visible = true;
                   Literal1.Visible = true;
               }
        LitPrice.Text = "R " + service.Price.ToString();

        foreach (PhotoService photo in photoServCollection)
        {
            string uploadRoot = System.Configuration.ConfigurationSettings.AppSettings["uploadRoot"];
            uploadRoot = uploadRoot + photo.ServiceId + "\\";
            string strPath = Server.MapPath(uploadRoot);
            strPath += photo.Filename;
            string connect1 = System.Configuration.ConfigurationSettings.AppSettings["Connect1"];
            string connect2 = System.Configuration.ConfigurationSettings.AppSettings["Connect2"];
            strPath = strPath.Replace(connect1, connect2);

            if (!System.IO.File.Exists(strPath))
            {
                break;
            }

            (e.Item.FindControl("imgbtnPhoto") as System.Web.UI.WebControls.ImageButton).ImageUrl = GetRealPath(photo.Path);
            System.Drawing.Image image = System.Drawing.Image.FromFile(strPath);
           
            // A taller image gets its height capped at 97; otherwise the width is capped at 97 or
            // kept at its natural value.
            if (image.Height > image.Width)
            {
                if (image.Height > 97)
                {
                    (e.Item.FindControl("imgbtnPhoto") as System.Web.UI.WebControls.ImageButton).Height = 97;

                }
                else
                {
                    (e.Item.FindControl("imgbtnPhoto") as System.Web.UI.WebControls.ImageButton).Height = image.Height;
                }
            }
            else if (image.Width > 97)
            {
                (e.Item.FindControl("imgbtnPhoto") as System.Web.UI.WebControls.ImageButton).Width = 97;
            }

            else
            {
                (e.Item.FindControl("imgbtnPhoto") as System.Web.UI.WebControls.ImageButton).Width = image.Width;
            }

            image.Dispose();

            break;
        }
    }

      /// <summary>
      /// Every occurrence of the uploadURL setting in the stored path is replaced with the
      /// uploadRoot setting, and the result is used as the image URL.
      /// </summary>
      private string GetRealPath(string uploadPath)
      {
          string uploadURL = System.Configuration.ConfigurationSettings.AppSettings["uploadURL"];
          string webRoot = System.Configuration.ConfigurationSettings.AppSettings["uploadRoot"];
          return uploadPath.Replace(uploadURL, webRoot);
      }
    
}
