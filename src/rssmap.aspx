<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="rssmap.aspx.cs" Inherits="WebPay.rssmap" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>RSS订阅 - <%= webname %></title></head>
<body>
<h1><img src="<%= weblogo %>" alt="<%= webname %>" /> <%= webname %> RSS订阅</h1>
<p>网址：<a href="http://<%= weburl %>/">http://<%= weburl %>/</a></p>
<ul>
<li><a href="/rss/rss_3.xml">新闻动态</a></li><li><a href="/rss/rss_4.xml">网站公告</a></li><li><a href="/rss/rss_5.xml">结算公告</a></li><li><a href="/rss/rss_6.xml">帮助中心</a></li>
</ul>
</body>
</html>
