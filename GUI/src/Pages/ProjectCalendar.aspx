<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectCalendar.aspx.cs" Inherits="GUI.Pages.ProjectCalendar" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal2" runat="server" Text="Calendar" /></h2>
    <telerik:RadScheduler ID="calender" runat="server" OnAppointmentClick="calender_AppointmentClick" OnFormCreating="calender_FormCreating1" OnFormCreated="calender_FormCreated"
        OnAppointmentDataBound="calender_AppointmentDataBound" OnAppointmentInsert="calender_AppointmentInsert" OnAppointmentUpdate="calender_AppointmentUpdate"
        OnAppointmentDelete="calender_AppointmentDelete" OnAppointmentCancelingEdit="calender_AppointmentCancelingEdit" OnAppointmentCommand="calender_AppointmentCommand">
        <AdvancedEditTemplate>
            <h3><asp:Literal ID="ltrActivity" runat="server" /></h3>
            <p>Users:</p>
            <ul><asp:Repeater ID="rptUsers" runat="server" OnItemDataBound="rptUsers_OnItemDataBound">
                <ItemTemplate><li><asp:Literal ID="ltrUserName" runat="server" /></li></ItemTemplate>
            </asp:Repeater></ul>
            <asp:Button ID="btnClose" runat="server" CommandName="Cancel" Text="Close" CausesValidation="false" />
        </AdvancedEditTemplate>
    </telerik:RadScheduler>
</asp:Content>
