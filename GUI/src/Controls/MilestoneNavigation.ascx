<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MilestoneNavigation.ascx.cs" Inherits="GUI.Controls.MilestoneNavigation" %>
<ul class="tabs">
    <li id="liMilestone" runat="server"><a id="lnkMilestone" runat="server" href="~/Pages/Milestone.aspx"><asp:Literal ID="Literal1" runat="server" Text="Basic data" /></a></li>
    <li id="liMilestoneUsers" runat="server"><a id="lnkMilestoneUsers" runat="server" href="~/Pages/MilestoneUser.aspx"><asp:Literal ID="Literal2" runat="server" Text="Users" /></a></li>
</ul>
