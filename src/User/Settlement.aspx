<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Settlement.aspx.cs" Inherits="WebPay.User.Settlement" %>
<html><head><meta charset="utf-8" /><title>结算费率</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>充值方式</th><th>结算比例</th></tr>
<tr><td>网银</td><td><span id="price_100" runat="server"></span></td></tr>
<tr><td>支付宝</td><td><span id="price_101" runat="server"></span></td></tr>
<tr><td>财付通</td><td><span id="price_102" runat="server"></span></td></tr>
<tr><td>神州行</td><td><span id="price_103" runat="server"></span></td></tr>
<tr><td>联通卡</td><td><span id="price_104" runat="server"></span></td></tr>
<tr><td>电信卡</td><td><span id="price_105" runat="server"></span></td></tr>
<tr><td>骏网一卡通</td><td><span id="price_106" runat="server"></span></td></tr>
<tr><td>盛大卡</td><td><span id="price_107" runat="server"></span></td></tr>
<tr><td>征途卡</td><td><span id="price_108" runat="server"></span></td></tr>
<tr><td>Q币卡</td><td><span id="price_109" runat="server"></span></td></tr>
<tr><td>久游卡</td><td><span id="price_110" runat="server"></span></td></tr>
<tr><td>网易卡</td><td><span id="price_111" runat="server"></span></td></tr>
<tr><td>完美卡</td><td><span id="price_112" runat="server"></span></td></tr>
<tr><td>搜狐卡</td><td><span id="price_113" runat="server"></span></td></tr>
<tr><td>纵游卡</td><td><span id="price_114" runat="server"></span></td></tr>
<tr><td>短信</td><td><span id="price_300" runat="server"></span></td></tr>
</table>
</form>
<script type="text/javascript"><%=_js %></script>
</body></html>
