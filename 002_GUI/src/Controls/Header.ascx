<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Header.ascx.cs" Inherits="GUI.Controls.Header" %>
<div class="user">
    <asp:Literal ID="Literal1" runat="server" Text="User:" /> <b><asp:Literal ID="ltrUserFullName" runat="server" /></b>
    <span class="languages">
        <a href="?ln=en">EN</a> <a href="?ln=ena">EN-AU</a> <a href="?ln=lt">SR</a> <a href="?ln=hr">HR</a> <a href="?ln=de">DE</a>
        <a href="?ln=es">ES</a> <a href="?ln=sl">SL</a> <a href="?ln=it">IT</a>
    </span>
</div>
