<%@ Page Language="C#" MasterPageFile="~/Activity.Master" AutoEventWireup="true" CodeBehind="SubActivities.aspx.cs" Inherits="GUI.Pages.SubActivities" %>
<%@ Register Src="~/Controls/ActivityNavigation.ascx" TagPrefix="uc" TagName="ActivityNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ActivityNavigation ID="ActivityNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal3" runat="server" Text="Sub-activities" /></h2>
    <p><asp:Literal ID="Literal1" runat="server" Text="Drag the sub-activities into their order and save." /></p>
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <telerik:RadTreeView ID="treeView" runat="server" EnableDragAndDrop="true" />
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
    </telerik:RadAjaxPanel>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="ltrPLeaseWait" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
