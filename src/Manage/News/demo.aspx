<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="demo.aspx.cs" Inherits="WebPay.Manage.News.demo" %>
<html><head><title>编辑器演示</title></head>
<body><form id="form1" runat="server">
<asp:Label ID="Label1" runat="server" /><textarea id="content1" runat="server" cols="80" rows="15"></textarea><br />
<asp:Button ID="Button1" runat="server" Text="提交" />
</form></body></html>
