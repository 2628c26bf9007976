<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PayConut3.aspx.cs" Inherits="WebPay.User.PayConut3" %>
<html><head><meta charset="utf-8" /><title>充值方式金额</title></head>
<body style="font-size:12px">
<form id="form2" runat="server">
<p>日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> 至 <asp:TextBox ID="txtEndtime" runat="server" Width="90" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<%=_data %>
</form>
</body></html>
