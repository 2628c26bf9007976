<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pro_regcode.aspx.cs" Inherits="WebPay.Pman.Pro_regcode" %>
<html><head><meta charset="utf-8" /><title>推广链接</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>您的商户注册链接：</p>
<p><input type="text" size="80" readonly="readonly" value="<%=code %>" /></p>
</form>
</body></html>
