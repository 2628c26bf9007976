<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Index.aspx.cs" Inherits="WebPay.User.Index" %>
<html><head><meta charset="utf-8" /><title>会员首页</title></head>
<body style="font-size:12px">
<p>帐户余额：<%=usermoney %> 元　正在提现：<%=timoney %> 元　今日收入：<%=daymoney %> 元　积分：<%=jifen %></p>
<p>补发失败订单：<a href="SendErrList.aspx"><%=sendcount %></a> 笔</p>
<h4>公告</h4>
<ul>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><li><a href="ReadNews.aspx?newsid=<%#Eval("newsid") %>"><%#Eval("newstitle") %></a> <%#Eval("AddTime","{0:yyyy-MM-dd}") %></li></ItemTemplate></asp:Repeater>
</ul>
</body></html>
