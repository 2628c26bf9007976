<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Contact.aspx.cs" Inherits="WebPay.Contact" %>
<%@ Register Src="~/Controls/about_left.ascx" TagPrefix="uc" TagName="about_left" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>联系方式</title><link href="/template/1/style.css" rel="stylesheet" type="text/css" /></head>
<body>
<p id="nav"><a href="/Default.aspx">首页</a> <a href="/News_List.aspx?ID=3">新闻动态</a> <a href="/help.aspx">帮助中心</a> <a href="/OrderSearch.aspx">订单查询</a></p>
<uc:about_left runat="server" />
<div class="box"><h2>联系方式</h2>
<p>商务合作与技术支持请联系在线客服，或拨打客服电话。</p>
</div>
</body>
</html>
