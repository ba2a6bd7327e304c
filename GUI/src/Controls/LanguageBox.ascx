<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="LanguageBox.ascx.cs" Inherits="GUI.Controls.LanguageBox" %>
<div class="language-box">
    <asp:Literal ID="Literal5" runat="server" Text="Language of the entry:" />
    <asp:DropDownList ID="ddlLanguage" runat="server" />
</div>
