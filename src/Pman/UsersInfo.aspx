<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsersInfo.aspx.cs" Inherits="WebPay.Pman.UsersInfo" %>
<html><head><meta charset="utf-8" /><title>账户信息</title></head>
<body style="font-size:12px">
<p>用户名：<%=_userinfo.UserName %>（ID：<%=_userinfo.ID %>）　注册时间：<%=_userinfo.RegTime %></p>
<p>余额：<%=_userinfo.Money.ToString("f2") %> 元　积分：<%=_userinfo.Integral %></p>
<p>电子邮箱：<%=Server.HtmlEncode(_userinfo.Email) %>　联系电话：<%=Server.HtmlEncode(_userinfo.Tel) %>　QQ：<%=Server.HtmlEncode(_userinfo.QQ) %></p>
<p>收款人：<%=_userinfo.PayeeName %>　开户银行：<%=_userinfo.PayeeBank %>　帐号：<%=_userinfo.Account %></p>
<p>上次登录：<%=_userinfo.LastLoginTime %>（<%=_userinfo.LastLoginIp %>）</p>
</body></html>
