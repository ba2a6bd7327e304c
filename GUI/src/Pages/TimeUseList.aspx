<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="TimeUseList.aspx.cs" Inherits="GUI.Pages.TimeUseList" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <h2><asp:Literal ID="Literal3" runat="server" Text="Time use" /></h2>
    <asp:Button ID="btnNew" runat="server" Text="New time entry" OnClick="btnNewClick" CausesValidation="false" />
    <asp:Button ID="btnExcel" runat="server" Text="Excel" OnClick="BtnExcelClick" CausesValidation="false" />
    <asp:Button ID="btnWord" runat="server" Text="Word" OnClick="BtnWordClick" CausesValidation="false" />
    <asp:Button ID="btnPdf" runat="server" Text="PDF" OnClick="BtnPdfClick" CausesValidation="false" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <p><asp:Label ID="lblTotal" runat="server" /> <asp:Label ID="lblPayable" runat="server" /> <asp:Label ID="lblUnpayable" runat="server" /></p>
        <telerik:RadGrid ID="grdTimeUseList" runat="server" OnNeedDataSource="grdTimeUseList_OnNeedDataSource" OnItemCommand="grdTimeUseList_OnItemCommand"
            OnItemDataBound="grdTimeUseList_ItemDataBound" OnGridExporting="OnGridExporting">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No time entries.">
                <Columns>
                    <telerik:GridBoundColumn DataField="TimeUseDate" HeaderText="Date" UniqueName="TimeUseDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="Activity.Name" HeaderText="Activity" UniqueName="ActivityColumn" />
                    <telerik:GridBoundColumn DataField="Description" HeaderText="<%$ Resources:ProjectManagementUI, Common_Description %>" UniqueName="Description" />
                    <telerik:GridBoundColumn DataField="Hours" HeaderText="Hours" UniqueName="Hours" />
                    <telerik:GridBoundColumn DataField="Minutes" HeaderText="Minutes" UniqueName="Minutes" />
                    <telerik:GridBoundColumn DataField="Amount" HeaderText="Amount" UniqueName="AmountColumn" />
                    <telerik:GridBoundColumn DataField="PayableDisplay" HeaderText="Billable" UniqueName="PayableColumn" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ButtonCssClass="deleteTimeUse" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
    <telerik:RadScriptBlock ID="RadScriptBlock1" runat="server">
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
                document.querySelectorAll('#<%= grdTimeUseList.ClientID %> a.deleteTimeUse')[index].click();
            }
        </script>
    </telerik:RadScriptBlock>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="ltrPLeaseWait" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
