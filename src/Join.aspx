<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Join.aspx.cs" Inherits="WebPay.Join" %>
<%@ Register Src="~/Controls/about_left.ascx" TagPrefix="uc" TagName="about_left" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>注册协议</title><link href="/template/1/style.css" rel="stylesheet" type="text/css" /></head>
<body>
<p id="nav"><a href="/Default.aspx">首页</a> <a href="/News_List.aspx?ID=3">新闻动态</a> <a href="/help.aspx">帮助中心</a> <a href="/OrderSearch.aspx">订单查询</a></p>
<uc:about_left runat="server" />
<div class="box"><h2>注册协议</h2>
<p>注册成为本平台商户，即表示您同意遵守本平台的各项服务条款，如实填写资料，并对帐户下的一切操作负责。</p>
<p><a href="/User/Reg.aspx">同意并注册</a></p>
</div>
</body>
</html>
