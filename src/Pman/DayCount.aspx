<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DayCount.aspx.cs" Inherits="WebPay.Pman.DayCount" %>
<html><head><meta charset="utf-8" /><title>每日统计</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> 至 <asp:TextBox ID="EtimeBox" runat="server" Width="90" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>商户ID</th><th>商户</th><th>充值金额</th><th>商户所得</th><th>我的提成</th></tr>
<asp:Repeater ID="GridView1" runat="server"><ItemTemplate><tr><td><%#Eval("ID") %></td><td><%#Eval("UserName") %></td><td><%#Eval("money","{0:f2}") %></td><td><%#Eval("gmmoney","{0:f2}") %></td><td><%#Eval("promoney","{0:f2}") %></td></tr></ItemTemplate></asp:Repeater>
</table>
</form>
</body></html>
