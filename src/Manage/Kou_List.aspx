<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Kou_List.aspx.cs" Inherits="WebPay.Manage.Kou_List" %>
<%@ Register TagPrefix="cc1" Namespace="OKXR.Common.SpliterBox" Assembly="WebPay" %>
<html><head><title>扣量列表</title></head>
<body><form id="form1" runat="server">
商户ID：<asp:TextBox ID="txtgmid" runat="server" /> 分区ID：<asp:TextBox ID="txtmdid" runat="server" /> 方式：<asp:DropDownList ID="ddlpayType" runat="server" />
日期：<asp:TextBox ID="StimeBox" runat="server" />-<asp:TextBox ID="EtimeBox" runat="server" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
<div id="divmoney" runat="server">扣量金额：<%= TotalMoney %></div>
<table border="1"><tr><td>订单号</td><td>商户</td><td>帐号</td><td>分区</td><td>方式</td><td>金额</td><td>状态</td><td>完成时间</td><td>操作</td></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><tr><td><%# Eval("OkxrOrderId") %></td><td><%# Eval("UserId") %></td><td><%# Eval("UserName") %></td><td><%# Eval("MD_Name") %></td><td><%# Eval("payname") %></td><td><%# Eval("Amount") %></td><td><%# Eval("stuasname") %></td><td><%# Eval("CompleteTime") %></td><td><a onclick="return confirm('是否确定退还？')" href="Kou_List.aspx?action=huan&amp;okxrorderid=<%# Eval("OkxrOrderId") %>">还</a></td></tr></ItemTemplate></asp:Repeater>
</table>
<cc1:PBox ID="PBox1" runat="server" OnClick="Spliter_Click" />
</form></body></html>
