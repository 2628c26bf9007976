<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GameModelManage.aspx.cs" Inherits="WebPay.Manage.GameModelManage" %>
<html><head><title>游戏币映射</title></head>
<body><form id="myForm" runat="server">
<a href="Edit_GameModel.aspx">添加映射</a>
<table border="1"><tr><td>标识</td><td>游戏</td><td>数据库</td><td>表</td><td>状态</td><td>操作</td></tr>
<asp:Repeater ID="replist" runat="server"><ItemTemplate><tr><td><%# Eval("gamebs") %></td><td><%# Eval("gamename") %></td><td><%# Eval("dbname") %></td><td><%# Eval("tablename") %></td><td><%# Eval("taname") %></td><td><%# Eval("gsstatxt") %> <a href="Edit_GameModel.aspx?type=edit&amp;gamebs=<%# Eval("gamebs") %>">修改</a> <a onclick="return confirm('确定删除？')" href="Edit_GameModel.aspx?type=del&amp;gamebs=<%# Eval("gamebs") %>">删除</a></td></tr></ItemTemplate></asp:Repeater>
</table>
</form></body></html>
