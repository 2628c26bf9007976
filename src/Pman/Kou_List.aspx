<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="KouList.aspx.cs" Inherits="WebPay.Pman.KouList" %>
<html><head><meta charset="utf-8" /><title>扣量</title></head>
<body><form id="form1" runat="server"></form></body></html>
