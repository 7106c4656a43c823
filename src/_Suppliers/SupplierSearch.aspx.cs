/*
 * Searches suppliers by name and lists them with their logos, and clicking a logo opens
 * Supplier.aspx for that supplier. The search click hides the search panel, shows the results
 * panel and binds the matching legal entities to rptSupplier. Its ItemDataBound handler maps each
 * LogoPath to a file, adds a cache-busting query string to the URL, and caps the logo's longer
 * side at 97 pixels.
 */
using System;
using System.Configuration;
using System.Data;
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
public partial class _Suppliers_SupplierSearch : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// The clicked ImageButton's CommandArgument holds the supplier id and is passed on unchanged
    /// as "id".
    /// </summary>
    protected void Supplier_Click(object sender, EventArgs e)
    {
        ImageButton btnLink = (ImageButton)sender;

        Response.Redirect("~/_Suppliers/Supplier.aspx?id=" + btnLink.CommandArgument);
    }
  
    protected void btnSupplierSearch_Click(object sender, EventArgs e)
    {
        string supplierName = txtSupplierName.Text;
        this.pnlSupplierSearchMain.Visible = false;
        this.pnlSupplierResults.Visible = true;

         SubSonic.Query q = new SubSonic.Query(LegalEntity.Schema);
    

        // Wrapping the name in "%" with LIKE matches any name containing it; an empty or null name
        // adds no condition.
        if (supplierName != "" && supplierName != null)
        {

            q.AND(LegalEntity.Columns.Name, SubSonic.Comparison.Like, "%" + supplierName + "%");
        }

        // With no condition set, LegalEntityId > 0 is added, so an empty search lists every
        // supplier with a positive id.
        if (q.Wheres.Count == 0)
        {
            q.AND(LegalEntity.Columns.LegalEntityId, SubSonic.Comparison.GreaterThan, "0");
        }

        LegalEntityController lec = new LegalEntityController();
        LegalEntityCollection legalEntityCollection = lec.FetchByQuery(q);

        DataTable dt = legalEntityCollection.ToDataTable();
        rptSupplier.DataSource = dt;
        rptSupplier.DataBind();
    }

    /// <summary>
    /// Uses the same logo lookup as the supplier page: strip the webdns prefix, map the path, and
    /// swap Connect1 for Connect2.
    /// </summary>
    protected void rptSupplier_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        Literal litLegalEntityId = e.Item.FindControl("litLegalEntityId") as Literal;
       LegalEntity legalEntity = new LegalEntity(litLegalEntityId.Text);
        string webdns = System.Configuration.ConfigurationSettings.AppSettings["webdns"];
        string legalEntityPath = legalEntity.LogoPath;
        if (legalEntityPath!=null)
        {
            string legalEntityPath2 = "~/" + legalEntityPath.Substring(webdns.Length);
            string filepath = Server.MapPath(legalEntityPath2);
            string connect1 = System.Configuration.ConfigurationSettings.AppSettings["Connect1"];
            string connect2 = System.Configuration.ConfigurationSettings.AppSettings["Connect2"];
            filepath = filepath.Replace(connect1, connect2);

            if (System.IO.File.Exists(filepath))
            {        
           
                (e.Item.FindControl("imgLogo") as System.Web.UI.WebControls.ImageButton).ImageUrl = legalEntity.LogoPath+ "?id=" + Guid.NewGuid().ToString();
                (e.Item.FindControl("imgLogo") as System.Web.UI.WebControls.ImageButton).AlternateText = legalEntity.Name;
            }
            else
            {
                (e.Item.FindControl("imgLogo") as System.Web.UI.WebControls.ImageButton).ImageUrl = "~/css/layout/blank.gif";
                
            }
           // A taller logo gets its height capped at 97; otherwise the width is capped at 97 or
           // kept, and the browser scales the other side.
           if (System.IO.File.Exists(filepath)) 
               {
                    System.Drawing.Image image = System.Drawing.Image.FromFile(filepath);
                    if (image.Height > image.Width)
                    {
                        if (image.Height > 97)
                        {
                            (e.Item.FindControl("imgLogo") as System.Web.UI.WebControls.ImageButton).Height= 97;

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

                    image.Dispose();


               }
         }
    }

    private string GetRealPath(string uploadPath)
    {
        string uploadURL = System.Configuration.ConfigurationSettings.AppSettings["uploadURL"];
        string webRoot = System.Configuration.ConfigurationSettings.AppSettings["uploadURL"];
        return uploadPath.Replace(uploadURL, webRoot);
    }
}
