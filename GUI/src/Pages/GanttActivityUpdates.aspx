<%@ Page Language="C#" MasterPageFile="~/GanttWindow.Master" AutoEventWireup="true" CodeBehind="GanttActivityUpdates.aspx.cs" Inherits="GUI.Pages.GanttActivityUpdates" %>
<asp:Content ContentPlaceHolderID="NavigationPlaceHolder" runat="server" />
<asp:Content ContentPlaceHolderID="MainContentPlaceHolder" runat="server">
    <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <h2><asp:Literal ID="Literal4" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Notes %>" /></h2>
        <p><asp:Literal ID="Literal3" runat="server" Text="Note" /></p>
        <telerik:RadEditor ID="txtUpdateRich" runat="server" />
        <p><telerik:RadAsyncUpload ID="radAsyncUpload" runat="server" MultipleFileSelection="false" />
            <input type="text" name="<%= radAsyncUpload.ClientID %>TextBox0" placeholder="Description of the file" /></p>
        <telerik:RadPanelBar ID="RadPanelBar2" runat="server">
            <Items>
                <telerik:RadPanelItem Text="Notify by e-mail">
                    <ContentTemplate>
                        <p><asp:Literal ID="Literal25" runat="server" Text="Send an e-mail to" /></p>
                        <asp:DataList ID="chkUsers" runat="server" RepeatDirection="Horizontal" RepeatColumns="4">
                            <ItemTemplate>
                                <label><asp:CheckBox ID="checkBoxUser" runat="server" /> <%# Eval("Name") %></label>
                                <asp:HiddenField ID="hdnuserid" runat="server" Value='<%# Eval("Id") %>' />
                            </ItemTemplate>
                        </asp:DataList>
                        <p><asp:Literal ID="Literal26" runat="server" Text="Comment" /> <asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" /></p>
                    </ContentTemplate>
                </telerik:RadPanelItem>
            </Items>
        </telerik:RadPanelBar>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" />
        <asp:Repeater ID="rptUpdates" runat="server" OnItemDataBound="rptUpdates_ItemDataBound">
            <ItemTemplate>
                <div class="update">
                    <b><asp:Literal ID="ltrUser" runat="server" /></b> <asp:Literal ID="ltrDate" runat="server" />
                    <a id="lnkDelete" runat="server" href="#" onclick="return deleteUpdate(this);">Delete</a>
                    <div><asp:Literal ID="ltrUpdate" runat="server" /></div>
                    <div><asp:Literal ID="ltrFiles" runat="server" /></div>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </telerik:RadAjaxPanel>
    <script type="text/javascript">
        // removes a note through the page's web method DeleteUpdate
        function deleteUpdate(link) {
            if (!confirm('Delete this note?')) return false;
            var r = new XMLHttpRequest();
            r.open('POST', 'GanttActivityUpdates.aspx/DeleteUpdate', true);
            r.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
            r.onload = function () { var d = JSON.parse(r.responseText).d; if (d && d.Passed) link.parentNode.parentNode.removeChild(link.parentNode); };
            r.send(JSON.stringify({ updateId: link.getAttribute('updateId') }));
            return false;
        }
    </script>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="Literal8" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
    <script type="text/javascript">
        // the pop-up's pages close the window when the user or the project is gone (GanttActivity is its parent frame)
        function closeWin() { (window.parent || window).close(); }
    </script>
</asp:Content>
