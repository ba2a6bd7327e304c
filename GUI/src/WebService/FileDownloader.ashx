<%@ WebHandler Language="C#" CodeBehind="FileDownloader.ashx.cs" Class="GUI.WebService.FileDownloader" %>
