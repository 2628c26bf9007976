<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PayMoneyjilu.aspx.cs" Inherits="WebPay.Manage.PayMoneyjilu" %>
<%@ Register TagPrefix="cc1" Namespace="OKXR.Common.SpliterBox" Assembly="WebPay" %>
<html><head><title>提现记录</title></head>
<body><form id="form1" runat="server">
状态：<asp:DropDownList ID="StatusList" runat="server" />
<asp:DropDownList ID="SeachType" runat="server">
<asp:ListItem Value="999">—请选择—</asp:ListItem><asp:ListItem Value="UserName">用户名</asp:ListItem><asp:ListItem Value="Uid">商户ID</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="KeyWords" runat="server" />
支付时间：<asp:TextBox ID="StimeBox" runat="server" /> 至 <asp:TextBox ID="EtimeBox" runat="server" />
<asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /> 合计：<%=TotalMoney %>
<table border="1"><tr><th>编号</th><th>商户ID</th><th>用户名</th><th>收款人</th><th>帐号</th><th>金额</th><th>税费</th><th>手续费</th><th>申请时间</th><th>支付时间</th><th>状态</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%#Eval("ID") %></td><td><%#Eval("Uid") %></td><td><%#Eval("UserName") %></td><td><%#Eval("PayeeName") %></td><td><%#Eval("Account") %></td><td><%#Eval("Money") %></td><td><%#Eval("Tax") %></td><td><%#Eval("Charges") %></td><td><%#Eval("AddTime") %></td><td><%#Eval("PayTime") %></td><td><%#Eval("StatusText") %></td></tr>
</ItemTemplate></asp:Repeater></table>
<cc1:PBox ID="PBox1" runat="server" OnClick="Spliter_Click" />
</form></body></html>
