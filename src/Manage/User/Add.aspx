<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Add.aspx.cs" Inherits="WebPay.Manage.User.Add" %>
<html><head><title>批量添加商户</title></head>
<body><form id="form1" runat="server">
用户名前缀：<asp:TextBox ID="txtUserName" runat="server" /><br />
密码：<asp:TextBox ID="txtUserPwd" runat="server" /><br />
数量：<asp:TextBox ID="txtUserCount" runat="server" Text="1" /><br />
<asp:Button ID="btnSave" runat="server" Text="添加" OnClick="btnSave_Click" />
</form></body></html>
