<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GMDayCount.aspx.cs" Inherits="WebPay.Pman.GMDayCount" %>
<html><head><meta charset="utf-8" /><title>商户统计</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> 至 <asp:TextBox ID="EtimeBox" runat="server" Width="90" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>商户ID</th><th>商户</th><th>充值金额</th><th>商户所得</th></tr>
<asp:Repeater ID="GridView1" runat="server"><ItemTemplate><tr><td><%#Eval("ID") %></td><td><%#Eval("UserName") %></td><td><%#Eval("money","{0:f2}") %></td><td><%#Eval("gmmoney","{0:f2}") %></td></tr></ItemTemplate></asp:Repeater>
<tr><td>合计</td><td></td><td><asp:Label ID="lbmoney" runat="server" /></td><td></td></tr>
</table>
</form>
</body></html>
