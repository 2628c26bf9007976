<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="WebPay.User.Login" %>
<html><head><meta charset="utf-8" /><title>会员登录</title></head>
<body>
<form id="form1" runat="server">
<h3>会员登录</h3>
<p>用户名：<input type="text" name="username" /></p>
<p>密　码：<input type="password" name="password" /></p>
<p><input type="submit" value="登录" /> <a href="/User/Reg.aspx">注册</a> <a href="/FindPwd.aspx">忘记密码</a></p>
</form>
</body></html>
