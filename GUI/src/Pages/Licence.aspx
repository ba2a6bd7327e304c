<%@ Page Title="Licence" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="Licence.aspx.cs" Inherits="GUI.Pages.Licence" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:UpdatePanel ID="updPanel1" runat="server">
        <Triggers><asp:PostBackTrigger ControlID="btnSave" /></Triggers>
        <ContentTemplate>
            <h1><asp:Literal ID="Literal3" runat="server" Text="Licence file (licence.lic)" /></h1>
            <p><telerik:RadAsyncUpload ID="radAsyncUpload" runat="server" MultipleFileSelection="false" /></p>
            <p><asp:Button ID="btnSave" runat="server" Text="Upload" OnClick="btnSave_OnClick" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="updPanel1"><ProgressTemplate>...</ProgressTemplate></asp:UpdateProgress>
</asp:Content>
