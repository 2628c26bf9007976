<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserPayTop.aspx.cs" Inherits="WebPay.User.UserPayTop" %>
<html><head><meta charset="utf-8" /><title>玩家排行</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> 至 <asp:TextBox ID="EtimeBox" runat="server" Width="90" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>名次</th><th>玩家帐号</th><th>充值次数</th><th>充值金额（元）</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><tr><td><%#Container.ItemIndex+1 %></td><td><%#Eval("UserName") %></td><td><%#Eval("Counts") %></td><td><%#Eval("UM","{0:f2}") %></td></tr></ItemTemplate></asp:Repeater>
</table>
</form>
</body></html>
