<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Header.ascx.cs" Inherits="GUI.Controls.Header" %>
<script runat="server">
    // the ?ln= link of the current page (BasePage.GetLangLink keeps the page's other query values)
    string Lang(string ln) { var page = Page as GUI.Shared.BasePage; return page != null ? page.GetLangLink(ln) : "?ln=" + ln; }
</script>
<div class="user">
    <asp:Literal ID="Literal1" runat="server" Text="User:" /> <b><asp:Literal ID="ltrUserFullName" runat="server" /></b>
    <span class="languages">
        <a href="<%= Lang("en") %>">EN</a> <a href="<%= Lang("ena") %>">EN-AU</a> <a href="<%= Lang("lt") %>">SR</a> <a href="<%= Lang("hr") %>">HR</a> <a href="<%= Lang("de") %>">DE</a> <a href="<%= Lang("es") %>">ES</a> <a href="<%= Lang("sl") %>">SL</a> <a href="<%= Lang("it") %>">IT</a>
    </span>
</div>
