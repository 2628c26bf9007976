<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SetCahce.aspx.cs" Inherits="WebPay.Manage.SetCahce" %>
<html><head><title>缓存</title></head>
<body><form id="form1" runat="server">
缓存项数：<asp:Label ID="CacheCountLabel" runat="server" /> <asp:Button ID="Button1" runat="server" Text="清除缓存" OnClick="Button1_Click" />
<asp:Label ID="Label1" runat="server" />
</form></body></html>
