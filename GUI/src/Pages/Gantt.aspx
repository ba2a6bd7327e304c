<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="Gantt.aspx.cs" Inherits="GUI.Pages.Gantt" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <link rel="stylesheet" href="<%= ResolveUrl("~/lib/dhtmlx-gantt/dhtmlxgantt.css") %>" />
    <script src="<%= ResolveUrl("~/lib/dhtmlx-gantt/dhtmlxgantt.js") %>"></script>
    <h2 id="pageTitle" runat="server"><asp:Literal ID="Literal4" runat="server" Text="Gantt" /></h2>
    <asp:HiddenField ID="hdnProjectId" runat="server" />
    <asp:HiddenField ID="hdnUser" runat="server" />
    <asp:HiddenField ID="hdnUserId" runat="server" />
    <asp:HiddenField ID="hdnOrdNum" runat="server" />
    <asp:HiddenField ID="hdnTaskdata" runat="server" />
    <asp:HiddenField ID="hdnLanguage" runat="server" />
    <asp:HiddenField ID="hdnLanguageId" runat="server" />
    <asp:HiddenField ID="hdnRoles" runat="server" />
    <asp:HiddenField ID="hdnDefaultCurr" runat="server" />
    <asp:HiddenField ID="hdnselectedAct" runat="server" />
    <asp:HiddenField ID="hdntaskId" runat="server" />
    <asp:HiddenField ID="hdnPravaDelAct" runat="server" />
    <asp:HiddenField ID="hdnPravaEditAct" runat="server" />
    <asp:HiddenField ID="hdnPravaAddAct" runat="server" />
    <asp:HiddenField ID="hdnAddUser" runat="server" />
    <asp:HiddenField ID="hdnDeleteUser" runat="server" />
    <asp:HiddenField ID="hdnFieldState" runat="server" />
    <asp:HiddenField ID="hdnAddComent" runat="server" />
    <asp:HiddenField ID="hdnTaskLevel" runat="server" />
    <asp:HiddenField ID="hdnGanttTaskId" runat="server" />
    <asp:HiddenField ID="HiddenField1" runat="server" />
    <asp:HiddenField ID="HiddenField2" runat="server" />
    <asp:HiddenField ID="hdnChange" runat="server" />
    <p>
        <asp:Button ID="btnActivity" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" OnClick="btnActivity_Click" CausesValidation="false" />
        <asp:Button ID="btnKanban" runat="server" Text="Kanban" OnClick="btnKanban_Click" CausesValidation="false" />
        <asp:Button ID="btnKanbanOld" runat="server" Text="Kanban (old)" OnClick="btnKanbanOld_Click" CausesValidation="false" />
    </p>
    <div class="gantt-filters">
        <span id="filteringId" runat="server"></span>
        <label><input type="radio" id="zerovalue" name="priorityFilter" runat="server" value="" checked="true" onclick="ganttPage.filter()" /> <span id="altasks" runat="server"></span></label>
        <label><input type="radio" id="highvalue" name="priorityFilter" runat="server" onclick="ganttPage.filter()" /> <span id="high" runat="server"></span></label>
        <label><input type="radio" id="lowvalue" name="priorityFilter" runat="server" onclick="ganttPage.filter()" /> <span id="low" runat="server"></span></label>
        <label><input type="radio" id="mediumvalue" name="priorityFilter" runat="server" onclick="ganttPage.filter()" /> <span id="medium" runat="server"></span></label>
        <span id="assigned" runat="server"></span>
        <telerik:RadComboBox ID="rcbUserFilter" runat="server" onchange="ganttPage.filter()" />
        <span id="finishedh" runat="server"></span>
        <label><input type="radio" name="finishedFilter" value="" checked="checked" onclick="ganttPage.filter()" /> <span id="alltasks1" runat="server"></span></label>
        <label><input type="radio" name="finishedFilter" value="No" onclick="ganttPage.filter()" /> <span id="notfinished" runat="server"></span></label>
        <label><input type="radio" name="finishedFilter" value="Yes" onclick="ganttPage.filter()" /> <span id="finished" runat="server"></span></label>
    </div>
    <div class="gantt-scale">
        <span id="zooming" runat="server"></span>
        <label><input type="radio" name="zoom" value="hour" onclick="ganttPage.zoom(this.value)" /> <span id="hours" runat="server"></span></label>
        <label><input type="radio" name="zoom" value="day" checked="checked" onclick="ganttPage.zoom(this.value)" /> <span id="days" runat="server"></span></label>
        <label><input type="radio" name="zoom" value="month" onclick="ganttPage.zoom(this.value)" /> <span id="months" runat="server"></span></label>
        <label><input type="radio" name="zoom" value="year" onclick="ganttPage.zoom(this.value)" /> <span id="year" runat="server"></span></label>
        <span id="display" runat="server"></span>
        <label><input type="radio" name="week" value="full" checked="checked" onclick="ganttPage.workTime(false, null)" /> <span id="fullweek" runat="server"></span></label>
        <label><input type="radio" name="week" value="work" onclick="ganttPage.workTime(true, null)" /> <span id="workdays" runat="server"></span></label>
        <span id="display1" runat="server"></span>
        <label><input type="radio" name="day" value="full" checked="checked" onclick="ganttPage.workTime(null, false)" /> <span id="fullday" runat="server"></span></label>
        <label><input type="radio" name="day" value="office" onclick="ganttPage.workTime(null, true)" /> <span id="officehours" runat="server"></span></label>
    </div>
    <div id="gantt_here" style="width:100%; height:500px;"></div>
    <%-- The task card of the chart: its data comes and goes through the page's web methods. --%>
    <div id="taskCard" style="display:none">
        <h3><asp:Literal ID="Literal2" runat="server" Text="Activity" /></h3>
        <asp:HiddenField ID="hdnId" runat="server" Value="0" />
        <p><asp:Literal ID="Literal3" runat="server" Text="Name *" /> <asp:TextBox ID="txtName" runat="server" />
            <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ControlToValidate="txtName" Text="Required" Display="Dynamic" ValidationGroup="card" /></p>
        <p><asp:Literal ID="Literal19" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Priority %>" /> <telerik:RadComboBox ID="ddlPriority" runat="server" /><asp:Literal ID="Literal20" runat="server" /></p>
        <p><label><input type="checkbox" id="chkMilestone" runat="server" /> <asp:Literal ID="Literal6" runat="server" Text="Milestone" /></label></p>
        <p><asp:Literal ID="Literal17" runat="server" Text="Parent activity" />
            <telerik:RadAutoCompleteBox ID="radActivityAutocomplete" runat="server"><WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetActivities" /></telerik:RadAutoCompleteBox></p>
        <p><asp:Literal ID="Literal13" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Value %>" /> <telerik:RadNumericTextBox ID="txtValue" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorValue" runat="server" ControlToValidate="txtValue" Text="Required" Display="Dynamic" ValidationGroup="card" /><asp:Literal ID="Literal14" runat="server" /></p>
        <p><asp:Literal ID="Literal15" runat="server" Text="Currency" /> <telerik:RadComboBox ID="ddlCurrency" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddlCurrency" Text="Required" Display="Dynamic" ValidationGroup="card" />
            <asp:RequiredFieldValidator ID="ddlCurrencyRequired" runat="server" ControlToValidate="ddlCurrency" Display="None" ValidationGroup="card" /><asp:Literal ID="Literal27" runat="server" /></p>
        <p><asp:Literal ID="Literal5" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Description %>" /> <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" />
            <asp:RequiredFieldValidator ID="txtDescriptionRequired" runat="server" ControlToValidate="txtDescription" Text="Required" Display="Dynamic" ValidationGroup="card" /><asp:Literal ID="Literal1" runat="server" /></p>
        <p><asp:Literal ID="Literal7" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Start %>" /> <telerik:RadDateTimePicker ID="txtStartDate" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorStartDate" runat="server" ControlToValidate="txtStartDate" Text="Required" Display="Dynamic" ValidationGroup="card" /><asp:Literal ID="Literal8" runat="server" /></p>
        <p><asp:Literal ID="Literal10" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_End %>" /> <telerik:RadDateTimePicker ID="txtEndDate" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorEndDate" runat="server" ControlToValidate="txtEndDate" Text="Required" Display="Dynamic" ValidationGroup="card" />
            <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="txtEndDate" Display="Dynamic" ValidationGroup="card" /><asp:Literal ID="Literal9" runat="server" /></p>
        <p><asp:Literal ID="Literal18" runat="server" Text="Solved" /> <telerik:RadDateTimePicker ID="dtpDateSolved" runat="server" />
            <asp:CustomValidator ID="CustomValidator2" runat="server" ControlToValidate="dtpDateSolved" Display="Dynamic" ValidationGroup="card" /></p>
        <p><label><asp:CheckBox ID="chkIsClosed" runat="server" /> <asp:Literal ID="Literal12" runat="server" Text="Closed" /></label></p>
        <p><asp:Literal ID="Literal11" runat="server" Text="Estimated hours" /> <telerik:RadNumericTextBox ID="txtEstHours" runat="server" /><asp:Literal ID="Literal16" runat="server" /></p>
        <p><asp:Literal ID="Literal23" runat="server" Text="Working hours" /> <telerik:RadNumericTextBox ID="txtWorkingHours" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorWorkingHours" runat="server" ControlToValidate="txtWorkingHours" Text="Required" Display="Dynamic" ValidationGroup="card" /><asp:Literal ID="Literal24" runat="server" /></p>
        <p><asp:Literal ID="Literal21" runat="server" Text="Progress %" /> <telerik:RadNumericTextBox ID="txtProgres" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtProgres" Text="Required" Display="Dynamic" ValidationGroup="card" /><asp:Literal ID="Literal22" runat="server" /></p>
        <p><asp:Literal ID="Literal28" runat="server" Text="Updated by" /> <telerik:RadTextBox ID="txtUpdatedBy" runat="server" ReadOnly="true" />
            <asp:Literal ID="Literal30" runat="server" Text="on" /> <telerik:RadTextBox ID="txtDateUpdated" runat="server" ReadOnly="true" /></p>
        <telerik:RadPanelBar ID="RadPanelBarAct" runat="server"><Items><telerik:RadPanelItem Text="Notify"><ContentTemplate>
            <asp:Literal ID="Literal54" runat="server" Text="Send an e-mail to" />
            <asp:DataList ID="chkUsersAct" runat="server" RepeatDirection="Horizontal" RepeatColumns="4"><ItemTemplate>
                <label><asp:CheckBox ID="checkBoxUser" runat="server" /> <%# Eval("Name") %></label><asp:HiddenField ID="hdnuserid" runat="server" Value='<%# Eval("Id") %>' />
            </ItemTemplate></asp:DataList>
            <asp:Literal ID="Literal55" runat="server" Text="Comment" /> <asp:TextBox ID="TextBox5" runat="server" TextMode="MultiLine" />
        </ContentTemplate></telerik:RadPanelItem></Items></telerik:RadPanelBar>
        <button type="button" onclick="ganttPage.saveCard()">Save</button>
        <button type="button" onclick="document.getElementById('taskCard').style.display = 'none'">Close</button>
        <h3><asp:Literal ID="Literal25" runat="server" Text="Users" /></h3>
        <p><asp:Literal ID="Literal26" runat="server" Text="User" />
            <telerik:RadAutoCompleteBox ID="radAddUserAutocomplete" runat="server"><WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetUsersOnProject" /></telerik:RadAutoCompleteBox>
            <asp:CustomValidator ID="radAddUserValidator" runat="server" Display="Dynamic" ValidationGroup="card" /></p>
        <button type="button" onclick="ganttPage.addUser()">Add</button>
        <ul id="cardUsers"></ul>
        <telerik:RadGrid ID="grdProjectUsers" runat="server" Visible="false" OnItemCommand="grdProjectUsers_OnItemCommand" OnItemCreated="grdProjectUsers_ItemCreated" OnItemDataBound="grdProjectUsers_ItemDataBound">
            <MasterTableView DataKeyNames="ID"><Columns>
                <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Remove" UniqueName="UserDeleteColumn" />
            </Columns></MasterTableView>
        </telerik:RadGrid>
        <h3><asp:Literal ID="Literal36" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Resources %>" /></h3>
        <asp:HiddenField ID="hdnIdres" runat="server" />
        <asp:HiddenField ID="hdnProjectCost" runat="server" />
        <asp:HiddenField ID="hdnProjectResourceId" runat="server" />
        <asp:HiddenField ID="hdnValue" runat="server" />
        <asp:HiddenField ID="hdnValueCostM" runat="server" />
        <p><asp:Literal ID="Literal37" runat="server" Text="Resource" />
            <select id="cardAddResource"></select>
            <asp:CustomValidator ID="radAddResourceValidator" runat="server" Display="Dynamic" ValidationGroup="card" /><asp:Literal ID="Literal38" runat="server" /></p>
        <p><asp:Literal ID="Literal39" runat="server" Text="Amount" /> <telerik:RadNumericTextBox ID="txtAmount" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtAmount" Text="Required" Display="Dynamic" ValidationGroup="card" /><asp:Literal ID="Literal40" runat="server" /></p>
        <p><asp:Literal ID="Literal41" runat="server" Text="Unit" /> <telerik:RadTextBox ID="ddlValueList" runat="server" ReadOnly="true" /></p>
        <p><asp:Literal ID="Literal42" runat="server" Text="Costs" /> <telerik:RadNumericTextBox ID="txtCosts" runat="server" /></p>
        <p><asp:Literal ID="Literal43" runat="server" Text="Unit cost" /> <telerik:RadTextBox ID="RadTextBox3" runat="server" ReadOnly="true" />
            <asp:Literal ID="Literal44" runat="server" Text="Currency" /> <telerik:RadTextBox ID="RadTextBox1" runat="server" ReadOnly="true" />
            <asp:Literal ID="Literal45" runat="server" Text="Description" /> <telerik:RadTextBox ID="RadTextBox2" runat="server" /></p>
        <telerik:RadPanelBar ID="RadPanelBarRes" runat="server"><Items><telerik:RadPanelItem Text="Notify"><ContentTemplate>
            <asp:Literal ID="Literal46" runat="server" Text="Send an e-mail to" />
            <asp:DataList ID="chkUsersRes" runat="server" RepeatDirection="Horizontal" RepeatColumns="4"><ItemTemplate>
                <label><asp:CheckBox ID="checkBoxUser" runat="server" /> <%# Eval("Name") %></label><asp:HiddenField ID="hdnuserid" runat="server" Value='<%# Eval("Id") %>' />
            </ItemTemplate></asp:DataList>
            <asp:Literal ID="Literal47" runat="server" Text="Comment" /> <asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" />
        </ContentTemplate></telerik:RadPanelItem></Items></telerik:RadPanelBar>
        <button type="button" onclick="ganttPage.addResource()">Add</button>
        <ul id="cardResources"></ul>
        <telerik:RadGrid ID="grdResources" runat="server" Visible="false" OnItemCommand="grdResources_ItemCommand" OnItemDataBound="grdResources_OnItemDataBound">
            <MasterTableView DataKeyNames="Id"><Columns>
                <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
            </Columns></MasterTableView>
        </telerik:RadGrid>
        <h3><asp:Literal ID="Literal32" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Notes %>" /></h3>
        <asp:Literal ID="Literal33" runat="server" />
        <telerik:RadEditor ID="txtUpdateRich" runat="server" />
        <button type="button" onclick="ganttPage.addNote()">Add</button>
        <ul id="cardNotes"></ul>
        <telerik:RadAsyncUpload ID="radAsyncUpload" runat="server" />
        <telerik:RadPanelBar ID="RadPanelBarCom" runat="server"><Items><telerik:RadPanelItem Text="Notify"><ContentTemplate>
            <asp:Literal ID="Literal34" runat="server" Text="Send an e-mail to" />
            <asp:DataList ID="chkUsersCom" runat="server" RepeatDirection="Horizontal" RepeatColumns="4"><ItemTemplate>
                <label><asp:CheckBox ID="checkBoxUser" runat="server" /> <%# Eval("Name") %></label><asp:HiddenField ID="hdnuserid" runat="server" Value='<%# Eval("Id") %>' />
            </ItemTemplate></asp:DataList>
            <asp:Literal ID="Literal35" runat="server" Text="Comment" /> <asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" />
        </ContentTemplate></telerik:RadPanelItem></Items></telerik:RadPanelBar>
        <asp:Repeater ID="rptUpdates" runat="server" />
        <h3><asp:Literal ID="Literal48" runat="server" Text="Documents" /></h3>
        <telerik:RadProgressManager ID="RadProgressManager1" runat="server" />
        <telerik:RadAsyncUpload ID="docUpload" runat="server" OnClientFileUploaded="ganttDocumentUploaded" />
        <telerik:RadProgressArea ID="RadProgressArea1" runat="server" />
        <asp:Literal ID="Literal49" runat="server" Text="Description" /> <asp:TextBox ID="TextBox3" runat="server" />
        <telerik:RadPanelBar ID="RadPanelBarDoc" runat="server"><Items><telerik:RadPanelItem Text="Notify"><ContentTemplate>
            <asp:Literal ID="Literal50" runat="server" Text="Send an e-mail to" />
            <asp:DataList ID="chkUsersDoc" runat="server" RepeatDirection="Horizontal" RepeatColumns="4"><ItemTemplate>
                <label><asp:CheckBox ID="checkBoxUser" runat="server" /> <%# Eval("Name") %></label><asp:HiddenField ID="hdnuserid" runat="server" Value='<%# Eval("Id") %>' />
            </ItemTemplate></asp:DataList>
            <asp:Literal ID="Literal51" runat="server" Text="Comment" /> <asp:TextBox ID="TextBox4" runat="server" TextMode="MultiLine" />
        </ContentTemplate></telerik:RadPanelItem></Items></telerik:RadPanelBar>
        <button type="button" onclick="ganttPage.addDocuments()">Save documents</button>
        <ul id="cardDocuments"></ul>
        <telerik:RadGrid ID="grdDocuments" runat="server" Visible="false" OnItemCommand="grdDocuments_ItemCommand">
            <MasterTableView DataKeyNames="Id"><Columns>
                <telerik:GridBoundColumn DataField="DocumentName" HeaderText="Name" UniqueName="DocumentName" />
            </Columns></MasterTableView>
        </telerik:RadGrid>
    </div>
    <script type="text/javascript">
        // The chart (dhtmlx-gantt): tasks and links come from GetActivities; each change on the chart goes back to the
        // page's web methods as the ';'-separated "name;value;..." string they split.
        var ganttPage = (function () {
            var projectId = document.getElementById('<%= hdnProjectId.ClientID %>').value;
            var userId = document.getElementById('<%= hdnUserId.ClientID %>').value;
            var projectRow = 'project';
            var toStr = gantt.date.date_to_str('%Y-%m-%d %H:%i');

            function call(method, args, done) {
                var xhr = new XMLHttpRequest();
                xhr.open('POST', 'Gantt.aspx/' + method);
                xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
                xhr.onload = function () {
                    var info = xhr.status == 200 ? JSON.parse(xhr.responseText).d : null;
                    if (!info || !info.Passed) {
                        gantt.message({ type: 'error', text: info && info.Message ? info.Message : 'Not saved' });
                        return;
                    }
                    if (done) done(info);
                };
                xhr.send(JSON.stringify(args));
            }

            // the parent of a top-level activity is the project row, which the server knows as no parent
            function parentOf(task) {
                return task.parent == projectRow || !task.parent ? '' : task.parent;
            }

            function taskString(id, task) {
                return ['id', id, 'text', task.text, 'start_date', toStr(task.start_date), 'duration', task.duration,
                    'parent', parentOf(task), 'progress', task.progress || 0, 'priority', '', 'user', '', '', '',
                    'project', projectId, 'tempid', id].join(';');
            }

            function linkString(id, link) {
                return ['id', id, 'source', link.source, 'target', link.target, 'type', link.type, 'tempid', id].join(';');
            }

            function load() {
                call('GetActivities', { project: projectId }, function (info) {
                    var data = JSON.parse(info.Message);
                    data.data.forEach(function (t) {
                        t.open = true;
                        if (!t.parent) t.parent = 0;
                        t.duration = Number(t.duration) || 0;
                        t.progress = Number(t.progress) || 0;
                    });
                    gantt.clearAll();
                    gantt.parse(data);
                });
            }

            gantt.config.date_format = '%Y-%m-%d %H:%i';
            gantt.config.order_branch = true;
            gantt.config.columns = [
                { name: 'text', tree: true, width: '*' },
                { name: 'start_date', align: 'center' },
                { name: 'duration', align: 'center' },
                { name: 'assigned', label: document.getElementById('<%= assigned.ClientID %>').innerHTML, align: 'center' },
                { name: 'edit', label: '', width: 60, template: function (t) { return t.type == 'project' ? '' : '<a href="#" onclick="return ganttPage.card(' + t.id + ')">card</a> <a href="#" onclick="return ganttPage.open(' + t.id + ')">...</a>'; } },
                { name: 'add', width: 40 }
            ];
            gantt.attachEvent('onBeforeTaskChanged', function (id, mode, task) { return id != projectRow; });
            gantt.attachEvent('onAfterTaskAdd', function (id, task) {
                call('InsertActivities', { task: taskString(id, task) }, function (info) {
                    var answer = info.Message.split(';');
                    gantt.changeTaskId(answer[1], answer[0]);
                });
            });
            gantt.attachEvent('onAfterTaskUpdate', function (id, task) {
                if (id != projectRow) call('UpdateActivities', { task: taskString(id, task) });
            });
            gantt.attachEvent('onAfterTaskDelete', function (id) {
                if (id != projectRow) call('DeleteActivities', { taskId: id }, null);
            });
            gantt.attachEvent('onAfterLinkAdd', function (id, link) {
                call('InsertLink', { link: linkString(id, link) }, function (info) {
                    var answer = info.Message.split(';');
                    gantt.changeLinkId(answer[1], answer[0]);
                });
            });
            gantt.attachEvent('onAfterLinkUpdate', function (id, link) { call('UpdateLink', { link: linkString(id, link) }); });
            gantt.attachEvent('onAfterLinkDelete', function (id) { call('DeleteLink', { linkId: id }); });
            // a moved row: its id, the sibling before it (or its parent), its parent and whether that is the project
            gantt.attachEvent('onRowDragEnd', function (id) {
                var parent = gantt.getParent(id);
                var before = gantt.getPrevSibling(id) || parent;
                call('ReorderActivities', { parametar: [id, before == projectRow ? 0 : before, parent == projectRow ? 0 : parent, parent == projectRow ? 'project' : 'task'].join(';') }, load);
            });

            gantt.init('gantt_here');
            load();

            // the task card: details from GetActivitiesById, saved by SaveActivityModal; the task's users
            var cardTask = 0;
            function field(id) { return document.getElementById(id); }
            var card = {
                name: field('<%= txtName.ClientID %>'), description: field('<%= txtDescription.ClientID %>'),
                start: field('<%= txtStartDate.ClientID %>'), end: field('<%= txtEndDate.ClientID %>'), solved: field('<%= dtpDateSolved.ClientID %>'),
                priority: field('<%= ddlPriority.ClientID %>'), currency: field('<%= ddlCurrency.ClientID %>'), milestone: field('<%= chkMilestone.ClientID %>'),
                closed: field('<%= chkIsClosed.ClientID %>'), value: field('<%= txtValue.ClientID %>'), hours: field('<%= txtEstHours.ClientID %>'),
                working: field('<%= txtWorkingHours.ClientID %>'), progress: field('<%= txtProgres.ClientID %>'), users: field('<%= radAddUserAutocomplete.ClientID %>_entries')
            };
            function cardUsers() {
                var xhr = new XMLHttpRequest();
                xhr.open('POST', 'Gantt.aspx/GetGridUsersData');
                xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
                xhr.onload = function () {
                    var list = field('cardUsers');
                    list.innerHTML = '';
                    JSON.parse(xhr.responseText).d.forEach(function (u) {
                        var item = document.createElement('li');
                        item.textContent = u.Name + ' ';
                        var remove = document.createElement('a');
                        remove.href = '#';
                        remove.textContent = 'Remove';
                        remove.onclick = function () {
                            call('DeleteUserFromActivity', { parametri: [u.Id, cardTask, projectId, userId].join(';') }, function () { cardUsers(); load(); });
                            return false;
                        };
                        item.appendChild(remove);
                        list.appendChild(item);
                    });
                };
                xhr.send(JSON.stringify({ task: cardTask }));
            }

            // the task's notes (GetCommentsData), added by SaveActivityComments and removed by DeleteCommentsFromActivity
            function cardNotes() {
                call('GetCommentsData', { parametar: cardTask + ';' + document.getElementById('<%= hdnLanguage.ClientID %>').value }, function (info) {
                    var list = field('cardNotes');
                    list.innerHTML = '';
                    JSON.parse(info.Message).actComments.forEach(function (n) {
                        var item = document.createElement('li');
                        item.textContent = n.userNameCreated + ' ' + n.DateCreated + ': ';
                        item.insertAdjacentHTML('beforeend', n.ActivityUpdate + ' ');
                        var remove = document.createElement('a');
                        remove.href = '#';
                        remove.textContent = 'Delete';
                        remove.onclick = function () { call('DeleteCommentsFromActivity', { parameter: n.Id + ';' + userId }, cardNotes); return false; };
                        item.appendChild(remove);
                        list.appendChild(item);
                    });
                });
            }

            // the task's resources (GetGridResourceData, names localized in the page's language), added from the
            // project's resources by SaveActivityResourceModal and removed by DeleteResourceFromActivity
            var language = document.getElementById('<%= hdnLanguage.ClientID %>').value;
            var languageId = document.getElementById('<%= hdnLanguageId.ClientID %>').value;
            function post(url, args, done) {
                var xhr = new XMLHttpRequest();
                xhr.open('POST', url);
                xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
                xhr.onload = function () { if (xhr.status == 200) done(JSON.parse(xhr.responseText).d); };
                xhr.send(JSON.stringify(args));
            }
            function removeLink(text, onclick) {
                var a = document.createElement('a');
                a.href = '#';
                a.textContent = text;
                a.onclick = function () { onclick(); return false; };
                return a;
            }
            function cardResources() {
                post('Gantt.aspx/GetGridResourceData', { task: cardTask, language: language }, function (list) {
                    var ul = field('cardResources');
                    ul.innerHTML = '';
                    list.forEach(function (r) {
                        var item = document.createElement('li');
                        item.textContent = r.resourcename + ' (' + (r.resourcetypenamelocalized || '') + ') ' + r.amount + ' ' + (r.valuecode || '') + ' x ' + r.cost + ' = ' + r.projectcost + ' ';
                        item.appendChild(removeLink('Remove', function () { call('DeleteResourceFromActivity', { data: r.id + ';' + cardTask }, cardResources); }));
                        ul.appendChild(item);
                    });
                });
                // the resources (their ids, which SaveActivityResourceModal takes) that are on the project (named by GetResourcesForActivity)
                post('../WebService/LoadEntities.asmx/GetResourcesForActivity', { context: { Text: '', ProjectId: projectId, Language: languageId, ActivityId: cardTask } }, function (onProject) {
                    var names = ((onProject && onProject.Items) || []).map(function (x) { return x.Text; });
                    post('../WebService/LoadEntities.asmx/GetResourcesForProject', { context: { Text: '', ProjectId: projectId } }, function (data) {
                        var select = field('cardAddResource');
                        select.innerHTML = '';
                        ((data && data.Items) || []).filter(function (x) { return names.indexOf(x.Text) >= 0; }).forEach(function (x) {
                            var option = document.createElement('option');
                            option.value = x.Value;
                            option.textContent = x.Text;
                            select.appendChild(option);
                        });
                    });
                });
            }

            // the task's documents (GetGridDocumentData): files sent ahead by the upload are saved by SaveActivityDocument,
            // removed by DeleteDocumentsFromActivity
            var uploaded = [];
            function cardDocuments() {
                post('Gantt.aspx/GetGridDocumentData', { task: cardTask }, function (list) {
                    var ul = field('cardDocuments');
                    ul.innerHTML = '';
                    list.forEach(function (d) {
                        var item = document.createElement('li');
                        item.innerHTML = d.WebLink + ' ';
                        item.appendChild(document.createTextNode((d.Description || '') + ' ' + d.userNameCreated + ' '));
                        item.appendChild(removeLink('Delete', function () { call('DeleteDocumentsFromActivity', { parameter: d.Id + ';' + cardTask }, cardDocuments); }));
                        ul.appendChild(item);
                    });
                });
            }

            return {
                load: load,
                uploaded: function (name) { uploaded.push(name); },
                addResource: function () {
                    var picked = parseInt(field('cardAddResource').value, 10);
                    call('SaveActivityResourceModal', { resource: {
                        resourceAuto: { resourceId: picked ? [picked] : [] }, userId: Number(userId), activityId: cardTask, projectId: Number(projectId),
                        notificationDto: { usersDto: [], message: '' }, amount: field('<%= txtAmount.ClientID %>').value, costs: field('<%= txtCosts.ClientID %>').value || '0',
                        ddlValueList: '', description: field('<%= RadTextBox2.ClientID %>').value, language: languageId, languageCode: language, activityResourceId: 0, projectResourceId: 0
                    } }, cardResources);
                },
                addDocuments: function () {
                    if (!uploaded.length) { gantt.message({ type: 'error', text: 'Choose the files first.' }); return; }
                    var description = field('<%= TextBox3.ClientID %>').value;
                    call('SaveActivityDocument', { data: [cardTask, userId, '', '', '', '', '', uploaded.join('|'), uploaded.map(function () { return description; }).join('|'), 'docs'].join(';') },
                        function () { uploaded = []; cardDocuments(); });
                },
                addNote: function () {
                    var text = field('<%= txtUpdateRich.ClientID %>');
                    call('SaveActivityComments', { comments: { actId: cardTask, user: Number(userId), komentar: text.value, language: document.getElementById('<%= hdnLanguage.ClientID %>').value,
                        notificationDto: { usersDto: [], message: '' }, filenamesDto: [], virthPath: '' } }, function () { text.value = ''; cardNotes(); });
                },
                card: function (id) {
                    call('GetActivitiesById', { taskId: String(id) }, function (info) {
                        var a = JSON.parse(info.Message).data[0];
                        cardTask = id;
                        card.name.value = a.Name; card.description.value = a.Description || '';
                        card.start.value = a.StartDate; card.end.value = a.EndDate; card.solved.value = a.SolveDate || '';
                        card.priority.value = a.PriorityId || ''; card.currency.value = a.CurrencyId || '';
                        card.milestone.checked = a.IsMilestone == 'True'; card.closed.checked = a.IsClosed == 'True';
                        card.value.value = a.Price || 0; card.hours.value = a.EstimatedTimeHours || 0; card.working.value = a.WorkingFund || 0;
                        card.progress.value = a.Progress || 0;
                        field('taskCard').style.display = 'block';
                        cardUsers();
                        cardNotes();
                        cardResources();
                        cardDocuments();
                    });
                    return false;
                },
                saveCard: function () {
                    var parent = gantt.getParent(cardTask);
                    call('SaveActivityModal', { activity: {
                        actId: cardTask, name: card.name.value, description: card.description.value,
                        startDate: card.start.value.substring(0, 10), endDate: card.end.value.substring(0, 10), cString: card.solved.value.substring(0, 10),
                        estimatedHours: Number(card.hours.value) || 0, autoValue: parent == projectRow ? '0' : String(parent),
                        progress: String(Number(card.progress.value) || 0), priority: Number(card.priority.value) || 0, isMilestone: card.milestone.checked,
                        projectId: Number(projectId), currency: card.currency.value, closed: card.closed.checked,
                        workingHours: Number(card.working.value) || 0, price: Number(card.value.value) || 0, user: Number(userId),
                        notificationDto: { usersDto: [], message: '' }, hdField: 'true' } }, function () {
                        field('taskCard').style.display = 'none';
                        load();
                    });
                },
                addUser: function () {
                    var ids = card.users.value.split('\n').filter(function (l) { return l; }).map(function (l) { return l.split('\t')[0]; });
                    if (ids.length) call('AddUserActivityModal', { useri: [ids.join('-'), userId, cardTask].join(';') }, function () { card.users.value = ''; cardUsers(); load(); });
                },
                // the activity editor pop-up (GanttActivity, GanttWindow master); it reloads the chart when closed
                open: function (id) {
                    var win = window.open('GanttActivity.aspx?ordnumb=' + id, 'ganttActivity', 'width=900,height=700');
                    var timer = setInterval(function () { if (win.closed) { clearInterval(timer); load(); } }, 500);
                    return false;
                },
                filter: function () {
                    gantt.refreshData();
                },
                zoom: function (unit) {
                    gantt.config.scales = unit == 'hour' ? [{ unit: 'day', step: 1, format: '%d %M' }, { unit: 'hour', step: 1, format: '%H' }]
                        : unit == 'month' ? [{ unit: 'year', step: 1, format: '%Y' }, { unit: 'month', step: 1, format: '%M' }]
                        : unit == 'year' ? [{ unit: 'year', step: 1, format: '%Y' }]
                        : [{ unit: 'month', step: 1, format: '%F %Y' }, { unit: 'day', step: 1, format: '%j' }];
                    gantt.render();
                },
                workTime: function (workDays, officeHours) {
                    gantt.config.work_time = true;
                    if (workDays != null) { gantt.setWorkTime({ day: 0, hours: !workDays }); gantt.setWorkTime({ day: 6, hours: !workDays }); }
                    if (officeHours != null) gantt.setWorkTime({ hours: officeHours ? ['8:00-16:00'] : ['0:00-23:59'] });
                    gantt.render();
                }
            };
        })();
        function ganttDocumentUploaded(input, args) { ganttPage.uploaded(args.get_fileName()); }
        // the filters: priority (its text), assigned user (one of the names) and finished
        gantt.attachEvent('onBeforeTaskDisplay', function (id, task) {
            if (task.type == 'project') return true;
            var priority = document.querySelector('input[name$="priorityFilter"]:checked');
            var done = document.querySelector('input[name="finishedFilter"]:checked');
            var user = document.getElementById('<%= rcbUserFilter.ClientID %>');
            var name = user && user.value && user.value != '0' ? user.value : '';
            return (!priority || !priority.value || task.priority == priority.value)
                && (!done || !done.value || task.isfinished == done.value)
                && (!name || (task.assigned || '').split('#').indexOf(name) >= 0);
        });
    </script>
</asp:Content>
