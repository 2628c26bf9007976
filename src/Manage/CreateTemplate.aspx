<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CreateTemplate.aspx.cs" Inherits="WebPay.Manage.CreateTemplate" %>
<html><head><title>下载模板</title></head>
<body><form id="form1" runat="server">
模板压缩包地址：<asp:TextBox ID="txtUrl" runat="server" Columns="60" /> <asp:Button ID="btnDownload" runat="server" Text="下载并解压" OnClick="btnDownload_Click" />
</form></body></html>
