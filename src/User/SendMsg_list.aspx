<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.SendMsg_list" %>
<%@ Register TagPrefix="cc1" Namespace="OKXR.Common.SpliterBox" Assembly="WebPay" %>
<html><head><meta charset="utf-8" /><title>发送记录</title></head>
<body>
<form id="form1" runat="server">
<p><asp:DropDownList ID="ChannelList" runat="server" /> 日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> 至 <asp:TextBox ID="EtimeBox" runat="server" Width="90" />
<asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>玩家</th><th>分区</th><th>金额</th><th>充值方式</th><th>发送内容</th><th>时间</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><tr><td><%#Eval("UserName") %></td><td><%#Eval("MD_Name") %></td><td><%#Eval("Money") %></td><td><%#Eval("PayType") %></td><td><%#Server.HtmlEncode(Eval("Msg").ToString()) %></td><td><%#Eval("SendTime") %></td></tr></ItemTemplate></asp:Repeater>
</table>
<cc1:PBox ID="PBox1" runat="server" PageSize="40" OnClick="Spliter_Click" />
</form>
</body></html>
