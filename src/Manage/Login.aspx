<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="WebPay.Manage.Login" %>
<html><head><title>后台登录</title></head>
<body>
<form id="form1" runat="server">
用户名：<asp:TextBox ID="UserNameBox" runat="server" /><br />
密　码：<asp:TextBox ID="PassWordBox" runat="server" TextMode="Password" /><br />
<asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" /> <asp:Label ID="Label1" runat="server" ForeColor="Red" />
</form>
</body></html>
