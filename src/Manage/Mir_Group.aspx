<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Mir_Group.aspx.cs" Inherits="WebPay.Manage.Mir_Group" %>
<html><head><title>区组</title></head>
<body><form id="form1" runat="server">
<table border="1"><tr><th>编号</th><th>区组名称</th><th>网站名称</th><th>网址</th><th>商户ID</th><th>添加时间</th><th>充值地址</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%# Eval("G_ID") %></td><td><%# Eval("G_Name") %></td><td><%# Eval("G_WebName") %></td><td><%# Eval("G_Url") %></td><td><%# Eval("Uid") %></td><td><%# Eval("G_AddTime") %></td><td><a href="<%# _url %>/?gid=<%# Eval("G_ID") %>" target="_blank"><%# _url %>/?gid=<%# Eval("G_ID") %></a></td></tr>
</ItemTemplate></asp:Repeater></table>
</form></body></html>
