<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="AlterationList.aspx.cs" Inherits="GUI.Pages.AlterationList" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <h2><asp:Literal ID="Literal4" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Alterations %>" /></h2>
    <asp:Button ID="btnNew" runat="server" Text="New change" OnClick="btnNewClick" CausesValidation="false" />
    <asp:Button ID="Button1" runat="server" Text="Excel" OnClick="BtnExcelClick" CausesValidation="false" />
    <asp:Button ID="Button2" runat="server" Text="Word" OnClick="BtnWordClick" CausesValidation="false" />
    <asp:Button ID="Button3" runat="server" Text="PDF" OnClick="BtnPdfClick" CausesValidation="false" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <telerik:RadGrid ID="grdAlterationList" runat="server" OnNeedDataSource="grdAlterationList_OnNeedDataSource"
            OnItemCommand="grdAlterationList_OnItemCommand" OnGridExporting="OnGridExporting">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No changes.">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="Informee" HeaderText="<%$ Resources:ProjectManagementUI, Alteration_InformedAbout %>" UniqueName="Informee" />
                    <telerik:GridBoundColumn DataField="InformationDate" HeaderText="<%$ Resources:ProjectManagementUI, Common_InformDate %>" UniqueName="InformationDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="ResolveUntil" HeaderText="Resolve until" UniqueName="ResolveUntil" DataFormatString="{0:d}" />
                    <telerik:GridCheckBoxColumn DataField="IsClosed" HeaderText="Closed" UniqueName="IsClosed" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ButtonCssClass="deleteAlteration" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
    <telerik:RadScriptBlock ID="RadScriptBlock2" runat="server">
        <script type="text/javascript">
            // the Delete command asks first; the answer re-posts the row's Delete with hdnDeletePitanje = "Pitao"
            document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = '';
            function updateRowId(index) {
                document.getElementById('<%= hdnDeleteIndeks.ClientID %>').value = index;
            }
            function updatePitanjeId(value) {
                document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = value;
            }
            function confirmCallBackFn(arg) {
                if (!arg) return;
                document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = 'Pitao';
                // on a full post-back the server's updateRowId('i') runs before this block defines it: read i from it
                var index = document.getElementById('<%= hdnDeleteIndeks.ClientID %>').value || (/updateRowId\('(\d+)'\)/.exec(document.body.innerHTML) || [])[1];
                document.querySelectorAll('#<%= grdAlterationList.ClientID %> a.deleteAlteration')[index].click();
            }
        </script>
    </telerik:RadScriptBlock>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="Literal8" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
