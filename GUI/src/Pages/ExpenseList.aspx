<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ExpenseList.aspx.cs" Inherits="GUI.Pages.ExpenseList" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <h2><asp:Literal ID="Literal4" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Expenses %>" /></h2>
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <asp:Button ID="btnNew" runat="server" Text="New expense" OnClick="btnNewClick" CausesValidation="false" />
        <asp:Button ID="btnChangeView" runat="server" Text="Expenses in the alternative currency" OnClick="btnChangeViewClick" CausesValidation="false" />
        <label><asp:CheckBox ID="chkShowAllData" runat="server" /> Export all rows</label>
        <asp:Button ID="btnExcel" runat="server" Text="Excel" OnClick="BtnExcelClick" CausesValidation="false" />
        <asp:Button ID="btnWord" runat="server" Text="Word" OnClick="BtnWordClick" CausesValidation="false" />
        <asp:Button ID="btnPdf" runat="server" Text="PDF" OnClick="BtnPdfClick" CausesValidation="false" />
        <p><asp:Label ID="lblAlternative" runat="server" Text="Expenses paid in an alternative currency; totals in the project currency." /></p>
        <telerik:RadGrid ID="grdExpenseList" runat="server" ShowFooter="true" OnNeedDataSource="grdExpenseList_OnNeedDataSource" OnItemCommand="grdExpenseList_OnItemCommand"
            OnItemDataBound="grdExpenseList_ItemDataBound" OnCustomAggregate="grdExpenseLIst_CustomAggregate" OnGridExporting="OnGridExporting">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No expenses.">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" FooterText="Total" />
                    <telerik:GridBoundColumn DataField="ExpenseDate" HeaderText="Date" UniqueName="ExpenseDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="Quantity" HeaderText="Quantity" UniqueName="Quantity" />
                    <telerik:GridBoundColumn DataField="UnitOfMeasure" HeaderText="Unit" UniqueName="UnitOfMeasure" />
                    <telerik:GridBoundColumn DataField="PriceByUnitOfMeasureDisplay" HeaderText="Unit price" UniqueName="PriceByUnitOfMeasureDisplayColumn" />
                    <telerik:GridBoundColumn DataField="PriceWithoutTaxDisplay" HeaderText="Without tax" UniqueName="PriceWithoutTaxDisplayColumn" Aggregate="Custom" />
                    <telerik:GridBoundColumn DataField="TaxAmountDisplay" HeaderText="Tax" UniqueName="TaxAmountDisplayColumn" Aggregate="Custom" />
                    <telerik:GridBoundColumn DataField="PriceDisplay" HeaderText="Price" UniqueName="PriceColumn" Aggregate="Custom" />
                    <telerik:GridTemplateColumn HeaderText="Price in the alternative currency" UniqueName="PriceAlternativeColumn">
                        <ItemTemplate><%# (bool?)Eval("IsAlternativeCurrency") == true ? Eval("PriceAlternative", "{0:0.00}") + " (" + Eval("Currency.Symbol") + ")" : "" %></ItemTemplate>
                    </telerik:GridTemplateColumn>
                    <telerik:GridCheckBoxColumn DataField="IsPlanned" HeaderText="Planned" UniqueName="IsPlannedColumn" />
                    <telerik:GridBoundColumn DataField="IsPlannedDisplay" HeaderText="Planned" UniqueName="IsPlannedDisplayColumn" Visible="false" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ButtonCssClass="deleteExpense" />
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
                document.querySelectorAll('#<%= grdExpenseList.ClientID %> a.deleteExpense')[index].click();
            }
        </script>
    </telerik:RadScriptBlock>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="Literal27" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
