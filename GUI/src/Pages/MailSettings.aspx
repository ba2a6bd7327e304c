<%-- EnableEventValidation off: Mono's RadioButton validates a postback with no option chosen (the form starts so) and refuses it --%>
<%@ Page Title="Mail settings" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" EnableEventValidation="false" CodeBehind="MailSettings.aspx.cs" Inherits="GUI.Pages.MailSettings" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <telerik:RadWindowManager ID="RadWindowManager2" runat="server" />
    <asp:UpdatePanel ID="updPanel1" runat="server">
        <ContentTemplate>
            <h1><asp:Literal ID="Literal3" runat="server" Text="Mail settings" /></h1>
            <asp:HiddenField ID="hdnId" runat="server" Value="0" />
            <asp:HiddenField ID="hdnRola" runat="server" />
            <img id="imgAvatar" runat="server" visible="false" alt="" />
            <div class="form">
                <p><asp:Literal ID="Literal1" runat="server" Text="SMTP server" /><br />
                    <asp:TextBox ID="txtHost" runat="server" />
                    <asp:RequiredFieldValidator ID="txtHostRequiered" runat="server" ErrorMessage="Required" ControlToValidate="txtHost" Display="Dynamic"><asp:Literal ID="Literal2" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
                <p><asp:Literal ID="Literal8" runat="server" Text="User name" /><br />
                    <asp:TextBox ID="txtMailUserName" runat="server" />
                    <asp:RequiredFieldValidator ID="txtMailUserNameRequired" runat="server" ErrorMessage="Required" ControlToValidate="txtMailUserName" Display="Dynamic"><asp:Literal ID="Literal4" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
                <p><asp:Literal ID="Literal10" runat="server" Text="Password" /><br />
                    <asp:TextBox ID="txtPassword" runat="server" />
                    <asp:RequiredFieldValidator ID="txtPasswordRequired" runat="server" ErrorMessage="Required" ControlToValidate="txtPassword" Display="Dynamic"><asp:Literal ID="Literal5" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
                <p><asp:Literal ID="Literal11" runat="server" Text="Port" /><br />
                    <asp:TextBox ID="txtPort" runat="server" Text="0" />
                    <asp:RequiredFieldValidator ID="txtPortRequired" runat="server" ErrorMessage="Required" ControlToValidate="txtPort" Display="Dynamic"><asp:Literal ID="Literal6" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
                <p><asp:Literal ID="Literal9" runat="server" Text="Sender address" /><br />
                    <asp:TextBox ID="txtMailFrom" runat="server" />
                    <asp:RequiredFieldValidator ID="txtMailFromRequired" runat="server" ErrorMessage="Required" ControlToValidate="txtMailFrom" Display="Dynamic"><asp:Literal ID="Literal13" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
                <p><asp:Literal ID="Literal14" runat="server" Text="Sender name" /><br />
                    <asp:TextBox ID="txtDisplayName" runat="server" />
                    <asp:RequiredFieldValidator ID="txtDisplayNameRequired" runat="server" ErrorMessage="Required" ControlToValidate="txtDisplayName" Display="Dynamic"><asp:Literal ID="Literal15" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
                <p><asp:CheckBox ID="chkenableSSL" runat="server" /> <asp:Literal ID="chkenableSSLLiteral" runat="server" Text="Enable SSL" /></p>
                <div id="rbUseWebService" runat="server">
                    <asp:RadioButton ID="button1" runat="server" GroupName="useWebService" Text="Send through MailKit" />
                    <asp:RadioButton ID="button2" runat="server" GroupName="useWebService" Text="Send through System.Net.Mail" />
                </div>
                <p><asp:CheckBox ID="chkActive" runat="server" /> <asp:Literal ID="chkActiveLiteral" runat="server" Text="Active (used for sending)" /></p>
                <p><asp:CheckBox ID="chkIsValidated" runat="server" /> <asp:Literal ID="chkIsValidatedLiteral" runat="server" Text="Validated (mail is sent)" /></p>
                <p>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" />
                </p>
            </div>
            <telerik:RadGrid ID="grdMail" runat="server" OnNeedDataSource="grdMail_NeedDataSource" OnItemCommand="grdMail_ItemCommand" OnItemDataBound="grdMail_ItemDataBound">
                <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No mail settings.">
                    <Columns>
                        <telerik:GridButtonColumn CommandName="Select" Text="Select" UniqueName="SelectColumn" />
                        <telerik:GridBoundColumn DataField="mailServer" HeaderText="SMTP server" />
                        <telerik:GridBoundColumn DataField="mailPort" HeaderText="Port" />
                        <telerik:GridBoundColumn DataField="mailFrom" HeaderText="Sender address" />
                        <telerik:GridBoundColumn DataField="DisplayName" HeaderText="Sender name" />
                        <telerik:GridCheckBoxColumn DataField="useWebService" HeaderText="MailKit" />
                        <telerik:GridCheckBoxColumn DataField="IsMailValidated" HeaderText="Validated" />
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
            __doPostBack('<%= grdMail.UniqueID %>', 'FireCommand:Delete:' + document.getElementById('<%= hdnDeleteIndeks.ClientID %>').value);
        }
    </script>
</asp:Content>
