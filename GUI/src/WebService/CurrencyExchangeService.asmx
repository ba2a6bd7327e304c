<%@ WebService Language="C#" CodeBehind="CurrencyExchangeService.asmx.cs" Class="GUI.WebService.CurrencyExchangeService" %>
