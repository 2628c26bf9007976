<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="News_List.aspx.cs" Inherits="WebPay.News_List" %>
