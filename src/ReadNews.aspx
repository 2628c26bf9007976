<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReadNews.aspx.cs" Inherits="WebPay.ReadNews" %>
