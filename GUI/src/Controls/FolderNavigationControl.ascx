<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="FolderNavigationControl.ascx.cs" Inherits="GUI.Controls.FolderNavigationControl" %>
<telerik:RadTreeView ID="rtvFolders" runat="server" CssClass="folders" />
<telerik:RadTextBox ID="rtbFolder" runat="server" Visible="false" />
<script type="text/javascript">
    // a folder node opens the folder's messages (node value = folder id)
    document.getElementById('<%= rtvFolders.ClientID %>').onclick = function (e) {
        var value = e.target.getAttribute('data-value');
        if (value) location.href = '<%= ResolveUrl("~/Pages/Messages.aspx") %>?fId=' + value;
    };
</script>
