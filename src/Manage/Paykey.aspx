<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Paykey.aspx.cs" Inherits="WebPay.Manage.Paykey" %>
<html><head><title>网站授权</title></head>
<body>
<form id="Form1" runat="server">
授权码：<asp:TextBox ID="txtkey" runat="server" TextMode="MultiLine" Columns="60" Rows="4" /><br />
<asp:Button ID="btnkey" runat="server" Text="提交" OnClick="btnkey_Click" /> <asp:Label ID="Label1" runat="server" ForeColor="Red" />
</form>
</body></html>
