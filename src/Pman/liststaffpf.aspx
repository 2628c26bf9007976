<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="liststaffpf.aspx.cs" Inherits="WebPay.Pman.ListStaffpf" %>
<html><head><meta charset="utf-8" /><title>提成报表</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> 至 <asp:TextBox ID="EtimeBox" runat="server" Width="90" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>订单数</th><th>充值总额</th><th>提成</th><th>扣量所得</th><th>提成合计</th><th>扣量商户金额</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%#Eval("counts") %></td><td><%#Eval("amount","{0:f2}") %></td><td><%#Eval("tmoney","{0:f2}") %></td><td><%#Eval("koumoney") %></td><td><%#Eval("protimoney") %></td><td><%#Eval("koumoneyall") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
</form>
</body></html>
