<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HelpNews.aspx.cs" Inherits="WebPay.HelpNews" %>
<%@ Register Src="~/Controls/gg.ascx" TagPrefix="uc" TagName="gg" %>
<%@ Register Src="~/Controls/jsgg.ascx" TagPrefix="uc" TagName="jsgg" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>帮助中心</title><link href="/template/1/style.css" rel="stylesheet" type="text/css" /></head>
<body>
<p id="nav"><a href="/Default.aspx">首页</a> <a href="/News_List.aspx?ID=3">新闻动态</a> <a href="/help.aspx">帮助中心</a> <a href="/OrderSearch.aspx">订单查询</a></p>
<asp:Repeater ID="rp_news" runat="server"><ItemTemplate><div class="box"><h2><%# Eval("newstitle") %></h2>
<p><%# Eval("TypeName") %> <%# Eval("addtime") %></p>
<div><%# Eval("newscontent") %></div></div></ItemTemplate></asp:Repeater>
<uc:gg runat="server" />
<uc:jsgg runat="server" />
</body>
</html>
