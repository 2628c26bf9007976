<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CPSCount.aspx.cs" Inherits="WebPay.Manage.CPSCount" %>
<%@ Register TagPrefix="cc1" Namespace="OKXR.Common.SpliterBox" Assembly="WebPay" %>
<html><head><title>订单查询</title></head>
<body><form id="form1" runat="server">
<a href="CPSCount.aspx?status=0">全部</a> <a href="CPSCount.aspx?status=2">成功</a> <a href="CPSCount.aspx?status=3">已扣量</a><br />
商户ID：<asp:TextBox ID="txtgmid" runat="server" /> 推广ID：<asp:TextBox ID="txtproid" runat="server" /> 分区ID：<asp:TextBox ID="txtmdid" runat="server" />
方式：<asp:DropDownList ID="ddlpayType" runat="server" /> 帐号：<asp:TextBox ID="txtusername" runat="server" /><br />
<asp:DropDownList ID="ddlorwhere" runat="server"><asp:ListItem Value="0">订单号</asp:ListItem><asp:ListItem Value="okxrorderid">平台订单号</asp:ListItem><asp:ListItem Value="outorderid">外部订单号</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtorderid" runat="server" />
日期：<asp:TextBox ID="StimeBox" runat="server" />-<asp:TextBox ID="EtimeBox" runat="server" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
<div id="divmoney" runat="server">总金额：<%= TotalMoney %> 实收：<%= TotalMoney2 %> <span id="spangmmoney" runat="server">商户所得：<%= TotalMoney3 %></span> 推广提成：<%= TotalMoney4 %> 昨日推广提成：<%= TotalMoney5 %></div>
<table border="1"><tr><td>订单号</td><td>商户</td><td>帐号</td><td>分区</td><td>方式</td><td>金额</td><td>状态</td><td>完成时间</td><td>平台所得</td><%= tdcaozuo %><td>活动时间</td></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><tr><td><%# Eval("OkxrOrderId") %></td><td><%# Eval("UserId") %></td><td><%# Eval("UserName") %></td><td><%# Eval("MD_Name") %></td><td><%# Eval("payname") %></td><td><%# Eval("Amount") %></td><td><%# Eval("stuasname") %></td><td><%# Eval("CompleteTime") %></td><td><%# Eval("pintaimoney") %></td><%# tdcaozuo == "" ? "" : "<td>" + Eval("koutxt") + "</td>" %><td><%# Eval("usertime") %></td></tr></ItemTemplate></asp:Repeater>
</table>
<cc1:PBox ID="PBox1" runat="server" OnClick="Spliter_Click" />
</form></body></html>
