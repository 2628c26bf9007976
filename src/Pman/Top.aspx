<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Top.aspx.cs" Inherits="WebPay.Pman.Top" %>
<html><head><meta charset="utf-8" /></head><body style="font-size:12px">
<b>推广员中心</b> 欢迎您：<%=username %>（ID：<%=userid %>） 上次登录IP：<%=loginip %> 时间：<%=logintime %>
<a href="/Default.aspx" target="_top">网站首页</a>
</body></html>
