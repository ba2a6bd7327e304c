<%@ Page Title="Error" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ErrorPage.aspx.cs" Inherits="GUI.ErrorPage" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <div class="error-page">
        <h1><asp:Literal ID="Literal3" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Error %>" /></h1>
        <p><asp:Label ID="ltrMessage" runat="server" /></p>
        <p><asp:Literal ID="Literal1" runat="server" Text="Go back to the previous page or to the start page." /></p>
        <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
        <asp:Button ID="btnHome" runat="server" Text="Home" OnClick="btnHome_Click" />
    </div>
</asp:Content>
