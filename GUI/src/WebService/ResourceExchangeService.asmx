<%@ WebService Language="C#" CodeBehind="ResourceExchangeService.cs" Class="GUI.WebService.ResourceExchangeService" %>
