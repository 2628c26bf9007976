<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserList.aspx.cs" Inherits="WebPay.Manage.User.UserList" %>
<%@ Register TagPrefix="cc1" Namespace="OKXR.Common.SpliterBox" Assembly="WebPay" %>
<html><head><title>商户列表</title></head>
<body><form id="form1" runat="server">
状态：<asp:DropDownList ID="StatusList" runat="server">
<asp:ListItem Value="999">—不限—</asp:ListItem><asp:ListItem Value="0">待审核</asp:ListItem><asp:ListItem Value="1">正常</asp:ListItem><asp:ListItem Value="2">锁定</asp:ListItem>
</asp:DropDownList>
<asp:DropDownList ID="SeachType" runat="server">
<asp:ListItem Value="999">—请选择—</asp:ListItem><asp:ListItem Value="Uid">商户ID</asp:ListItem><asp:ListItem Value="UserName">用户名</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="KeyWordBox" runat="server" /> <asp:Button ID="Button2" runat="server" Text="搜索" OnClick="Button1_Click" />
未支付总额：<%=wzfmoney %> 已支付总额：<%=yzfmoney %>
<table border="1"><tr><th>ID</th><th>用户名</th><th>收款人</th><th><a href="?action=moneyorderby">余额</a></th><th>等级</th><th>组</th><th>状态</th><th>操作</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%#Eval("ID") %></td><td><a href="View.aspx?ID=<%#Eval("ID") %>"><%#Eval("UserName") %></a></td><td><%#Eval("PayeeName") %></td><td><%#Eval("Money") %></td><td><a href="../ViewPrice.aspx?Pri_Type=<%#Eval("Member_Type") %>"><%#Eval("Mername") %></a></td><td><%#Eval("GroupText") %></td><td><%#Eval("StatusText") %></td><td><%#Eval("Mystr") %> <%#Eval("agstr") %></td></tr>
</ItemTemplate></asp:Repeater></table>
<cc1:PBox ID="PBox1" runat="server" OnClick="Spliter_Click" />
</form></body></html>
