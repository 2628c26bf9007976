<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsersInfo.aspx.cs" Inherits="WebPay.User.UsersInfo" %>
<html><head><meta charset="utf-8" /><title>账户信息</title>
<script type="text/javascript">
function save() {
  var q = ['Email', 'Tel', 'QQ'].map(function (k) { return k + '=' + encodeURIComponent(document.getElementById(k).value); }).join('&');
  var x = new XMLHttpRequest();
  x.open('GET', '/Ajax.aspx?edituserinfo=true&' + q + '&t=' + Math.random(), true);
  x.onload = function () { alert(x.responseText == 'True' ? '修改成功！' : '修改失败！'); };
  x.send();
}
</script></head>
<body style="font-size:12px">
<p>用户名：<%=_userinfo.UserName %>　注册时间：<%=_userinfo.RegTime %></p>
<p>余额：<%=_userinfo.Money.ToString("f2") %> 元　积分：<%=_userinfo.Integral %></p>
<p>收款人：<%=_userinfo.PayeeName %>　开户银行：<%=_userinfo.PayeeBank %>　帐号：<%=_userinfo.Account %>　开户地址：<%=_userinfo.Bank_Address %></p>
<p>电子邮箱：<input id="Email" value="<%=Server.HtmlEncode(_userinfo.Email) %>" /></p>
<p>联系电话：<input id="Tel" value="<%=Server.HtmlEncode(_userinfo.Tel) %>" /></p>
<p>QQ：<input id="QQ" value="<%=Server.HtmlEncode(_userinfo.QQ) %>" /></p>
<p><input type="button" value="保存" onclick="save()" /></p>
</body></html>
