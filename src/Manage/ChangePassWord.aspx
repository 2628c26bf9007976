<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ChangePassWord.aspx.cs" Inherits="WebPay.Manage.ChangePassWord" %>
<html><head><title>修改密码</title></head>
<body>
<form id="form1" runat="server">
旧密码：<input type="password" name="old_password" /><br />
新密码：<input type="password" name="pas" /><br />
<input type="submit" value="修改" /> <asp:Label ID="Label1" runat="server" ForeColor="Red" />
</form>
</body></html>
