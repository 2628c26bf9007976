<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CPScount.aspx.cs" Inherits="WebPay.Pman.CPSCount" %>
<%@ Register TagPrefix="cc1" Namespace="OKXR.Common.SpliterBox" Assembly="WebPay" %>
<html><head><meta charset="utf-8" /><title>商户订单</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>商户ID：<asp:TextBox ID="txtgmid" runat="server" Width="60" /> 分区ID：<asp:TextBox ID="txtmdid" runat="server" Width="60" /> <asp:DropDownList ID="ddlpayType" runat="server" />
日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> 至 <asp:TextBox ID="EtimeBox" runat="server" Width="90" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<p>充值总额：<%=TotalMoney2 %>　推广提成：<%=TotalMoney3 %>　<span id="spangmmoney" runat="server">商户应收：<%=TotalMoney %></span></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>订单号</th><th>商户ID</th><th>分区</th><th>玩家</th><th>充值方式</th><th>金额</th><th>提成</th><th>状态</th><th>完成时间</th><%=tdhuodong %><%=tdcaozuo %></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%#Eval("OkxrOrderId") %></td><td><%#Eval("UserId") %></td><td><%#Eval("MD_Name") %></td><td><%#Eval("UserName") %></td><td><%#Eval("payname") %></td><td><%#Eval("Amount") %></td><td><%#Eval("Pro_money") %></td><td><%#Eval("stuasname") %></td><td><%#Eval("CompleteTime") %></td><%#tdhuodong == "" ? "" : "<td>" + Eval("usertime") + "</td>" %><%#tdcaozuo == "" ? "" : "<td>" + Eval("koutxt") + "</td>" %></tr>
</ItemTemplate></asp:Repeater>
</table>
<cc1:PBox ID="PBox1" runat="server" PageSize="15" OnClick="Spliter_Click" />
</form>
</body></html>
