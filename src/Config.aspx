<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Config.aspx.cs" Inherits="WebPay.Config" %>
<html><head><meta charset="utf-8" /><title>商户登录</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>用户名：<asp:TextBox ID="tbName" runat="server" /></p>
<p>密　码：<asp:TextBox ID="tbPassword" runat="server" TextMode="Password" /><asp:CustomValidator ID="rfvPassword" runat="server" /></p>
<p><asp:CheckBox ID="cbok" runat="server" Text="记住我" /></p>
<p><asp:ImageButton ID="btnLogin" runat="server" AlternateText="登录" OnClick="btnLogin_Click" /></p>
</form>
</body></html>
