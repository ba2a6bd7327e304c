<%@ Page Language="C#" MasterPageFile="~/GanttWindow.Master" AutoEventWireup="true" CodeBehind="GanttSubActivities.aspx.cs" Inherits="GUI.Pages.GanttSubActivities" %>
<asp:Content ContentPlaceHolderID="NavigationPlaceHolder" runat="server" />
<asp:Content ContentPlaceHolderID="MainContentPlaceHolder" runat="server">
    <h2><asp:Literal runat="server" Text="Sub-activities" /></h2>
    <p><asp:Literal runat="server" Text="Drag the sub-activities into their order and save." /></p>
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <telerik:RadTreeView ID="treeView" runat="server" EnableDragAndDrop="true" />
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
    </telerik:RadAjaxPanel>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
    <script type="text/javascript">
        // the pop-up's pages close the window when the user or the project is gone (GanttActivity is its parent frame)
        function closeWin() { (window.parent || window).close(); }
    </script>
</asp:Content>
