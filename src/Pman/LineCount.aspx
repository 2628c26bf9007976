<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LineCount.aspx.cs" Inherits="WebPay.Pman.LineConut" %>
<html><head><meta charset="utf-8" /><title>时段统计</title></head>
<body style="font-size:12px">
<form id="form2" runat="server">
<p>日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<p>数据：[<%=_data %>]　最高：<%=_max %> 元</p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>时段</th><th>提成（元）</th></tr>
<asp:Repeater ID="replist" runat="server"><ItemTemplate><tr><td><%#Eval("Hours") %>时</td><td><%#Eval("Count") %></td></tr></ItemTemplate></asp:Repeater>
<tr><td>合计</td><td><%=_mytotal %></td></tr>
</table>
</form>
</body></html>
