<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AddReg.aspx.cs" Inherits="WebPay.Pman.AddReg" %>
<html><head><meta charset="utf-8" /><title>添加商户</title></head>
<body style="font-size:12px">
<form method="post" action="AddReg.aspx">
<p>用户名：<input type="text" name="user" /></p>
<p>密码：<input type="password" name="psw" /></p>
<p>电子邮箱：<input type="text" name="email" />　QQ：<input type="text" name="qq" />　电话：<input type="text" name="tel" /></p>
<p>收款人：<input type="text" name="bankname" />　银行帐号：<input type="text" name="bankacc" />　开户银行：<input type="text" name="slbankname" /></p>
<p>网站地址：<input type="text" name="txtwebrul" /></p>
<p>验证码：<input type="text" name="CCode" size="6" /> <img src="/ValidateCode.aspx" alt="验证码" onclick="this.src='/ValidateCode.aspx?'+Math.random()" /></p>
<p><input type="submit" value="添加" /></p>
</form>
</body></html>
