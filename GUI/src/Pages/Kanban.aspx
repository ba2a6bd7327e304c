<%@ Page Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="Kanban.aspx.cs" Inherits="GUI.Pages.Kanban" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:HiddenField ID="hdnProjectId" runat="server" />
    <asp:HiddenField ID="hdnUser" runat="server" />
    <asp:HiddenField ID="hdnUserId" runat="server" />
    <asp:HiddenField ID="hdnLanguage" runat="server" />
    <asp:HiddenField ID="hdnLanguageId" runat="server" />
    <asp:HiddenField ID="hdnDefaultCurr" runat="server" />
    <asp:HiddenField ID="hdnView" runat="server" />
    <asp:HiddenField ID="hdnAddCardColumn" runat="server" />
    <asp:HiddenField ID="hdnAddCardRow" runat="server" />
    <asp:HiddenField ID="hdnId" runat="server" />
    <h2 id="pageTitle" runat="server"><asp:Literal ID="Literal4" runat="server" Text="Kanban" /></h2>
    <asp:Button ID="btnKanban" runat="server" Text="Gantt" OnClick="btnGantt_Click" CausesValidation="false" />
    <asp:Button ID="btnActivity" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" OnClick="btnActivity_Click" CausesValidation="false" />
    <div id="kanbanTools">
        <span id="addColumnTool" style="display:none">New column: <input type="text" id="newColumnName" />
            <telerik:RadColorPicker ID="RadColorPicker1" runat="server" /> <button type="button" onclick="kanbanAddColumn()">Add column</button></span>
        <span id="addRowTool" style="display:none">New row: <input type="text" id="newRowName" />
            <telerik:RadColorPicker ID="RadColorPicker2" runat="server" /> <button type="button" onclick="kanbanAddRow()">Add row</button></span>
    </div>
    <div id="kanbanMessage" class="message"></div>
    <div id="kanbanBoard"></div>
    <div id="backlogcolumn" runat="server"></div>

    <%-- the card dialog: details, users, resources, comments, documents --%>
    <div id="cardDialog" style="display:none; border:1px solid #888; padding:8px; margin-top:8px">
        <h3 id="cardTitle"></h3>
        <fieldset><legend><asp:Literal ID="Literal2" runat="server" Text="<%$ Resources:ProjectManagementUI, Kanban_Edit %>" /></legend>
            Name: <asp:TextBox ID="txtName" runat="server" /><br />
            <asp:Literal ID="Literal5" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Description %>" />: <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /><br />
            <asp:Literal ID="Literal7" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Start %>" />: <telerik:RadDateTimePicker ID="txtStartDate" runat="server" />
            <asp:Literal ID="Literal10" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_End %>" />: <telerik:RadDateTimePicker ID="txtEndDate" runat="server" />
            Solved: <telerik:RadDateTimePicker ID="dtpDateSolved" runat="server" /> (yyyy-mm-dd)<br />
            <asp:Literal ID="Literal19" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Priority %>" />: <telerik:RadComboBox ID="ddlPriority" runat="server" />
            Milestone: <input type="checkbox" id="chkMilestone" runat="server" />
            Closed: <asp:CheckBox ID="chkIsClosed" runat="server" /><br />
            Price: <telerik:RadNumericTextBox ID="txtValue" runat="server" /> <telerik:RadComboBox ID="ddlCurrency" runat="server" />
            Estimated hours: <telerik:RadNumericTextBox ID="txtEstHours" runat="server" />
            Working hours: <telerik:RadNumericTextBox ID="txtWorkingHours" runat="server" />
            Progress %: <telerik:RadNumericTextBox ID="txtProgres" runat="server" /><br />
            Parent activity: <select id="selParent"></select>
            <span id="cardUpdated">Updated by: <telerik:RadTextBox ID="txtUpdatedBy" runat="server" ReadOnly="true" /> <telerik:RadTextBox ID="txtDateUpdated" runat="server" ReadOnly="true" /></span><br />
            Notify: <asp:DataList ID="chkUsersAct" runat="server" RepeatDirection="Horizontal"><ItemTemplate><label><input type="checkbox" class="notifyAct" value="<%# Eval("Id") %>" /> <%# Eval("Name") %></label></ItemTemplate></asp:DataList>
            Message: <asp:TextBox ID="TextBox5" runat="server" /><br />
            <button type="button" id="btnSaveCard" onclick="kanbanSaveCard()">Save</button>
            <button type="button" id="btnDeleteCard" onclick="kanbanDeleteCard()">Delete</button>
            Move to column: <select id="SelectNewPosition" runat="server"></select> <button type="button" onclick="kanbanMoveToColumn()">Move</button>
            <button type="button" onclick="kanbanCloseCard()">Close</button>
        </fieldset>
        <fieldset id="cardUsers"><legend>Team members</legend>
            <table id="tblCardUsers"></table>
            <select id="selAddUser"></select> <button type="button" onclick="kanbanAddUser()">Add member</button>
        </fieldset>
        <fieldset id="cardResources"><legend>Resources</legend>
            <table id="tblCardResources"></table>
            <select id="selAddResource"></select>
            Amount: <telerik:RadNumericTextBox ID="txtAmount" runat="server" /> Costs: <telerik:RadNumericTextBox ID="txtCosts" runat="server" />
            <asp:Literal ID="Literal43" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Description %>" />: <telerik:RadTextBox ID="RadTextBox3" runat="server" />
            Notify: <asp:DataList ID="chkUsersRes" runat="server" RepeatDirection="Horizontal"><ItemTemplate><label><input type="checkbox" class="notifyRes" value="<%# Eval("Id") %>" /> <%# Eval("Name") %></label></ItemTemplate></asp:DataList>
            <button type="button" onclick="kanbanAddResource()">Add resource</button>
        </fieldset>
        <fieldset id="cardComments"><legend>Comments</legend>
            <div id="divCardComments"></div>
            <asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" />
            Files: <telerik:RadAsyncUpload ID="radAsyncUpload" runat="server" OnClientFileUploaded="kanbanCommentFileUploaded" />
            Notify: <asp:DataList ID="chkUsersCom" runat="server" RepeatDirection="Horizontal"><ItemTemplate><label><input type="checkbox" class="notifyCom" value="<%# Eval("Id") %>" /> <%# Eval("Name") %></label></ItemTemplate></asp:DataList>
            <button type="button" onclick="kanbanAddComment()">Add comment</button>
        </fieldset>
        <fieldset id="cardDocuments"><legend>Documents</legend>
            <table id="tblCardDocuments"></table>
            <telerik:RadAsyncUpload ID="docUpload" runat="server" OnClientFileUploaded="kanbanDocumentFileUploaded" />
            <asp:Literal ID="Literal49" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Description %>" />: <asp:TextBox ID="TextBox3" runat="server" />
            Notify: <asp:DataList ID="chkUsersDoc" runat="server" RepeatDirection="Horizontal"><ItemTemplate><label><input type="checkbox" class="notifyDoc" value="<%# Eval("Id") %>" /> <%# Eval("Name") %></label></ItemTemplate></asp:DataList>
            <button type="button" onclick="kanbanAddDocuments()">Save documents</button>
        </fieldset>
        <fieldset id="cardSubActivities"><legend>Sub-activities</legend>
            <ol id="lstSubActivities"></ol>
            <button type="button" onclick="kanbanSaveSubOrder()">Save order</button>
            Place after: <select id="selPlaceAfter"></select> <button type="button" onclick="kanbanPlaceAfter()">Place</button>
        </fieldset>
    </div>
