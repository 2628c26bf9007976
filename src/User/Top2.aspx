<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Top2.aspx.cs" Inherits="WebPay.User.Top2" %>
<html><head><meta charset="utf-8" /></head><body style="font-size:12px">
<b>会员中心</b> 欢迎您：<%=username %>（ID：<%=userid %>） 上次登录IP：<%=loginip %> 时间：<%=logintime %>
<a href="/Default.aspx" target="_top">网站首页</a> <a href="Logout.aspx" target="main">退出</a>
</body></html>
