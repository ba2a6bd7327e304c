<%@ Page Language="C#" MasterPageFile="~/Risk.Master" AutoEventWireup="true" CodeBehind="RiskUpdates.aspx.cs" Inherits="GUI.Pages.RiskUpdates" %>
<%@ Register Src="~/Controls/RiskNavigation.ascx" TagPrefix="uc" TagName="RiskNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:RiskNavigation ID="RiskNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Notes %>" /></h2>
    <p><asp:TextBox ID="txtUpdate" runat="server" TextMode="MultiLine" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="txtUpdate" Text="Required" Display="Dynamic" /></p>
    <p><telerik:RadAsyncUpload ID="radAsyncUpload" runat="server" /></p>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
    <asp:Repeater ID="rptUpdates" runat="server">
        <ItemTemplate>
            <div class="update">
                <b><%# HttpUtility.HtmlEncode(Eval("User.Name")) %></b> <%# Eval("DateCreated") %>
                <a href="#" updateId="<%# Eval("Id") %>" style="<%# (long)Eval("CreatedBy") == LoggedUser.Id ? "" : "display:none" %>" onclick="return deleteUpdate(this);">Delete</a>
                <div><%# HttpUtility.HtmlEncode(Eval("RiskUpdate1")) %></div>
                <div><%# Files((long)Eval("Id")) %></div>
            </div>
        </ItemTemplate>
    </asp:Repeater>
    <script type="text/javascript">
        // removes a note with its files through the page's web method DeleteUpdate
        function deleteUpdate(link) {
            if (!confirm('Delete this note?')) return false;
            var r = new XMLHttpRequest();
            r.open('POST', 'RiskUpdates.aspx/DeleteUpdate', true);
            r.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
            r.onload = function () { var d = JSON.parse(r.responseText).d; if (d && d.Passed) link.parentNode.parentNode.removeChild(link.parentNode); };
            r.send(JSON.stringify({ updateId: link.getAttribute('updateId') }));
            return false;
        }
    </script>
</asp:Content>
