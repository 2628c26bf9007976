<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.game.ZxEdit" %>
<html><head><title>诛仙分区</title></head>
<body><form id="form1" runat="server"></form></body></html>
