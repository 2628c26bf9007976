<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="WebPay.Pman.Login" %>
<html><head><meta charset="utf-8" /><title>推广员登录</title></head>
<body>
<form id="form1" runat="server">
<h3>推广员登录</h3>
<p>用户名：<input type="text" name="UserNameBox" /></p>
<p>密　码：<input type="password" name="pas" /></p>
<p>验证码：<input type="text" name="CCode" size="6" /> <img src="/ValidateCode.aspx" alt="验证码" onclick="this.src='/ValidateCode.aspx?'+Math.random()" /></p>
<p><input type="submit" value="登录" /></p>
</form>
</body></html>
