<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Logoup.aspx.cs" Inherits="WebPay.Manage.Logoup" %>
<html><head><title>上传Logo</title></head>
<body><form id="form1" runat="server">
域名：<asp:TextBox ID="txtDomain" runat="server" /><br />
Logo：<asp:FileUpload ID="FileUpload1" runat="server" /><br />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /> <asp:Label ID="lbpath" runat="server" />
</form></body></html>
