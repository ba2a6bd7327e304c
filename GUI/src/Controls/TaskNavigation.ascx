<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="TaskNavigation.ascx.cs" Inherits="GUI.Controls.TaskNavigation" %>
<ul class="tabs">
    <li><a id="lnkTask" runat="server" href="~/Pages/ProjectTask.aspx">Basic data</a></li>
    <li id="liUsers" runat="server"><a id="lnkUsers" runat="server" href="~/Pages/TaskUsers.aspx">Users</a></li>
</ul>
