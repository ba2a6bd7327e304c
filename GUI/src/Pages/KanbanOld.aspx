<%@ Page Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="KanbanOld.aspx.cs" Inherits="GUI.Pages.KanbanOld" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:HiddenField ID="hdnProjectId" runat="server" />
    <asp:HiddenField ID="hdnUser" runat="server" />
    <asp:HiddenField ID="hdnView" runat="server" />
    <asp:HiddenField ID="hdnsearchTekst" runat="server" />
    <asp:HiddenField ID="hdnAssigned" runat="server" />
    <asp:HiddenField ID="hdnFinished" runat="server" />
    <asp:HiddenField ID="hdnPrioritet" runat="server" />
    <asp:HiddenField ID="hdnStartDatum" runat="server" />
    <asp:HiddenField ID="hdnKrajDatum" runat="server" />
    <asp:HiddenField ID="hdnLanguage" runat="server" />
    <h2 id="pageTitle" runat="server"><asp:Literal ID="Literal4" runat="server" Text="Kanban" /></h2>
    <asp:Button ID="btnKanban" runat="server" Text="Gantt" OnClick="btnGantt_Click" CausesValidation="false" />
    <asp:Button ID="btnActivity" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" OnClick="btnActivity_Click" CausesValidation="false" />
    <div id="filterDiv">
        <telerik:RadTextBox ID="searchBoxKanban" runat="server" />
        <asp:ImageButton ID="PretragaKanban" runat="server" AlternateText="Search" OnClick="PretragaKanban_Click" />
        Assigned: <telerik:RadComboBox ID="selectAssigned" runat="server" />
        Finished: <select id="ddlFinishedOld"><option value=""></option><option value="1"><%= Resources.ProjectManagementUI.Common_Yes %></option><option value="0"><%= Resources.ProjectManagementUI.Common_No %></option></select>
        <asp:Literal ID="Literal39" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Priority %>" />: <telerik:RadComboBox ID="ddlPriority" runat="server" />
        <input type="submit" value="Filter" onclick="copyFilters()" />
    </div>
    <div id="columnshideDiv">Columns shown: <div id="columnshideDivDiv" runat="server"></div></div>
    <a id="newColumn" runat="server" href="#" onclick="return addColumnOld()"><asp:Literal ID="Literal15" runat="server" Text="New column" /></a>
    <input type="text" id="newColumnNameOld" /> <telerik:RadColorPicker ID="RadColorPicker1" runat="server" />
    <div>
        Column: <select id="selectNewColumnForCard" runat="server"></select> position: <select id="SelectNewPosition" runat="server"></select>
        <button type="button" onclick="moveColumnOld()"><%= Resources.ProjectManagementUI.UI_MoveColumn %></button>
        <button type="button" onclick="renameColumnOld()"><%= Resources.ProjectManagementUI.Kanban_Edit %></button>
        <button type="button" onclick="deleteColumnOld()"><%= Resources.ProjectManagementUI.UI_DeleteColumn %></button>
    </div>
    <div id="addCardDiv" style="display:none">
        <select id="selectActivity" runat="server"></select>
        <a id="btnAddCard" runat="server" href="#" onclick="return addCardOld()"><%= Resources.ProjectManagementUI.UI_Add_Card %></a>
    </div>
    <div id="kanbanMessageOld"></div>
    <div id="backlogcolumn" runat="server" class="drag-container" style="float:left; width:200px; min-height:100px; border:1px solid #ccc" columnid="0">Backlog</div>
    <div id="kanbanboard" runat="server"></div>
