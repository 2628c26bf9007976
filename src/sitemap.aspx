<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sitemap.aspx.cs" Inherits="WebPay.sitemap" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>网站地图 - <%= webname %></title></head>
<body>
<h1><img src="<%= weblogo %>" alt="<%= webname %>" /> <%= webname %></h1>
<p>网址：<a href="http://<%= weburl %>/">http://<%= weburl %>/</a></p>
<ul>
<li><a href="/Default.aspx">首页</a></li><li><a href="/News_List.aspx?ID=3">新闻动态</a></li><li><a href="/help.aspx">帮助中心</a></li>
<li><a href="/Settlement.aspx">结算费率</a></li><li><a href="/OrderSearch.aspx">订单查询</a></li><li><a href="/Issue.aspx">常见问题</a></li>
<li><a href="/dranelia/Default.aspx">关于我们</a></li><li><a href="/dranelia/contact.aspx">联系我们</a></li><li><a href="/rssmap.aspx">RSS</a></li>
</ul>
</body>
</html>
