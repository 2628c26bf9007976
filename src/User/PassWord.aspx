<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PassWord.aspx.cs" Inherits="WebPay.User.PassWord" %>
<html><head><meta charset="utf-8" /><title>修改密码</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>旧密码：<input type="password" name="old_password" /></p>
<p>新密码：<input type="password" name="pas" /></p>
<p><input type="submit" value="修改" /> <asp:Label ID="Label1" runat="server" ForeColor="Red" /></p>
</form>
</body></html>
