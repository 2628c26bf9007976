<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="user_pay.aspx.cs" Inherits="WebPay.User.PayLog" %>
<%@ Register TagPrefix="cc1" Namespace="OKXR.Common.SpliterBox" Assembly="WebPay" %>
<html><head><meta charset="utf-8" /><title>提现记录</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>序号</th><th>申请金额</th><th>税费</th><th>手续费</th><th>实付金额</th><th>申请时间</th><th>处理时间</th><th>状态</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%#Eval("RW") %></td><td><%#Eval("Money") %></td><td><%#Eval("Tax") %></td><td><%#Eval("Charges") %></td><td><%#Eval("paymoney") %></td><td><%#Eval("AddTime") %></td><td><%#Eval("PayTime") %></td><td><%#Eval("StatusName") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<cc1:PBox ID="PBox1" runat="server" OnClick="Spliter_Click" />
<p>提现总额：<%=allmoney.ToString("f2") %> 元　当前余额：<%=mymoney %>　最低提现：<%=minmoney %> 元</p>
</form>
</body></html>
