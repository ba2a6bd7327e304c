<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectDocuments.aspx.cs" Inherits="GUI.Pages.ProjectDocuments" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <h2><asp:Literal ID="Literal4" runat="server" Text="Documents" /></h2>
    <p><telerik:RadAsyncUpload ID="docUpload" runat="server" /></p>
    <p><asp:Literal ID="Literal2" runat="server" Text="Description" /><br />
        <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Upload" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" />
        <a runat="server" href="~/Pages/Files.aspx">All files of the project</a></p>
    <telerik:RadGrid ID="grdDocuments" runat="server" OnItemCommand="grdDocuments_ItemCommand" OnNeedDataSource="grdDocuments_OnNeedDataSource">
        <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No documents.">
            <Columns>
                <telerik:GridHyperLinkColumn DataTextField="DocumentName" DataNavigateUrlFields="FileName" DataNavigateUrlFormatString="~/Files/Documents/Project/{0}" Target="_blank" HeaderText="Document" UniqueName="DocumentName" />
                <telerik:GridBoundColumn DataField="Description" HeaderText="Description" UniqueName="Description" />
                <telerik:GridBoundColumn DataField="DateCreated" HeaderText="Uploaded" UniqueName="DateCreated" DataFormatString="{0:d}" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ButtonCssClass="deleteDocument" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
    <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
    <telerik:RadScriptBlock ID="RadScriptBlock1" runat="server">
        <script type="text/javascript">
            // the Delete command asks first; the answer re-posts the row's Delete with hdnDeletePitanje = "Pitao"
            document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = '';
            function updateRowId(index) {
                document.getElementById('<%= hdnDeleteIndeks.ClientID %>').value = index;
            }
            function updatePitanjeId(value) {
                document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = '';
            }
            function confirmCallBackFn(arg) {
                if (!arg) return;
                document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = 'Pitao';
                // on a full post-back the server's updateRowId('i') runs before this block defines it: read i from it
                var index = document.getElementById('<%= hdnDeleteIndeks.ClientID %>').value || (/updateRowId\('(\d+)'\)/.exec(document.body.innerHTML) || [])[1];
                document.querySelectorAll('#<%= grdDocuments.ClientID %> a.deleteDocument')[index].click();
            }
        </script>
    </telerik:RadScriptBlock>
</asp:Content>
