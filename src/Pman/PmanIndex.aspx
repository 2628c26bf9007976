<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PmanIndex.aspx.cs" Inherits="WebPay.Pman.PmanIndex" %>
<html><head><meta charset="utf-8" /><title>推广员首页</title></head>
<body style="font-size:12px">
<p>收款人：<%=username %>　会员类型：<%=membertype %>　积分：<%=jifen %></p>
<p>帐户余额：<%=usermoney %> 元　正在提现：<%=timoney %> 元　今日收入：<%=daymoney %> 元</p>
<p>下属商户：<%=PmanUserCount %> 个　补发失败：<%=sendcount %> 条　昨日商户充值：<%=YesterdayCount.ToString("f2") %> 元　今日商户充值：<%=todayCount.ToString("f2") %> 元</p>
<p>推广站点：<%=domainname %>（<%=domain %>）</p>
<h4>公告</h4>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<p><a href="/ReadNews.aspx?newsid=<%#Eval("newsid") %>" target="_blank"><%#Eval("newstitle") %></a> <%#Eval("AddTime", "{0:yyyy-MM-dd}") %></p>
</ItemTemplate></asp:Repeater>
<h4>今日商户最新订单</h4>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>订单号</th><th>商户ID</th><th>分区</th><th>玩家</th><th>充值方式</th><th>金额</th><th>商户所得</th><th>完成时间</th></tr>
<asp:Repeater ID="Repeater2" runat="server"><ItemTemplate>
<tr><td><%#Eval("OkxrOrderId") %></td><td><%#Eval("UserId") %></td><td><%#Eval("MD_Name") %></td><td><%#Eval("UserName") %></td><td><%#Eval("payname") %></td><td><%#Eval("Amount") %></td><td><%#Eval("gmmoney") %></td><td><%#Eval("CompleteTime") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
</body></html>
