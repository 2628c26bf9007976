<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Mir_DayCount.aspx.cs" Inherits="WebPay.Pman.Mir_DayCount" %>
<html><head><meta charset="utf-8" /><title>分区统计</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>商户ID：<asp:TextBox ID="gmid" runat="server" Width="60" /> 日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> 至 <asp:TextBox ID="EtimeBox" runat="server" Width="90" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>分区</th><th>充值金额（元）</th><th>商户所得（元）</th><th>比例</th></tr>
<asp:Repeater ID="replist" runat="server"><ItemTemplate><tr><td><%#Eval("MD_Name") %></td><td><%#Eval("money","{0:f2}") %></td><td><%#Eval("gmmoney","{0:f2}") %></td><td><%#Eval("Bili") %></td></tr></ItemTemplate></asp:Repeater>
<tr><td>合计</td><td><asp:Label ID="lbmoney" runat="server" /></td><td><asp:Label ID="lbchumoney" runat="server" /></td><td></td></tr>
</table>
</form>
</body></html>
