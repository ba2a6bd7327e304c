<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MessageNotification.aspx.cs" Inherits="GUI.Pages.MessageNotification" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Message</title>
    <link rel="stylesheet" href="~/Styles/site.css" />
</head>
<body>
    <form id="form1" runat="server">
        <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
        <asp:Panel ID="pnlShort" runat="server" Visible="false" CssClass="message">
            <h2><a id="lnkTitle" runat="server"><asp:Literal ID="ltrTitle" runat="server" /></a></h2>
            <p><asp:Literal ID="Literal4" runat="server" Text="Message" />: <asp:Literal ID="ltrBody" runat="server" /></p>
            <p><asp:Literal ID="Literal1" runat="server" Text="Date" />: <asp:Literal ID="ltrDate" runat="server" /></p>
        </asp:Panel>
        <asp:Panel ID="pnlDetailed" runat="server" Visible="false" CssClass="message">
            <asp:Literal ID="ltrDetailedContent" runat="server" />
        </asp:Panel>
    </form>
</body>
</html>
