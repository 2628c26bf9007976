<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Index2.aspx.cs" Inherits="WebPay.User.Index2" %>
<html><head><meta charset="utf-8" /><title>今日概况</title></head>
<body style="font-size:12px">
<p>收款人：<%=username %>　会员类型：<%=membertype %></p>
<p>帐户余额：<%=usermoney %> 元　正在提现：<%=timoney %> 元　今日收入：<%=daymoney %> 元　积分：<%=jifen %></p>
<p>补发失败订单：<a href="SendErrList.aspx"><%=sendcount %></a> 笔</p>
<h4>公告</h4>
<ul>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><li><a href="ReadNews.aspx?newsid=<%#Eval("newsid") %>"><%#Eval("newstitle") %></a> <%#Eval("AddTime","{0:yyyy-MM-dd}") %></li></ItemTemplate></asp:Repeater>
</ul>
<h4>今日订单</h4>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>订单号</th><th>玩家</th><th>分区</th><th>充值方式</th><th>金额</th><th>费率</th><th>收入</th><th>时间</th></tr>
<asp:Repeater ID="Repeater2" runat="server"><ItemTemplate><tr><td><%#Eval("OutOrderId") %></td><td><%#Eval("UserName") %></td><td><%#Eval("MD_Name") %></td><td><%#Eval("payname") %></td><td><%#Eval("Amount") %></td><td><%#Eval("Pay_Price") %></td><td><%#Eval("gmmoney") %></td><td><%#Eval("CompleteTime") %></td></tr></ItemTemplate></asp:Repeater>
</table>
</body></html>
