<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GroupConut.aspx.cs" Inherits="WebPay.Pman.GroupConut" %>
<html><head><meta charset="utf-8" /><title>分组统计</title></head>
<body style="font-size:12px">
<form id="form2" runat="server">
<p>日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> 至 <asp:TextBox ID="txtEndDate" runat="server" Width="90" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<%=_data %>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>分组</th><th>提成（元）</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><tr><td><%#Eval("G_Name") %></td><td><%#Eval("UM","{0:f2}") %></td></tr></ItemTemplate></asp:Repeater>
<tr><td>合计</td><td><%=chumoney.ToString("f2") %></td></tr>
</table>
</form>
</body></html>
