<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Top.aspx.cs" Inherits="WebPay.Manage.Top" %>
<html><head><title>后台管理</title></head>
<body>后台管理 | 管理员：<%= username %> | <a href="Logout.aspx" target="_top">退出</a></body></html>
