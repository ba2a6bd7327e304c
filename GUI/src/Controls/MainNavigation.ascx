<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MainNavigation.ascx.cs" Inherits="GUI.Controls.MainNavigation" %>
<%@ Register Src="~/Controls/MainNavigationTwoLevel.ascx" TagPrefix="uc" TagName="MainNavigationTwoLevel" %>
<uc:MainNavigationTwoLevel ID="MainNavigationTwoLevel" runat="server" />
