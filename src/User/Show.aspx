<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Show.aspx.cs" Inherits="WebPay.User.Show" %>
<html><head><meta charset="utf-8" /><title></title></head>
<body style="margin:0"><div id="showPhoto" runat="server"></div></body></html>
