<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ActivityList.aspx.cs" Inherits="GUI.Pages.ActivityList" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <asp:HiddenField ID="hdnIsFinishedCombo" runat="server" />
    <h2 id="pageTitle" runat="server"><asp:Literal ID="Literal4" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></h2>
    <p><a href="ActivityList.aspx"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></a> |
        <a href="ActivityList.aspx?milestones=true"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Milestones %>" /></a></p>
    <asp:Button ID="btnNew" runat="server" OnClick="btnNewClick" CausesValidation="false" />
    <asp:Button ID="btnGanttView" runat="server" Text="Gantt" OnClick="btnGanttView_Click" CausesValidation="false" />
    <asp:Button ID="btnKanban" runat="server" Text="Kanban" OnClick="btnKanban_Click" CausesValidation="false" />
    <asp:Button ID="btnExcel" runat="server" Text="Excel" OnClick="BtnExcelClick" CausesValidation="false" />
    <asp:Button ID="btnWord" runat="server" Text="Word" OnClick="BtnWordClick" CausesValidation="false" />
    <asp:Button ID="btnPdf" runat="server" Text="PDF" OnClick="BtnPdfClick" CausesValidation="false" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <telerik:RadGrid ID="grdList" runat="server" AllowFilteringByColumn="true" OnNeedDataSource="grdList_OnNeedDataSource"
            OnItemCommand="grdList_OnItemCommand" OnItemDataBound="grdList_ItemDataBound" OnPreRender="grdList_PreRender"
            OnRowDrop="RadGrid_RowDrop" OnExportCellFormatting="grdList_ExportCellFormatting" OnGridExporting="OnGridExporting">
            <ClientSettings AllowRowsDragDrop="true" />
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No activities.">
                <Columns>
                    <telerik:GridBoundColumn DataField="OrdinalNumber" HeaderText="No." UniqueName="RbrColumn" />
                    <telerik:GridBoundColumn DataField="Nomenclature" HeaderText="" UniqueName="NomenclatureColumn" />
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="StartDate" HeaderText="<%$ Resources:ProjectManagementUI, Common_Start %>" UniqueName="StartDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="EndDate" HeaderText="<%$ Resources:ProjectManagementUI, Common_End %>" UniqueName="EndDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="Progress" HeaderText="Progress %" UniqueName="Progress" />
                    <telerik:GridCheckBoxColumn DataField="IsClosed" HeaderText="Closed" UniqueName="IsClosedColumn">
                        <FilterTemplate>
                            <telerik:RadComboBox ID="rcbIsClosed" runat="server" EnableViewState="false" onchange="filterClosed(this.value)" />
                        </FilterTemplate>
                    </telerik:GridCheckBoxColumn>
                    <telerik:GridTemplateColumn HeaderText="Closed" UniqueName="IsClosedTekst" Visible="false">
                        <ItemTemplate><%# (bool)Eval("IsClosed") ? Resources.ProjectManagementUI.Common_Yes : Resources.ProjectManagementUI.Common_No %></ItemTemplate>
                    </telerik:GridTemplateColumn>
                    <telerik:GridButtonColumn CommandName="NavigateSubTask" Text="+ Sub-activity" UniqueName="AddSubtaskColumn" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ButtonCssClass="deleteActivity" />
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
                document.querySelectorAll('#<%= grdList.ClientID %> a.deleteActivity')[index].click();
            }
            // the closed filter of the list: "" all, "Yes" closed, "No" open rows
            function filterClosed(value) {
                document.getElementById('<%= hdnIsFinishedCombo.ClientID %>').value = value;
                var boxes = document.querySelectorAll('#<%= grdList.ClientID %> tr input[type=checkbox]');
                for (var i = 0; i < boxes.length; i++) {
                    var row = boxes[i].closest('tr');
                    row.style.display = value === '' || (value === 'Yes') === boxes[i].checked ? '' : 'none';
                }
            }
            document.addEventListener('DOMContentLoaded', function () { filterClosed(document.getElementById('<%= hdnIsFinishedCombo.ClientID %>').value); });
        </script>
    </telerik:RadScriptBlock>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="Literal1" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
