<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.SendErrList" %>
<html><head><meta charset="utf-8" /><title>失败补发</title></head>
<body>
<form id="form1" runat="server">
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>编号</th><th>玩家</th><th>分区</th><th>充值方式</th><th>金额</th><th>时间</th><th>操作</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><tr><td><%#Eval("ID") %></td><td><%#Eval("UserName") %></td><td><%#Eval("MD_Name") %></td><td><%#Eval("payname") %></td><td><%#Eval("Money") %></td><td><%#Eval("SendTime") %></td>
<td><a href="SendErrList.aspx?action=send&amp;id=<%#Eval("ID") %>">补发</a> <a href="SendErrList.aspx?action=del&amp;id=<%#Eval("ID") %>" onclick="return confirm('确定删除？')">删除</a></td></tr></ItemTemplate></asp:Repeater>
</table>
</form>
</body></html>
