<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectActivitiesFirstLevel.aspx.cs" Inherits="GUI.Pages.ProjectActivitiesFirstLevel" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal1" runat="server" Text="Activity order" /></h2>
    <p><asp:Literal ID="Literal2" runat="server" Text="Drag the first-level activities into their order and save." /></p>
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <telerik:RadTreeView ID="treeView" runat="server" EnableDragAndDrop="true" />
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
    </telerik:RadAjaxPanel>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="Literal8" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
