<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserList.aspx.cs" Inherits="WebPay.Pman.UserList" %>
<%@ Register TagPrefix="cc1" Namespace="OKXR.Common.SpliterBox" Assembly="WebPay" %>
<html><head><meta charset="utf-8" /><title>下属商户</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>状态：<asp:DropDownList ID="StatusList" runat="server">
<asp:ListItem Value="999">全部</asp:ListItem><asp:ListItem Value="0">待审核</asp:ListItem><asp:ListItem Value="1">正常</asp:ListItem><asp:ListItem Value="2">锁定</asp:ListItem>
</asp:DropDownList>
<asp:DropDownList ID="SeachType" runat="server">
<asp:ListItem Value="999">不限</asp:ListItem><asp:ListItem Value="Uid">商户ID</asp:ListItem><asp:ListItem Value="UserName">用户名</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="KeyWordBox" runat="server" />
<asp:Button ID="Button2" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>ID</th><th>用户名</th><th>QQ</th><th>电话</th><th>余额</th><th>注册时间</th><th>状态</th><th>操作</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%#Eval("ID") %></td><td><%#Eval("UserName") %></td><td><%#Eval("QQ") %></td><td><%#Eval("Tel") %></td><td><%#Eval("Money") %></td><td><%#Eval("RegTime") %></td><td><%#Eval("StatusText") %></td>
<td><a href="ViewUser.aspx?ID=<%#Eval("ID") %>">查看</a> <%#Eval("Mystr") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<cc1:PBox ID="PBox1" runat="server" OnClick="Spliter_Click" />
</form>
</body></html>
