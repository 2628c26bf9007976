<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="C.aspx.cs" Inherits="WebPay.Pman.C" %>
<html><head><meta charset="utf-8" /><title>C</title></head>
<body><form id="form1" runat="server"><asp:Label ID="Label1" runat="server" /><asp:Button ID="Button1" runat="server" Text="发送" OnClick="Button1_Click" /></form></body></html>
