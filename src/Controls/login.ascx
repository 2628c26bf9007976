<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="login.ascx.cs" Inherits="WebPay.Controls.LoginControl" %>
<div class="box login"><h2>商户登录</h2>
<form method="post" action="/User/login.aspx">用户名 <input type="text" name="username" value="<%: username %>" />
密码 <input type="password" name="password" /> <input type="submit" value="登录" /> <a href="/User/Reg.aspx">注册</a> <a href="/FindPwd.aspx">忘记密码</a></form>
</div>
