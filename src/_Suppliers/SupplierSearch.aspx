<%@ Page Language="C#" MasterPageFile="~/page/Internet.master" AutoEventWireup="true" CodeFile="SupplierSearch.aspx.cs" Inherits="_Suppliers_SupplierSearch" Title="Supplier search" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1>Suppliers</h1>
    <asp:TextBox ID="txtSupplierName" runat="server" />
    <asp:Button ID="btnSupplierSearch" runat="server" Text="Search" OnClick="btnSupplierSearch_Click" />
    <asp:Panel ID="pnlSupplierSearchMain" runat="server">
        <p>Type part of a supplier's name, or leave the box empty to list every supplier.</p>
    </asp:Panel>
    <asp:Panel ID="pnlSupplierResults" runat="server" Visible="false">
        <asp:Repeater ID="rptSupplier" runat="server" OnItemDataBound="rptSupplier_ItemDataBound">
            <ItemTemplate>
                <div class="supplier">
                    <asp:Literal ID="litLegalEntityId" runat="server" Visible="false" Text='<%# Eval("LegalEntityId") %>' />
                    <asp:ImageButton ID="imgLogo" runat="server" OnClick="Supplier_Click" CommandArgument='<%# Eval("LegalEntityId") %>' />
                    <span class="name"><%# Eval("Name") %></span>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </asp:Panel>
</asp:Content>
