using System;
using Bralafen.DAL;

public partial class page_Internet : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Each add to the cart ends in a redirect, so the total is shown on every request.
        UpdateTotal();
    }

    /// <summary>
    /// Shows the name, telephone and e-mail of the supplier in the contact box.
    /// </summary>
    public void UpdateContact(int legalEntityId)
    {
        LegalEntity legalEntity = new LegalEntity(legalEntityId);
        litContactName.Text = legalEntity.Name;
        litTelephone.Text = legalEntity.Telephone;
        litEmail.Text = legalEntity.Email;
        pnlContact.Visible = true;
    }

    public void UpdateTotal()
    {
        litTotal.Text = "R " + Convert.ToDecimal(Session["total"]);
    }
}