</asp:Content>
<asp:Content ContentPlaceHolderID="ScriptPlacerholder" runat="server">
    <script type="text/javascript">
        // The old board is drawn by the server; a dropped card, a column change or an added card goes to a web method
        // of the page with its values joined by ';' and the page is loaded again.
        var O = { pid: '<%= hdnProjectId.Value %>', user: '<%= hdnUser.Value %>', lang: '<%= Session["lang"] %>', column: 0 };
        function callOld(method, value) {
            return $.ajax({ type: 'POST', url: 'KanbanOld.aspx/' + method, data: JSON.stringify({ value: value }), contentType: 'application/json; charset=utf-8', dataType: 'json' });
        }
        function reloadOld() { location.href = location.href; }
        function columnOf(el) {
            var c = $(el).closest('.drag-container');
            return c.attr('columnid') == '0' ? 'Backlog' : c.attr('id').replace(/^.*_Content_/, '');
        }
        function handleDragStart(e, cardId) { e.dataTransfer.setData('text', cardId + ';' + columnOf(e.target)); }
        function handleDragOver(e) { e.preventDefault(); }
        function handleDragEnd(e) { }
        function handleDrop(e, el, user) {
            e.preventDefault();
            var drag = e.dataTransfer.getData('text').split(';'), to = columnOf(el);
            if (drag[1] != to) callOld('MoveCardsToColumns', [O.pid, user, drag[0], drag[1], to].join(';')).done(reloadOld);
        }
        function openRadWindow(cardId, tab) {
            location.href = ['Activity.aspx', 'ActivityUpdates.aspx', 'ActivityDocuments.aspx'][tab] + '?aid=' + cardId;
        }
        function fnaddCard(value) { O.column = value.split(';')[0]; $('#addCardDiv').show(); }
        function addCardOld() {
            callOld('AddCardToColumn', [$('#<%= selectActivity.ClientID %>').val(), O.column, O.pid, O.user].join(';')).done(reloadOld);
            return false;
        }
        function updateBase(pid, user, columnId, checked) { callOld('HideColumns', [pid, user, columnId, checked].join('#')).done(reloadOld); }
        function addColumnOld() {
            var name = $.trim($('#newColumnNameOld').val());
            if (!name) { $('#kanbanMessageOld').text('Enter the name of the column.'); return false; }
            callOld('AddColumn', [O.pid, O.user, name, '', $('#<%= RadColorPicker1.ClientID %>_input').val().toUpperCase(), O.lang].join(';')).done(reloadOld);
            return false;
        }
        function chosenColumn() { return $('#<%= selectNewColumnForCard.ClientID %>').val(); }
        function chosenColumnId() { return $('[id$="_Content_' + chosenColumn() + '"]').attr('columnid'); }
        function moveColumnOld() {
            var at = $('#<%= selectNewColumnForCard.ClientID %>')[0].selectedIndex;
            callOld('ReorderColumns', [O.pid, O.user, chosenColumn(), at, $('#<%= SelectNewPosition.ClientID %>').val()].join(';')).done(reloadOld);
        }
        function renameColumnOld() {
            var name = prompt('New name of the column', chosenColumn());
            if (name && $.trim(name)) callOld('RenameColumn', [O.pid, O.user, chosenColumn(), chosenColumnId(), $.trim(name), O.lang].join(';')).done(reloadOld);
        }
        function deleteColumnOld() {
            callOld('CheckColumn', chosenColumn()).done(function (r) {
                var parts = r.d.Message.split(';');
                if (parts[0] != '0') { $('#kanbanMessageOld').text(parts[1]); return; }
                var id = chosenColumnId();
                if (id && confirm('Delete the column?')) callOld('DeleteColumn', [O.pid, O.user, chosenColumn(), id].join(';')).done(reloadOld);
            });
        }
        $('#<%= searchBoxKanban.ClientID %>').change(function () { $('#<%= hdnsearchTekst.ClientID %>').val(this.value); });
        function copyFilters() {
            $('#<%= hdnAssigned.ClientID %>').val($('#<%= selectAssigned.ClientID %>').val());
            $('#<%= hdnFinished.ClientID %>').val($('#ddlFinishedOld').val());
            $('#<%= hdnPrioritet.ClientID %>').val($('#<%= ddlPriority.ClientID %>').val());
        }
    </script>
</asp:Content>
