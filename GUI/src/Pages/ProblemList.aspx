<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProblemList.aspx.cs" Inherits="GUI.Pages.ProblemList" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <h2><asp:Literal ID="Literal1" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Problems %>" /></h2>
    <asp:Button ID="btnNew" runat="server" Text="New" OnClick="btnNewClick" CausesValidation="false" />
    <asp:Button ID="btnExcel" runat="server" Text="Excel" OnClick="BtnExcelClick" CausesValidation="false" />
    <asp:Button ID="btnWord" runat="server" Text="Word" OnClick="BtnWordClick" CausesValidation="false" />
    <asp:Button ID="btnPdf" runat="server" Text="PDF" OnClick="BtnPdfClick" CausesValidation="false" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <telerik:RadGrid ID="grdProblemList" runat="server" OnNeedDataSource="grdProblemList_OnNeedDataSource" OnItemCommand="grdProblemList_OnItemCommand">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No issues.">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="InformationDate" HeaderText="Reported" UniqueName="InformationDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="ResolveUntil" HeaderText="Resolve until" UniqueName="ResolveUntil" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="Informee" HeaderText="Reported by" UniqueName="Informee" />
                    <telerik:GridCheckBoxColumn DataField="IsClosed" HeaderText="Closed" UniqueName="IsClosedColumn" />
                    <telerik:GridTemplateColumn HeaderText="Closed" UniqueName="IsClosedTekst" Visible="false">
                        <ItemTemplate><%# (bool)Eval("IsClosed") ? Resources.ProjectManagementUI.Common_Yes : Resources.ProjectManagementUI.Common_No %></ItemTemplate>
                    </telerik:GridTemplateColumn>
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ButtonCssClass="deleteRow" />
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
                document.querySelectorAll('#<%= grdProblemList.ClientID %> a.deleteRow')[index].click();
            }
        </script>
    </telerik:RadScriptBlock>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="Literal8" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
