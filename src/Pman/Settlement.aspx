<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Settlement.aspx.cs" Inherits="WebPay.Pman.Settlement" %>
<html><head><meta charset="utf-8" /><title>结算费率</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>充值方式</th><th>我的费率</th><th>商户基础费率</th><%=getpricenanme() %></tr>
<tr><td>网银</td><td><span id="price_100" runat="server"></span></td><td id="gmprice_100"></td><%=getpricepric(100) %></tr>
<tr><td>支付宝</td><td><span id="price_101" runat="server"></span></td><td id="gmprice_101"></td><%=getpricepric(101) %></tr>
<tr><td>财付通</td><td><span id="price_102" runat="server"></span></td><td id="gmprice_102"></td><%=getpricepric(102) %></tr>
<tr><td>神州行</td><td><span id="price_103" runat="server"></span></td><td id="gmprice_103"></td><%=getpricepric(103) %></tr>
<tr><td>联通卡</td><td><span id="price_104" runat="server"></span></td><td id="gmprice_104"></td><%=getpricepric(104) %></tr>
<tr><td>电信卡</td><td><span id="price_105" runat="server"></span></td><td id="gmprice_105"></td><%=getpricepric(105) %></tr>
<tr><td>骏网一卡通</td><td><span id="price_106" runat="server"></span></td><td id="gmprice_106"></td><%=getpricepric(106) %></tr>
<tr><td>盛大卡</td><td><span id="price_107" runat="server"></span></td><td id="gmprice_107"></td><%=getpricepric(107) %></tr>
<tr><td>征途卡</td><td><span id="price_108" runat="server"></span></td><td id="gmprice_108"></td><%=getpricepric(108) %></tr>
<tr><td>Q币卡</td><td><span id="price_109" runat="server"></span></td><td id="gmprice_109"></td><%=getpricepric(109) %></tr>
<tr><td>久游卡</td><td><span id="price_110" runat="server"></span></td><td id="gmprice_110"></td><%=getpricepric(110) %></tr>
<tr><td>网易卡</td><td><span id="price_111" runat="server"></span></td><td id="gmprice_111"></td><%=getpricepric(111) %></tr>
<tr><td>完美卡</td><td><span id="price_112" runat="server"></span></td><td id="gmprice_112"></td><%=getpricepric(112) %></tr>
<tr><td>搜狐卡</td><td><span id="price_113" runat="server"></span></td><td id="gmprice_113"></td><%=getpricepric(113) %></tr>
<tr><td>纵游卡</td><td><span id="price_114" runat="server"></span></td><td id="gmprice_114"></td><%=getpricepric(114) %></tr>
<tr><td>短信</td><td><span id="price_300" runat="server"></span></td><td id="gmprice_300"></td><%=getpricepric(300) %></tr>
</table>
</form>
<script type="text/javascript"><%=_js %></script>
</body></html>
