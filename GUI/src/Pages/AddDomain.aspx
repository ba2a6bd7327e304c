<%@ Page Title="Active Directory domains" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="AddDomain.aspx.cs" Inherits="GUI.Pages.AddDomain" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <telerik:RadWindowManager ID="RadWindowManager2" runat="server" />
    <asp:UpdatePanel ID="updPanel1" runat="server">
        <ContentTemplate>
            <h1><asp:Literal ID="Literal3" runat="server" Text="Active Directory domains" /></h1>
            <asp:HiddenField ID="hdnId" runat="server" Value="0" />
            <asp:HiddenField ID="hdnRola" runat="server" />
            <img id="imgAvatar" runat="server" visible="false" alt="" />
            <div class="form">
                <p><asp:Literal ID="Literal1" runat="server" Text="Domain" /><br />
                    <asp:TextBox ID="txtName" runat="server" />
                    <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ErrorMessage="Required" ControlToValidate="txtName" Display="Dynamic"><asp:Literal ID="Literal2" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
                <p><asp:Literal ID="Literal8" runat="server" Text="Server address" /><br />
                    <asp:TextBox ID="txtServerAdress" runat="server" /></p>
                <p><asp:Literal ID="Literal10" runat="server" Text="Server port" /><br />
                    <asp:TextBox ID="txtServerPort" runat="server" Text="0" />
                    <asp:RequiredFieldValidator ID="txtServerPortRequired" runat="server" ErrorMessage="Required" ControlToValidate="txtServerPort" Display="Dynamic"><asp:Literal ID="Literal5" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
                <p><asp:CheckBox ID="isActive" runat="server" Text="Active" /></p>
                <p>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" />
                </p>
            </div>
            <telerik:RadGrid ID="grdDomain" runat="server" OnNeedDataSource="grdDomain_OnNeedDataSource" OnItemCommand="grdDomain_ItemCommand" OnItemDataBound="grdDomain_ItemDataBound">
                <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No domains.">
                    <Columns>
                        <telerik:GridButtonColumn CommandName="Select" Text="Select" UniqueName="SelectColumn" />
                        <telerik:GridBoundColumn DataField="DName" HeaderText="Domain" />
                        <telerik:GridBoundColumn DataField="DServer" HeaderText="Server address" />
                        <telerik:GridBoundColumn DataField="DPort" HeaderText="Server port" />
                        <telerik:GridCheckBoxColumn DataField="IsActive" HeaderText="Active" />
                        <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" />
                    </Columns>
                </MasterTableView>
            </telerik:RadGrid>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="updPanel1"><ProgressTemplate>...</ProgressTemplate></asp:UpdateProgress>
</asp:Content>
<asp:Content ContentPlaceHolderID="ScriptPlacerholder" runat="server">
    <script type="text/javascript">
        function updateRowId(index) { document.getElementById('<%= hdnDeleteIndeks.ClientID %>').value = index; }
        function updatePitanjeId(value) { document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = value; }
        // asked once: answer yes sends the row's delete command again
        function confirmCallBackFn(arg) {
            if (!arg) return;
            updatePitanjeId('Pitao');
            __doPostBack('<%= grdDomain.UniqueID %>', 'FireCommand:Delete:' + document.getElementById('<%= hdnDeleteIndeks.ClientID %>').value);
        }
    </script>
</asp:Content>
