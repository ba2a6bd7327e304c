<%@ Page Title="Messages" Language="C#" MasterPageFile="~/Messages.Master" AutoEventWireup="true" CodeBehind="Messages.aspx.cs" Inherits="GUI.Pages.Messages" %>
<%@ Register Src="~/Controls/FolderNavigationControl.ascx" TagPrefix="uc" TagName="FolderNavigationControl" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:FolderNavigationControl ID="FolderNavigationControl" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <p><asp:HyperLink ID="lnkNew" runat="server" NavigateUrl="~/Pages/MessageNew.aspx?action=new" Text="New message" /></p>
    <telerik:RadGrid ID="grdMessages" runat="server" OnNeedDataSource="grdMessages_NeedDataSource" OnItemCommand="grdMessages_ItemCommand">
        <MasterTableView DataKeyNames="Id,MessageUserId" NoMasterRecordsText="No messages.">
            <Columns>
                <telerik:GridBoundColumn DataField="FromUser" HeaderText="From" />
                <telerik:GridBoundColumn DataField="ToUserName" HeaderText="To" />
                <telerik:GridHyperLinkColumn DataTextField="Title" DataNavigateUrlFields="MessageUserId" DataNavigateUrlFormatString="MessageNotification.aspx?MessageUserId={0}" HeaderText="Subject" Target="_blank" UniqueName="TitleColumn" />
                <telerik:GridBoundColumn DataField="DateSendReceived" HeaderText="Date" />
                <telerik:GridCheckBoxColumn DataField="IsRead" HeaderText="Read" />
                <telerik:GridButtonColumn CommandName="Reply" Text="Reply" UniqueName="ReplyColumn" />
                <telerik:GridButtonColumn CommandName="ReplyAll" Text="Reply all" UniqueName="ReplyAllColumn" />
                <telerik:GridButtonColumn CommandName="Forward" Text="Forward" UniqueName="ForwardColumn" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete the message?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
