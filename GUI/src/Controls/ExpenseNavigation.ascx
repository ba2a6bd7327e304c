<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ExpenseNavigation.ascx.cs" Inherits="GUI.Controls.ExpenseNavigation" %>
<ul class="tabs">
    <li id="liBasicData" runat="server"><a id="lnkExpense" runat="server" href="~/Pages/ProjectExpense.aspx"><asp:Literal ID="Literal2" runat="server" Text="Basic data" /></a></li>
    <li id="liActivities" runat="server"><a id="lnkActivities" runat="server" href="~/Pages/ExpenseActivities.aspx"><asp:Literal ID="Literal1" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></a></li>
</ul>
