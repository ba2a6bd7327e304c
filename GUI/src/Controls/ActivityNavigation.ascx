<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ActivityNavigation.ascx.cs" Inherits="GUI.Controls.ActivityNavigation" %>
<ul class="tabs">
    <li id="liBasicData" runat="server"><a id="lnkBasicData" runat="server" href="~/Pages/Activity.aspx"><asp:Literal ID="Literal18" runat="server" Text="Basic data" /></a></li>
    <li id="liUsers" runat="server"><a id="lnkActivityUsers" runat="server" href="~/Pages/ActivityUsers.aspx"><asp:Literal ID="Literal1" runat="server" Text="Users" /></a></li>
    <li id="liResources" runat="server"><a id="lnkResources" runat="server" href="~/Pages/ActivityResources.aspx"><asp:Literal ID="Literal2" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Resources %>" /></a></li>
    <li id="liUpdates" runat="server"><a id="lnkUpdates" runat="server" href="~/Pages/ActivityUpdates.aspx"><asp:Literal ID="Literal3" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Notes %>" /></a></li>
    <li id="liDocuments" runat="server"><a id="lnkDocuments" runat="server" href="~/Pages/ActivityDocuments.aspx"><asp:Literal ID="Literal4" runat="server" Text="Documents" /></a></li>
</ul>
