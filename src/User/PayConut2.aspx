<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PayConut2.aspx.cs" Inherits="WebPay.User.PayConut2" %>
<html><head><meta charset="utf-8" /><title>充值方式笔数</title></head>
<body style="font-size:12px">
<form id="form2" runat="server">
<p>日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> 至 <asp:TextBox ID="txtEndtime" runat="server" Width="90" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<%=_data %>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>充值方式</th><th>笔数</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><tr><td><%#Eval("payname") %></td><td><%#Eval("Counts") %></td></tr></ItemTemplate></asp:Repeater>
</table>
</form>
</body></html>
