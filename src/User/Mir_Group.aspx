<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.Mir_Group" %>
<html><head><title>分区分组</title></head>
<body>
<form id="form1" runat="server">
<a href="Mir_GroupEdit.aspx">添加分组</a> <a href="MirDivisionManage.aspx">分区管理</a>
<table border="1">
<tr><th>编号</th><th>分组名称</th><th>网站名称</th><th>网址</th><th>添加时间</th><th>操作</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%# Eval("G_ID") %></td><td><%# Eval("G_Name") %></td><td><%# Eval("G_WebName") %></td><td><%# Eval("G_Url") %></td><td><%# Eval("G_AddTime") %></td>
<td><a href="Mir_GroupEdit.aspx?gid=<%# Eval("G_ID") %>">修改</a> <a href="Mir_Group.aspx?action=del&amp;gid=<%# Eval("G_ID") %>" onclick="return confirm('确定删除该分组？')">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
</form>
</body></html>
