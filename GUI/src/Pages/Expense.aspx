<%@ Page Language="C#" MasterPageFile="~/Expense.Master" AutoEventWireup="true" CodeBehind="Expense.aspx.cs" Inherits="GUI.Pages.ExpensePage" %>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <asp:HiddenField ID="txtExpenseId" runat="server" />
    <asp:HiddenField ID="hdnProjectId" runat="server" />
    <asp:HiddenField ID="hdnProjectCurrency" runat="server" />
    <asp:HiddenField ID="hdnIsAlternative" runat="server" />
    <asp:HiddenField ID="hdnPrice" runat="server" />
    <asp:HiddenField ID="hdnPriceWithoutTax" runat="server" />
    <asp:HiddenField ID="hdnPriceByUnitOfMeasureAlternative" runat="server" />
    <asp:HiddenField ID="hdntaxAlternative" runat="server" />
    <asp:HiddenField ID="hdnpriceWithoutTaxAlternative" runat="server" />
    <asp:HiddenField ID="hdnpriceAlternative" runat="server" />
    <h2>Expense</h2>
    <% if (currentExpense != null && currentExpense.Id > 0) { %>
    <p><a href="ExpenseActivities.aspx?pid=<%= currentProject.Id %>&amp;expenseId=<%= currentExpense.Id %>"><asp:Literal ID="Literal1" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></a></p>
    <% } %>
    <p>Costs recalculated in another currency:
        <asp:RadioButtonList ID="showHideAlternative" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="showHideAlternative_SelectedIndexChanged">
            <asp:ListItem ID="rbshowAlternative" Value="1" Text="Show" />
            <asp:ListItem ID="rbhideAlternative" Value="0" Text="Hide" />
        </asp:RadioButtonList></p>
    <telerik:RadTabStrip ID="RadTabStrip1" runat="server" MultiPageID="RadMultiPage1">
        <Tabs>
            <telerik:RadTab Text="Expense" />
            <telerik:RadTab Text="Alternative currency" />
        </Tabs>
    </telerik:RadTabStrip>
    <telerik:RadMultiPage ID="RadMultiPage1" runat="server">
        <telerik:RadPageView ID="RadPageView1" runat="server">
            <p>Name *
                <asp:TextBox ID="txtName" runat="server" />
                <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ControlToValidate="txtName" Text="Required" Display="Dynamic" /></p>
            <p>Type <telerik:RadComboBox ID="ddlExpenseType" runat="server" /></p>
            <p>Activity <telerik:RadComboBox ID="ddlActivity" runat="server" /></p>
            <p>Date *
                <telerik:RadDatePicker ID="dtpExpenseDate" runat="server" />
                <asp:RequiredFieldValidator ID="dtpExpenseDateRequired" runat="server" ControlToValidate="dtpExpenseDate" Text="Required" Display="Dynamic" /></p>
            <p><label><asp:CheckBox ID="chkIsPlanned" runat="server" /> Planned</label></p>
            <p>Unit <asp:TextBox ID="txtUnitOfMeasure" runat="server" /></p>
            <p>Quantity <telerik:RadNumericTextBox ID="txtQuantity" runat="server" onchange="recalculate()" /></p>
            <p>Unit price <telerik:RadNumericTextBox ID="txtPriceByUnitOfMeasure" runat="server" onchange="recalculate()" /></p>
            <p>Without tax <telerik:RadNumericTextBox ID="txtPriceWithoutTax" runat="server" ReadOnly="true" /></p>
            <p>Tax <telerik:RadNumericTextBox ID="txtTax" runat="server" onchange="recalculate()" /></p>
            <p>Price <telerik:RadNumericTextBox ID="txtPrice" runat="server" ReadOnly="true" /></p>
            <p><asp:Literal ID="Literal2" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Description %>" />
                <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
            <p>Updated by <telerik:RadTextBox ID="txtUpdatedBy" runat="server" ReadOnly="true" />
                on <telerik:RadTextBox ID="txtDateUpdated" runat="server" ReadOnly="true" /></p>
        </telerik:RadPageView>
        <telerik:RadPageView ID="RadPageView2" runat="server">
            <p>Currency <telerik:RadComboBox ID="ddlCurrency" runat="server" onchange="recalculate()" /></p>
            <p>Unit price <telerik:RadNumericTextBox ID="txtPriceByUnitOfMeasureAlternative" runat="server" ReadOnly="true" /></p>
            <p>Without tax <telerik:RadNumericTextBox ID="txtPriceWithoutTaxAlternative" runat="server" ReadOnly="true" /></p>
            <p>Tax <telerik:RadNumericTextBox ID="txtTaxAlternative" runat="server" ReadOnly="true" /></p>
            <p>Price <telerik:RadNumericTextBox ID="txtPriceAlternative" runat="server" ReadOnly="true" /></p>
        </telerik:RadPageView>
    </telerik:RadMultiPage>
    <p>Notify by e-mail</p>
    <asp:DataList ID="chkUsers" runat="server" RepeatDirection="Horizontal" RepeatColumns="4">
        <ItemTemplate>
            <label><asp:CheckBox ID="checkBoxUser" runat="server" /> <%# Eval("Name") %></label>
            <asp:HiddenField ID="hdnuserid" runat="server" Value='<%# Eval("Id") %>' />
        </ItemTemplate>
    </asp:DataList>
    <p>Comment <asp:TextBox ID="TextBox4" runat="server" TextMode="MultiLine" /></p>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" OnClientClick="recalculate()" />
    <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" />
    <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="BtnCancelClick" CausesValidation="false" />
    <script type="text/javascript">
        // without tax = quantity x unit price, price = without tax + tax; the same amounts in the chosen
        // alternative currency at the rate of CurrencyExchangeService (project currency -> chosen currency)
        function field(id) { return document.getElementById(id); }
        function amount(id) { var v = parseFloat(field(id).value.replace(',', '.')); return isNaN(v) ? 0 : v; }
        function round(v) { return (Math.round(v * 100) / 100).toFixed(2); }
        function recalculate() {
            var unit = amount('<%= txtPriceByUnitOfMeasure.ClientID %>'), quantity = amount('<%= txtQuantity.ClientID %>'), tax = amount('<%= txtTax.ClientID %>');
            var withoutTax = unit * quantity, price = withoutTax + tax;
            field('<%= txtPriceWithoutTax.ClientID %>').value = field('<%= hdnPriceWithoutTax.ClientID %>').value = round(withoutTax);
            field('<%= txtPrice.ClientID %>').value = field('<%= hdnPrice.ClientID %>').value = round(price);
            var currency = field('<%= ddlCurrency.ClientID %>').value;
            if (!currency) return;
            var request = new XMLHttpRequest();
            request.open('GET', '<%= ResolveUrl("~/WebService/CurrencyExchangeService.asmx/GetRate") %>?inCurrencyId=' + field('<%= hdnProjectCurrency.ClientID %>').value + '&outCurrencyId=' + currency, false);
            request.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
            request.send();
            var rate = JSON.parse(request.responseText).d;
            var pairs = [['<%= txtPriceByUnitOfMeasureAlternative.ClientID %>', '<%= hdnPriceByUnitOfMeasureAlternative.ClientID %>', unit],
                ['<%= txtPriceWithoutTaxAlternative.ClientID %>', '<%= hdnpriceWithoutTaxAlternative.ClientID %>', withoutTax],
                ['<%= txtTaxAlternative.ClientID %>', '<%= hdntaxAlternative.ClientID %>', tax],
                ['<%= txtPriceAlternative.ClientID %>', '<%= hdnpriceAlternative.ClientID %>', price]];
            for (var i = 0; i < pairs.length; i++)
                field(pairs[i][0]).value = field(pairs[i][1]).value = round(pairs[i][2] * rate);
        }
    </script>
</asp:Content>