</asp:Content>
<asp:Content ContentPlaceHolderID="ScriptPlacerholder" runat="server">
    <script type="text/javascript">
        // The board: columns (backlog first) across rows (swimlanes, the default row first), cards from GetDataForKanban;
        // every change goes to a web method of the page and the board is drawn again from the answers.
        var K = {
            pid: $('#<%= hdnProjectId.ClientID %>').val(), user: $('#<%= hdnUserId.ClientID %>').val(),
            lang: $('#<%= hdnLanguage.ClientID %>').val(), langId: $('#<%= hdnLanguageId.ClientID %>').val(),
            rights: {}, data: null, card: 0, files: [], docs: []
        };
        function id(name) { return document.getElementById(name); }
        function call(method, args, done) {
            return $.ajax({ type: 'POST', url: 'Kanban.aspx/' + method, data: JSON.stringify(args), contentType: 'application/json; charset=utf-8', dataType: 'json' })
                .done(function (r) { if (done) done(r.d); })
                .fail(function (x) { $('#kanbanMessage').text('Error: ' + method); });
        }
        function say(text) { $('#kanbanMessage').text(text || ''); }
        function esc(s) { return $('<div/>').text(s == null ? '' : String(s)).html(); }
        function lanes() {
            return [{ Id: 'default', NameLocalized: 'Default', rowId: 0 }].concat($.map(K.data.resultKanbanRows, function (r) {
                return { Id: r.Id, NameLocalized: r.NameLocalized, rowId: r.KanbanRowsOrdinal, Boja: r.Boja };
            }));
        }
        function cardsIn(col, lane) {
            return $.grep(K.data.resultUsersKanban, function (c) {
                return c.KanbanKolona == col && (col == 'backlog' ? lane == 'default' : (c.Type || 'default') == lane);
            }).sort(function (a, b) { return a.OrdinalNumber - b.OrdinalNumber; });
        }
        function load() {
            call('GetColumns', { language: K.lang, prid: K.pid, usid: K.user }, function (cols) {
                K.columns = cols;
                call('GetDataForKanban', { prid: K.pid, usid: K.user, language: K.lang }, function (d) {
                    K.data = JSON.parse(d.Message);
                    draw();
                    if (K.card) openCard(K.card);
                });
            });
        }
        function draw() {
            var r = K.rights, cols = K.data.resultKanbanColumns, html = '<table id="kanbanTable" border="1"><tr><th></th>';
            $.each(cols, function (i, c) {
                html += '<th class="kanbanColumn" data-col="' + esc(c.id) + '" data-nameid="' + c.nameId + '" style="border-top:4px solid ' + esc(c.colorname) + '">' + esc(c.label);
                if (c.id != 'backlog') {
                    html += ' <a href="#" onclick="return kanbanMoveColumn(' + i + ',-1)">&lt;</a> <a href="#" onclick="return kanbanMoveColumn(' + i + ',1)">&gt;</a>'
                        + ' <a href="#" onclick="return kanbanHideColumn(' + i + ')">hide</a>';
                    if (r.KanbanColumnAdd) html += ' <a href="#" onclick="return kanbanRenameColumn(' + i + ')">rename</a>';
                    if (r.KanbanColumnDelete) html += ' <a href="#" onclick="return kanbanDeleteColumn(' + i + ')">delete</a>';
                }
                html += '</th>';
            });
            html += '</tr>';
            $.each(lanes(), function (li, lane) {
                html += '<tr class="kanbanRow" data-row="' + esc(lane.Id) + '"><th>' + esc(lane.NameLocalized);
                if (li > 0) {
                    html += ' <a href="#" onclick="return kanbanMoveRow(' + li + ',-1)">up</a> <a href="#" onclick="return kanbanMoveRow(' + li + ',1)">down</a>';
                    if (r.KanbanRowAdd) html += ' <a href="#" onclick="return kanbanRenameRow(' + li + ')">rename</a>';
                    if (r.KanbanRowDelete) html += ' <a href="#" onclick="return kanbanDeleteRow(' + li + ')">delete</a>';
                }
                html += '</th>';
                $.each(cols, function (i, c) {
                    html += '<td class="kanbanCell" data-col="' + esc(c.id) + '" data-row="' + esc(lane.Id) + '" ondragover="event.preventDefault()" ondrop="kanbanDrop(event,this)">';
                    if (c.id != 'backlog' || li == 0) {
                        $.each(cardsIn(c.id, lane.Id), function (j, a) {
                            html += '<div class="kanbanCard" draggable="true" data-id="' + a.Id + '" ondragstart="kanbanDrag(event,' + a.Id + ')" onclick="openCard(' + a.Id + ')"'
                                + ' style="border-left:4px solid ' + esc(priorityColour(a.PriorityId)) + ';margin:2px;padding:2px;background:#f8f8f8;cursor:move">'
                                + esc(a.Name) + '<br /><small>' + esc(a.Progress || 0) + '% ' + (a.IsClosed ? '&#10004; ' : '') + a.commentsActivity.length + ' comments, ' + a.asigned.length + ' members</small></div>';
                        });
                        if (r.TaskNew) html += '<a href="#" class="kanbanAddCard" onclick="return newCard(\'' + esc(c.id) + '\',\'' + esc(lane.Id) + '\')">+ card</a>';
                    }
                    html += '</td>';
                });
                html += '</tr>';
            });
            $('#kanbanBoard').html(html + '</table>');
            $.each(K.hidden || {}, function (col) { $('[data-col="' + col + '"]').hide(); });
        }
        function priorityColour(pid) {
            var p = $.grep(K.data.resultPriorities, function (x) { return x.Id == pid; })[0];
            return p ? p.Boja : '#ccc';
        }
        function cellIds(col, lane, skip) {
            return $.map(cardsIn(col, lane), function (c) { return c.Id == skip ? null : c.Id; });
        }
        function ordered(col, lane, ids) {
            return $.map(ids, function (a, i) { return { columnId: col, id: a, index: i, projekatId: K.pid, rowId: lane, user: K.user }; });
        }
        // moving a card: the card is dropped before the card under the pointer, else at the end of the cell
        function kanbanDrag(e, cardId) { e.dataTransfer.setData('text', String(cardId)); }
        function kanbanDrop(e, cell) {
            e.preventDefault();
            var cardId = parseInt(e.dataTransfer.getData('text'), 10), target = $(e.target).closest('.kanbanCard').data('id');
            moveCard(cardId, $(cell).data('col'), $(cell).data('row'), target && target != cardId ? target : null);
        }
        function moveCard(cardId, col, lane, before) {
            var card = $.grep(K.data.resultUsersKanban, function (c) { return c.Id == cardId; })[0];
            var oldLane = card.KanbanKolona == 'backlog' ? 'default' : (card.Type || 'default');
            var ids = cellIds(col, lane, cardId), at = before ? ids.indexOf(before) : -1;
            if (at < 0) ids.push(cardId); else ids.splice(at, 0, cardId);
            call('MoveCardsToColumns', {
                value: { before: before ? String(before) : null, columnId: col, id: cardId, projekatId: K.pid, rowId: lane, staraKolona: card.KanbanKolona,
                    stariOrdinalNumber: card.OrdinalNumber, stariRowId: oldLane, user: K.user },
                ValueOrderedOld: ordered(card.KanbanKolona, oldLane, cellIds(card.KanbanKolona, oldLane, cardId)),
                ValueOrderedNew: ordered(col, lane, ids)
            }, load);
        }
        // columns and rows
        function kanbanAddColumn() {
            var name = $.trim($('#newColumnName').val());
            if (!name) { say('Enter the name of the column.'); return; }
            call('AddColumn', { value: { kolona: name, pozicija: '', hexBoja: $('#<%= RadColorPicker1.ClientID %>_input').val().toUpperCase(), language: K.lang, projekatId: K.pid, user: K.user }, language: K.lang },
                function () { $('#newColumnName').val(''); say(); load(); });
        }
        function kanbanAddRow() {
            var name = $.trim($('#newRowName').val());
            if (!name) { say('Enter the name of the row.'); return; }
            call('AddRow', { value: { row: name, label: name, hexBoja: $('#<%= RadColorPicker2.ClientID %>_input').val().toUpperCase(), language: K.lang, before: '', projekatId: K.pid, user: K.user }, language: K.lang },
                function () { $('#newRowName').val(''); say(); load(); });
        }
        function columnOrder(cols) {
            return $.map(cols, function (c, i) { return { projekatId: K.pid, user: K.user, id: c.id, index: i }; });
        }
        function kanbanMoveColumn(i, step) {
            var cols = K.data.resultKanbanColumns.slice(), j = i + step;
            if (j < 1 || j >= cols.length) return false;
            cols.splice(j, 0, cols.splice(i, 1)[0]);
            call('ReorderColumns', { columnIndexList: columnOrder(cols) }, load);
            return false;
        }
        function kanbanHideColumn(i) {
            var c = K.data.resultKanbanColumns[i];
            K.hidden = K.hidden || {}; K.hidden[c.id] = true;
            call('HideColumns', { value: K.pid + '#' + K.user + '#' + c.nameId + '#true' }, draw);
            return false;
        }
        function kanbanRenameColumn(i) {
            var c = K.data.resultKanbanColumns[i], name = prompt('New name of the column', c.label);
            if (name && $.trim(name)) call('RenameColumn', { value: { projekatId: K.pid, user: K.user, nazivkolone: c.id, columnid: c.nameId, newName: $.trim(name), languageCode: K.lang } }, load);
            return false;
        }
        function kanbanDeleteColumn(i) {
            var c = K.data.resultKanbanColumns[i];
            call('CheckColumn', { value: c.id }, function (r) {
                var parts = r.Message.split(';');
                if (parts[0] != '0') { say(parts[1]); return; }
                if (!confirm('Delete the column ' + c.label + '?')) return;
                var rest = $.grep(K.data.resultKanbanColumns, function (x) { return x.id != c.id; });
                call('DeleteColumn', { value: { projekatId: K.pid, user: K.user, id: c.id, columnIndex: String(c.nameId), columnOldName: c.id, label: c.label, ordinal_number: String(c.ordinalnumber) },
                    columnIndexList: columnOrder(rest) }, load);
            });
            return false;
        }
        function kanbanMoveRow(li, step) {
            var rows = lanes().slice(1), i = li - 1, j = i + step;
            if (j < 0 || j >= rows.length) return false;
            rows.splice(j, 0, rows.splice(i, 1)[0]);
            call('MoveRow', { rowIndexList: $.map(rows, function (r, k) { return { rowId: r.Id, index: k + 1, projekatId: K.pid, user: K.user }; }) }, load);
            return false;
        }
        function kanbanRenameRow(li) {
            var row = lanes()[li], name = prompt('New name of the row', row.NameLocalized);
            if (name && $.trim(name)) call('RenameRow', { value: { projekatId: K.pid, user: K.user, oldRowName: row.Id, newRowName: $.trim(name), language: K.lang } }, load);
            return false;
        }
        function kanbanDeleteRow(li) {
            var row = lanes()[li];
            if ($.grep(K.data.resultUsersKanban, function (c) { return c.KanbanKolona != 'backlog' && c.Type == row.Id; }).length > 0) {
                say('<%= Resources.ProjectManagementUI.Kanban_DeleteNotPosible %>'); return false;
            }
            if (!confirm('Delete the row ' + row.NameLocalized + '?')) return false;
            var rest = $.grep(lanes().slice(1), function (x) { return x.Id != row.Id; });
            call('DeleteRow', { value: { projekatId: K.pid, user: K.user, rowid: row.Id }, noviRaspored: $.map(rest, function (r, k) { return { rowid: r.Id, index: k + 1 }; }) }, load);
            return false;
        }
        // the card dialog
        function notified(cls) { return $.map($('input.' + cls + ':checked'), function (x) { return parseInt(x.value, 10); }); }
        function val(ctl) { return $('#' + ctl).val(); }
        function newCard(col, lane) {
            K.card = 0;
            $('#<%= hdnAddCardColumn.ClientID %>').val(col); $('#<%= hdnAddCardRow.ClientID %>').val(lane);
            $('#cardDialog input[type=text], #cardDialog textarea').val('');
            $('#<%= ddlCurrency.ClientID %>').val($('#<%= hdnDefaultCurr.ClientID %>').val());
            $('#cardTitle').text('+ card'); fillParents(0);
            $('#cardUsers, #cardResources, #cardComments, #cardDocuments, #cardSubActivities, #btnDeleteCard, #cardUpdated').hide();
            $('#cardDialog').show();
            return false;
        }
        function fillParents(self) {
            var html = '<option value="0"></option>';
            $.each(K.data.resultUsersKanban, function (i, a) { if (a.Id != self) html += '<option value="' + a.Id + '">' + esc(a.Name) + '</option>'; });
            $('#selParent').html(html);
        }
        function openCard(cardId) {
            K.card = cardId; K.files = []; K.docs = [];
            call('GetActivitiesById', { taskId: String(cardId) }, function (r) {
                if (!r.Passed) return;
                var a = JSON.parse(r.Message).data[0];
                $('#cardTitle').text(a.Name);
                $('#<%= txtName.ClientID %>').val(a.Name); $('#<%= txtDescription.ClientID %>').val(a.Description);
                $('#<%= txtStartDate.ClientID %>').val(a.StartDate); $('#<%= txtEndDate.ClientID %>').val(a.EndDate); $('#<%= dtpDateSolved.ClientID %>').val(a.SolveDate);
                $('#<%= ddlPriority.ClientID %>').val(a.PriorityId); $('#<%= ddlCurrency.ClientID %>').val(a.CurrencyId);
                $('#<%= chkMilestone.ClientID %>').prop('checked', a.IsMilestone == 'True'); $('#<%= chkIsClosed.ClientID %>').prop('checked', a.IsClosed == 'True');
                $('#<%= txtValue.ClientID %>').val(a.Price); $('#<%= txtEstHours.ClientID %>').val(a.EstimatedTimeHours); $('#<%= txtWorkingHours.ClientID %>').val(a.WorkingFund);
                $('#<%= txtProgres.ClientID %>').val(a.Progress); $('#<%= txtUpdatedBy.ClientID %>').val(a.UpdatedByName); $('#<%= txtDateUpdated.ClientID %>').val(a.DateUpdated);
                fillParents(a.Id); $('#selParent').val(a.ParentId || 0);
                $('#selPlaceAfter').html($('#selParent').html());
                var moves = '';
                $.each(K.data.resultKanbanColumns, function (i, c) { if (c.id != 'backlog') moves += '<option value="' + c.nameId + '">' + esc(c.label) + '</option>'; });
                $('#<%= SelectNewPosition.ClientID %>').html(moves);
                var users = '';
                $.each(K.data.resultUsersP, function (i, u) { users += '<option value="' + u.Id + '">' + esc(u.UserName) + '</option>'; });
                $('#selAddUser').html(users);
                var rr = K.rights;
                $('#cardUsers').toggle(!!rr.ViewTaskTeamMembers); $('#cardResources').toggle(!!rr.ViewTaskResources); $('#cardComments').toggle(!!rr.ViewTaskComments);
                $('#cardDocuments').toggle(!!rr.ViewTaskDocuments); $('#cardSubActivities').toggle(!!rr.ViewReordering);
                $('#btnSaveCard').toggle(!!rr.TaskEdit); $('#btnDeleteCard').toggle(!!rr.TaskDelete); $('#cardUpdated').show();
                $('#cardDialog').show();
                loadCardLists();
            });
        }
        function loadCardLists() {
            var t = K.card;
            call('GetGridUsersData', { task: t }, function (list) {
                $('#tblCardUsers').html($.map(list, function (u) {
                    return '<tr><td>' + esc(u.Name) + '</td><td>' + (K.rights.TeamMembersDelete ? '<a href="#" onclick="return deleteUserFromActivity(' + u.Id + ')">remove</a>' : '') + '</td></tr>';
                }).join(''));
            });
            call('GetGridResourceData', { task: t, language: K.lang }, function (list) {
                $('#tblCardResources').html($.map(list, function (x) {
                    return '<tr><td>' + esc(x.resourcename) + '</td><td>' + esc(x.amount) + '</td><td>' + esc(x.cost) + '</td><td>'
                        + (K.rights.ResourcesDelete ? '<a href="#" onclick="return kanbanDeleteResource(' + x.id + ')">remove</a>' : '') + '</td></tr>';
                }).join(''));
            });
            call('GetCommentsData', { parametar: t + ';' + K.user }, function (r) {
                var d = r.Passed ? JSON.parse(r.Message) : { actComments: [], actCommentsDoc: [] };
                $('#divCardComments').html($.map(d.actComments, function (c) {
                    var files = $.map($.grep(d.actCommentsDoc, function (f) { return f.ActivityId == c.Id; }), function (f) { return '<a href="' + esc(f.FilePath) + '">' + esc(f.DocumentName) + '</a>'; }).join(' ');
                    return '<p class="comment"><b>' + esc(c.userNameCreated) + '</b> ' + esc(c.DateCreated) + ': ' + esc(c.ActivityUpdate) + ' ' + files
                        + (K.rights.CommentsDelete ? ' <a href="#" onclick="return kanbanDeleteComment(' + c.Id + ')">delete</a>' : '') + '</p>';
                }).join(''));
            });
            call('GetGridDocumentData', { task: t }, function (list) {
                $('#tblCardDocuments').html($.map(list, function (x) {
                    return '<tr><td>' + x.WebLink + '</td><td>' + esc(x.Description) + '</td><td>' + esc(x.userNameCreated) + '</td><td>'
                        + (K.rights.DocumentsDelete ? '<a href="#" onclick="return kanbanDeleteDocument(' + x.Id + ')">delete</a>' : '') + '</td></tr>';
                }).join(''));
            });
            call('GetSubActivitiesData', { taskId: t }, function (r) {
                var list = r.Passed ? JSON.parse(r.Message).childAct : [];
                $('#lstSubActivities').html($.map(list, function (x) {
                    return '<li data-id="' + x.Id + '">' + esc(x.Name) + ' <a href="#" onclick="return kanbanSubUp(this)">up</a></li>';
                }).join(''));
            });
            $.ajax({ type: 'POST', url: '../WebService/LoadEntities.asmx/GetResourcesForProject', contentType: 'application/json; charset=utf-8', dataType: 'json',
                data: JSON.stringify({ context: { Text: '', ProjectId: K.pid } }) }).done(function (r) {
                    $('#selAddResource').html($.map((r.d && r.d.Items) || [], function (x) { return '<option value="' + x.Value + '">' + esc(x.Text) + '</option>'; }).join(''));
                });
        }
        function kanbanCloseCard() { K.card = 0; $('#cardDialog').hide(); }
        function kanbanSaveCard() {
            var name = $.trim($('#<%= txtName.ClientID %>').val());
            if (!name) { say('Enter the name of the activity.'); return; }
            call('SaveActivityModal', {
                activity: {
                    actId: K.card, name: name, startDate: val('<%= txtStartDate.ClientID %>'), endDate: val('<%= txtEndDate.ClientID %>'), cString: val('<%= dtpDateSolved.ClientID %>'),
                    estimatedHours: parseFloat(val('<%= txtEstHours.ClientID %>')) || 0, autoValue: $('#selParent').val() || '0', progress: val('<%= txtProgres.ClientID %>'),
                    priority: parseInt(val('<%= ddlPriority.ClientID %>'), 10) || 3, isMilestone: $('#<%= chkMilestone.ClientID %>').prop('checked'),
                    description: $('#<%= txtDescription.ClientID %>').val(), projectId: K.pid, currency: val('<%= ddlCurrency.ClientID %>') || $('#<%= hdnDefaultCurr.ClientID %>').val(),
                    closed: $('#<%= chkIsClosed.ClientID %>').prop('checked'), workingHours: parseFloat(val('<%= txtWorkingHours.ClientID %>')) || 0,
                    price: parseFloat(val('<%= txtValue.ClientID %>')) || 0, user: K.user, hdField: 'false',
                    notificationDto: { usersDto: notified('notifyAct'), message: $('#<%= TextBox5.ClientID %>').val() }
                },
                column: K.card ? '' : $('#<%= hdnAddCardColumn.ClientID %>').val(), row: K.card ? '' : $('#<%= hdnAddCardRow.ClientID %>').val()
            }, function (r) {
                say(r.Message.split('|')[0]);
                if (r.Passed && !K.card) K.card = parseInt(r.Message.split('|')[1], 10);
                load();
            });
        }
        function kanbanDeleteCard() {
            if (!confirm('Delete the activity?')) return;
            var data = new Array(17); data[0] = K.card; data[11] = K.pid; data[16] = K.user;
            call('DeleteAktivityModal', { data: data.join(';') }, function (r) { say(r.Message); kanbanCloseCard(); load(); });
        }
        function kanbanMoveToColumn() {
            call('AddCardToColumn', { value: K.card + ';' + $('#<%= SelectNewPosition.ClientID %>').val() + ';' + K.pid + ';' + K.user }, load);
        }
        function kanbanAddUser() {
            call('AddUserActivityModal', { useri: $('#selAddUser').val() + '-;' + K.user + ';' + K.card }, function (r) { say(r.Message); load(); });
        }
        function deleteUserFromActivity(userId) {
            call('DeleteUserFromActivity', { parametri: userId + ';' + K.card + ';' + K.pid + ';' + K.user }, function (r) { say(r.Message); load(); });
            return false;
        }
        function kanbanAddResource() {
            var picked = parseInt($('#selAddResource').val(), 10);
            call('SaveActivityResourceModal', { resource: {
                resourceAuto: { resourceId: picked ? [picked] : [] }, userId: K.user, activityId: K.card, projectId: K.pid,
                notificationDto: { usersDto: notified('notifyRes'), message: '' }, amount: val('<%= txtAmount.ClientID %>'), costs: val('<%= txtCosts.ClientID %>'),
                ddlValueList: '', description: val('<%= RadTextBox3.ClientID %>'), language: K.langId, languageCode: K.lang, activityResourceId: 0, projectResourceId: 0
            } }, function (r) { say(r.Message); loadCardLists(); });
        }
        function kanbanDeleteResource(resId) {
            call('DeleteResourceFromActivity', { data: resId + ';' + K.card }, function (r) { say(r.Message); loadCardLists(); });
            return false;
        }
        function kanbanCommentFileUploaded(input, args) { K.files.push({ fileName: args.get_fileName(), fileDesc: '' }); }
        function kanbanDocumentFileUploaded(input, args) { K.docs.push(args.get_fileName()); }
        function kanbanAddComment() {
            var text = $.trim($('#<%= txtComment.ClientID %>').val());
            if (!text) { say('Enter the comment.'); return; }
            call('SaveActivityComments', { comments: { actId: K.card, user: K.user, komentar: text, notificationDto: { usersDto: notified('notifyCom'), message: text },
                language: K.langId, languageCode: K.lang, filenamesDto: K.files, virthPath: '' } }, function (r) {
                    say(r.Message); K.files = []; $('#<%= txtComment.ClientID %>').val(''); load();
                });
        }
        function kanbanDeleteComment(commentId) {
            call('DeleteCommentsFromActivity', { parameter: commentId + ';' + K.card }, function (r) { say(r.Message); load(); });
            return false;
        }
        function kanbanAddDocuments() {
            if (K.docs.length == 0) { say('Choose the files first.'); return; }
            var desc = $('#<%= TextBox3.ClientID %>').val(), descs = $.map(K.docs, function () { return desc; });
            call('SaveActivityDocument', { data: [K.card, K.user, '', '', '', '', '', K.docs.join('|'), descs.join('|'), 'docs'].join(';') }, function (r) {
                say(r.Message); K.docs = []; loadCardLists();
            });
        }
        function kanbanDeleteDocument(docId) {
            call('DeleteDocumentsFromActivity', { parameter: docId + ';' + K.card }, function (r) { say(r.Message); loadCardLists(); });
            return false;
        }
        function kanbanSubUp(link) {
            var li = $(link).closest('li'); li.prev().before(li);
            return false;
        }
        function kanbanSaveSubOrder() {
            var order = $.map($('#lstSubActivities li'), function (li, i) { return $(li).data('id') + '-' + i; }).join(';') + ';';
            call('SaveReorderingModal', { parametar: order, user: K.user }, function (r) { say(r.Message); loadCardLists(); });
        }
        // the card's activity goes after the chosen one, on its level of the activity list
        function kanbanPlaceAfter() {
            var after = $('#selPlaceAfter').val();
            if (after != '0') call('ReorderActivities', { parametar: K.card + ';' + after + ';' + after + ';project' }, function (r) { say(r.Message); load(); });
        }
        $(function () {
            call('GetUserPermissions', { parametaR: K.user + ';' + K.pid }, function (r) {
                // the rights come as "True"/"False" texts
                if (r.Passed) $.each(JSON.parse(r.Message).userPermissions[0], function (k, v) { K.rights[k] = v === true || v === 'True'; });
                $('#addColumnTool').toggle(!!K.rights.KanbanColumnAdd); $('#addRowTool').toggle(!!K.rights.KanbanRowAdd);
                load();
            });
        });
    </script>
</asp:Content>
