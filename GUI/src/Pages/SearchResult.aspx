<%@ Page Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="SearchResult.aspx.cs" Inherits="GUI.Pages.SearchResult" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <h1>Search: <asp:Literal ID="ltrNaslov" runat="server" /></h1>
        <input type="text" id="searchBox" runat="server" />
        <asp:ImageButton ID="Pretraga" runat="server" AlternateText="Search" OnClick="Search_Click" />
        <table class="search-results">
        <asp:Repeater ID="rptResult" runat="server" OnItemDataBound="rptResult_ItemDataBound">
            <ItemTemplate>
                <tr id="trLink" runat="server" style="cursor:pointer">
                    <td runat="server"><%# Eval("Name") %></td>
                    <td runat="server"><%# Eval("EntityType") %></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
        </table>
    </telerik:RadAjaxPanel>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="ltrPLeaseWait" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
