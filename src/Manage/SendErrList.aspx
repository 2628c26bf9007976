<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SendErrList.aspx.cs" Inherits="WebPay.Manage.SendErrList" %>
<html><head><title>发送失败</title></head>
<body><form id="form1" runat="server">
日期：<asp:TextBox ID="StimeBox" runat="server" />-<asp:TextBox ID="EtimeBox" runat="server" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
<table border="1"><tr><td>编号</td><td>帐号</td><td>分区</td><td>方式</td><td>商户</td><td>金额</td><td>时间</td><td>操作</td></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><tr><td><%# Eval("ID") %></td><td><%# Eval("UserName") %></td><td><%# Eval("MD_Name") %></td><td><%# Eval("payname") %></td><td><%# Eval("GM_ID") %></td><td><%# Eval("Money") %></td><td><%# Eval("SendTime") %></td><td><a href="SendErrList.aspx?action=send&amp;id=<%# Eval("ID") %>">补发</a> <a onclick="return confirm('确定删除？')" href="SendErrList.aspx?action=del&amp;id=<%# Eval("ID") %>">删除</a></td></tr></ItemTemplate></asp:Repeater>
</table>
</form></body></html>
