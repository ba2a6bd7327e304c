<%@ WebService Language="C#" CodeBehind="LoadEntities.cs" Class="GUI.WebService.LoadEntities" %>
