<%@ Page Language="C#" MasterPageFile="~/page/Internet.master" AutoEventWireup="true" CodeFile="Supplier.aspx.cs" Inherits="_Suppliers_Supplier" Title="Supplier" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:Repeater ID="rptSupplier" runat="server" OnItemDataBound="rptSupplier_ItemDataBound">
        <ItemTemplate>
            <h1>
                <asp:Literal ID="litLegalEntityId" runat="server" Visible="false" Text='<%# Eval("LegalEntityId") %>' />
                <asp:ImageButton ID="imgLogo" runat="server" />
                <%# Eval("Name") %>
            </h1>
        </ItemTemplate>
    </asp:Repeater>
    <asp:MultiView ID="mltReults" runat="server">
        <asp:View ID="ItemView" runat="server">
            <asp:LinkButton ID="Products" runat="server" Text="Products" CommandArgument="ProductsView" OnClick="SwitchItemPanel" CssClass="selectedtab" />
            <asp:LinkButton ID="Services" runat="server" Text="Services" CommandArgument="ServicesView" OnClick="SwitchItemPanel" CssClass="unselectedtab" />
            <asp:MultiView ID="mltSearch" runat="server" ActiveViewIndex="0">
                <asp:View ID="ProductsView" runat="server">
                    <asp:DataList ID="rptProducts" runat="server" RepeatColumns="3" RepeatDirection="Horizontal" OnItemDataBound="rptProducts_ItemDataBound" OnItemCommand="btnAddCartItem_Click">
                        <ItemTemplate>
                            <asp:Literal ID="litItemId" runat="server" Visible="false" Text='<%# Eval("ItemId") %>' />
                            <asp:ImageButton ID="imgbtnPhoto" runat="server" ImageUrl="~/css/layout/blank.gif" CommandName="photoClick" CommandArgument='<%# Eval("ItemId") %>' />
                            <h3><asp:Literal ID="litName" runat="server" /></h3>
                            <p><asp:Literal ID="litDescription" runat="server" Text='<%# Eval("Description") %>' />
                                <asp:HyperLink ID="hyperlinkProduct" runat="server" Visible="false" Text="Read more" NavigateUrl='<%# "~/_Products/Product.aspx?ID=" + Eval("ItemId") %>' /></p>
                            <p><asp:Literal ID="LitPrice" runat="server" />
                                <asp:Literal ID="Literal1" runat="server" Visible="false" Text="Special: " /><asp:Literal ID="LitSpecialPrice" runat="server" Visible="false" /></p>
                            <asp:LinkButton ID="lbMoreInfo" runat="server" Text="More info" CommandName="MoreInfo" CommandArgument='<%# Eval("ItemId") %>' />
                            <asp:Button ID="btnAddCart" runat="server" Text="Add to cart" CommandName="addToCart" CommandArgument='<%# Eval("ItemId") %>' />
                        </ItemTemplate>
                    </asp:DataList>
                    <asp:LinkButton ID="lbPrev" runat="server" Text="Prev" OnClick="lbPrev_Click" />
                    <asp:Label ID="lblPage" runat="server" />
                    <asp:LinkButton ID="lbNext" runat="server" Text="Next" OnClick="lbNext_Click" />
                </asp:View>
                <asp:View ID="ServicesView" runat="server">
                    <asp:DataList ID="rptServices" runat="server" RepeatColumns="3" RepeatDirection="Horizontal" OnItemDataBound="rptServices_ItemDataBound" OnItemCommand="btnAddCartServices_Click">
                        <ItemTemplate>
                            <asp:Literal ID="litServiceId" runat="server" Visible="false" Text='<%# Eval("ServiceId") %>' />
                            <asp:ImageButton ID="imgbtnPhoto" runat="server" ImageUrl="~/css/layout/blank.gif" CommandName="photoClick" CommandArgument='<%# Eval("ServiceId") %>' />
                            <h3><asp:Literal ID="litName" runat="server" /></h3>
                            <p><asp:Literal ID="litDescription" runat="server" Text='<%# Eval("Description") %>' />
                                <asp:HyperLink ID="hyperlinkProduct" runat="server" Visible="false" Text="Read more" NavigateUrl='<%# "~/_Services/Service.aspx?ID=" + Eval("ServiceId") %>' /></p>
                            <p><asp:Literal ID="LitPrice" runat="server" />
                                <asp:Literal ID="Literal1" runat="server" Visible="false" Text="Special: " /><asp:Literal ID="LitSpecialPrice" runat="server" Visible="false" /></p>
                            <asp:LinkButton ID="lbMoreInfo" runat="server" Text="More info" CommandName="MoreInfo" CommandArgument='<%# Eval("ServiceId") %>' />
                            <asp:Button ID="btnAddCart" runat="server" Text="Add to cart" CommandName="addToCart" CommandArgument='<%# Eval("ServiceId") %>' />
                        </ItemTemplate>
                    </asp:DataList>
                    <asp:LinkButton ID="lbPrev2" runat="server" Text="Prev" OnClick="lbServPrev_Click" />
                    <asp:Label ID="lblPage2" runat="server" />
                    <asp:LinkButton ID="lbNext2" runat="server" Text="Next" OnClick="lbServNext_Click" />
                </asp:View>
            </asp:MultiView>
        </asp:View>
    </asp:MultiView>
</asp:Content>
