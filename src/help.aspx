<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="help.aspx.cs" Inherits="WebPay.help" %>
<%@ Register Src="~/Controls/gg.ascx" TagPrefix="uc" TagName="gg" %>
<%@ Register Src="~/Controls/jsgg.ascx" TagPrefix="uc" TagName="jsgg" %>
<%@ Register Src="~/Controls/login.ascx" TagPrefix="uc" TagName="login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>帮助中心</title><link href="/template/1/style.css" rel="stylesheet" type="text/css" /></head>
<body>
<p id="nav"><a href="/Default.aspx">首页</a> <a href="/News_List.aspx?ID=3">新闻动态</a> <a href="/help.aspx">帮助中心</a> <a href="/OrderSearch.aspx">订单查询</a></p>
<uc:login runat="server" />
<div class="box list"><h2><asp:Label ID="lbtypename" runat="server" /></h2>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><p><a href="/HelpNews.aspx?newsid=<%# Eval("newsid") %>"><%# Eval("newstitle") %></a><span><%# Eval("typename") %> <%# Eval("addtime", "{0:yyyy-MM-dd}") %></span></p></ItemTemplate></asp:Repeater>
</div>
<uc:gg runat="server" />
<uc:jsgg runat="server" />
</body>
</html>
