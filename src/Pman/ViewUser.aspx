<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ViewUser.aspx.cs" Inherits="WebPay.Pman.ViewUser" %>
<html><head><meta charset="utf-8" /><title>商户资料</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>ID：<asp:Label ID="UserIDLabel" runat="server" />　余额：<asp:Label ID="MoneyLabel" runat="server" />　积分：<asp:Label ID="lbjifen" runat="server" /></p>
<p>注册时间：<asp:Label ID="RegTimeLabel" runat="server" />　上次登录：<asp:Label ID="LastLoginTimeLabel" runat="server" />（<asp:Label ID="LastLoginIPLabel" runat="server" />）</p>
<p>用户名：<asp:TextBox ID="UserNameBox" runat="server" /></p>
<p>电子邮箱：<asp:TextBox ID="EmailBox" runat="server" />　QQ：<asp:TextBox ID="QQBox" runat="server" />　电话：<asp:TextBox ID="TELBox" runat="server" /></p>
<p>收款人：<asp:TextBox ID="PayeeNameBox" runat="server" />　开户银行：<asp:TextBox ID="BankBox" runat="server" />　帐号：<asp:TextBox ID="AccountBox" runat="server" /></p>
<p>CPS比例：<asp:TextBox ID="CPSDrateBox" runat="server" />　会员类型：<asp:DropDownList ID="ddlvip" runat="server" />　状态：<asp:DropDownList ID="UserStatusList" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /> <a href="UserList.aspx">返回列表</a></p>
</form>
</body></html>
