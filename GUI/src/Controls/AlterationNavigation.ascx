<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AlterationNavigation.ascx.cs" Inherits="GUI.Controls.AlterationNavigation" %>
<ul class="tabs">
    <li id="liBasicData" runat="server"><a id="lnkAlteration" runat="server" href="~/Pages/ProjectAlteration.aspx"><asp:Literal ID="Literal6" runat="server" Text="Basic data" /></a></li>
    <li id="liUsers" runat="server"><a id="lnkUsers" runat="server" href="~/Pages/AlterationUsers.aspx"><asp:Literal ID="Literal1" runat="server" Text="Users" /></a></li>
    <li id="liActivities" runat="server"><a id="lnkActivities" runat="server" href="~/Pages/AlterationActivities.aspx"><asp:Literal ID="Literal2" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></a></li>
    <li id="liAlternationNote" runat="server"><a id="lnkAlternationNote" runat="server" href="~/Pages/AlterationUpdates.aspx"><asp:Literal ID="Literal3" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Notes %>" /></a></li>
</ul>
