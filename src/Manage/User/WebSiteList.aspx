<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebSiteList.aspx.cs" Inherits="WebPay.Manage.User.WebSiteList" %>
<html><head><title>商户网站</title></head>
<body><form id="form1" runat="server">
状态：<asp:DropDownList ID="StatusList" runat="server" />
<asp:DropDownList ID="SeachType" runat="server">
<asp:ListItem Value="999">—请选择—</asp:ListItem><asp:ListItem Value="Uid">商户ID</asp:ListItem><asp:ListItem Value="SiteName">网站名称</asp:ListItem><asp:ListItem Value="Domain">域名</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="KeyWordBox" runat="server" /> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" />
<table border="1"><tr><th>用户名</th><th>编号</th><th>网站名称</th><th>域名</th><th>简介</th><th>类型</th><th>添加时间</th><th>状态</th></tr>
<%=liststr %>
</table>
</form></body></html>
