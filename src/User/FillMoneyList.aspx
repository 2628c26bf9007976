<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FillMoneyList.aspx.cs" Inherits="WebPay.User.FillMoneyList" %>
<%@ Register TagPrefix="cc1" Namespace="OKXR.Common.SpliterBox" Assembly="WebPay" %>
<html><head><meta charset="utf-8" /><title>充值记录</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>玩家帐号：<asp:TextBox ID="txtusername" runat="server" Width="100" /> <asp:DropDownList ID="ddlMdlist" runat="server" /> <asp:DropDownList ID="ddlpayType" runat="server" />
日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> 至 <asp:TextBox ID="EtimeBox" runat="server" Width="90" />
<asp:DropDownList ID="ddlorwhere" runat="server" Visible="false" /><asp:TextBox ID="txtorderid" runat="server" Visible="false" />
<asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>订单号</th><th>玩家</th><th>分区</th><th>充值方式</th><th>金额</th><th>费率</th><th>收入</th><th>时间</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><tr><td><%#Eval("OutOrderId") %></td><td><%#Eval("UserName") %></td><td><%#Eval("MD_Name") %></td><td><%#Eval("payname") %></td><td><%#Eval("Amount") %></td><td><%#Eval("Pay_Price") %></td><td><%#Eval("gmmoney") %></td><td><%#Eval("CompleteTime") %></td></tr></ItemTemplate></asp:Repeater>
</table>
<cc1:PBox ID="PBox1" runat="server" OnClick="Spliter_Click" />
<p>实付总额：<span id="total2"><%=TotalMoney2 %></span>　代理收入：<span id="total"><%=TotalMoney %></span></p>
</form>
</body></html>
