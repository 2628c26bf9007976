<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StateSM.aspx.cs" Inherits="WebPay.StateSM" %>
<%@ Register Src="~/Controls/about_left.ascx" TagPrefix="uc" TagName="about_left" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>免责声明</title><link href="/template/1/style.css" rel="stylesheet" type="text/css" /></head>
<body>
<p id="nav"><a href="/Default.aspx">首页</a> <a href="/News_List.aspx?ID=3">新闻动态</a> <a href="/help.aspx">帮助中心</a> <a href="/OrderSearch.aspx">订单查询</a></p>
<uc:about_left runat="server" />
<div class="box"><h2>免责声明</h2>
<p>本平台只提供充值代理服务，游戏内容由各游戏运营商负责。</p>
</div>
</body>
</html>
