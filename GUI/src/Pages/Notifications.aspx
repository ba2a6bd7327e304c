<%@ Page Title="Notifications" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="Notifications.aspx.cs" Inherits="GUI.Pages.Notifications" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <asp:HiddenField ID="hdnUser" runat="server" />
    <h1><asp:Literal ID="Literal4" runat="server" Text="Notifications" /> <span id="notificationCount" class="badge"></span></h1>
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <p>
            <asp:Button ID="expand" runat="server" Text="Expand all" OnClick="expand_Click" />
            <asp:Button ID="collapse" runat="server" Text="Collapse all" OnClick="collapse_Click" />
            <input type="button" value="Mark all as read" onclick="markAllAsRead()" />
        </p>
        <telerik:RadGrid ID="grdList" runat="server" OnNeedDataSource="grdList_OnNeedDataSource" OnItemCommand="grdList_OnItemCommand" OnItemDataBound="grdList_OnItemDataBound">
            <ClientSettings EnablePostBackOnRowClick="true" />
            <MasterTableView DataKeyNames="Id,MessageUserId" NoMasterRecordsText="No notifications.">
                <Columns>
                    <telerik:GridBoundColumn DataField="ProjectName" HeaderText="Project" />
                    <telerik:GridHyperLinkColumn DataTextField="Title" DataNavigateUrlFields="MessageUserId" DataNavigateUrlFormatString="NotificationMessage.aspx?MessageUserId={0}" HeaderText="Notification" UniqueName="TitleColumn" />
                    <telerik:GridBoundColumn DataField="DateCreated" DataFormatString="{0:d}" HeaderText="Date" />
                    <telerik:GridBoundColumn DataField="IsRead" HeaderText="Read" UniqueName="ReadColumn" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" />
                </Columns>
                <NestedViewTemplate>
                    <div class="notification-body"><%# Eval("Body") %> <a href="<%# Eval("Url") %>">Open</a></div>
                </NestedViewTemplate>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadWindowManager ID="RadWindowManager2" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
    <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
    <telerik:RadWindow ID="RadWindow2" runat="server" Title="Notification" />
</asp:Content>
<asp:Content ContentPlaceHolderID="ScriptPlacerholder" runat="server">
    <telerik:RadScriptBlock ID="RadScriptBlock1" runat="server">
        <script type="text/javascript">
            function updateRowId(index) { document.getElementById('<%= hdnDeleteIndeks.ClientID %>').value = index; }
            function updatePitanjeId(value) { document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = value; }
            // asked once: answer yes sends the row's delete command again
            function confirmCallBackFn(arg) {
                if (!arg) return;
                updatePitanjeId('Pitao');
                __doPostBack('<%= grdList.UniqueID %>', 'FireCommand:Delete:' + document.getElementById('<%= hdnDeleteIndeks.ClientID %>').value);
            }
            function pageMethod(name, done) {
                var r = new XMLHttpRequest();
                r.open('POST', '<%= ResolveUrl("~/Pages/Notifications.aspx") %>/' + name, true);
                r.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
                r.onload = function () { if (r.status == 200) done(JSON.parse(r.responseText).d); };
                r.send(JSON.stringify({ userId: document.getElementById('<%= hdnUser.ClientID %>').value }));
            }
            function showNotificationCount() { pageMethod('GetNumberOfNotifications', function (info) { document.getElementById('notificationCount').textContent = info.Message; }); }
            function markAllAsRead() { pageMethod('MarkAllAsRead', function () { location.reload(); }); }
            showNotificationCount();
        </script>
    </telerik:RadScriptBlock>
</asp:Content>
