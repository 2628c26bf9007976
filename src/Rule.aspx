<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Rule.aspx.cs" Inherits="WebPay.Rule" %>
<%@ Register Src="~/Controls/about_left.ascx" TagPrefix="uc" TagName="about_left" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>服务条款</title><link href="/template/1/style.css" rel="stylesheet" type="text/css" /></head>
<body>
<p id="nav"><a href="/Default.aspx">首页</a> <a href="/News_List.aspx?ID=3">新闻动态</a> <a href="/help.aspx">帮助中心</a> <a href="/OrderSearch.aspx">订单查询</a></p>
<uc:about_left runat="server" />
<div class="box"><h2>服务条款</h2>
<form id="form2" runat="server">
<p>一、商户须保证所接入游戏的合法性。</p>
<p>二、结算款按本平台公布的结算比例发放。</p>
</form>
</div>
</body>
</html>
