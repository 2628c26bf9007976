<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="View.aspx.cs" Inherits="WebPay.Manage.User.ViewUser" %>
<html><head><title>商户资料</title></head>
<body><form id="form1" runat="server">
ID：<asp:Label ID="UserIDLabel" runat="server" /> 注册时间：<asp:Label ID="RegTimeLabel" runat="server" /><br />
最后登录：<asp:Label ID="LastLoginIPLabel" runat="server" /> <asp:Label ID="LastLoginTimeLabel" runat="server" /><br />
余额：<asp:Label ID="MoneyLabel" runat="server" /> 积分：<asp:Label ID="lbjifen" runat="server" /><br />
用户名：<asp:TextBox ID="UserNameBox" runat="server" /><br />
新密码：<asp:TextBox ID="txtPwd" runat="server" />（不改请留空）<br />
邮箱：<asp:TextBox ID="EmailBox" runat="server" /> QQ：<asp:TextBox ID="QQBox" runat="server" /> 电话：<asp:TextBox ID="TELBox" runat="server" /><br />
收款人：<asp:TextBox ID="PayeeNameBox" runat="server" /> 帐号：<asp:TextBox ID="AccountBox" runat="server" /><br />
开户银行：<asp:TextBox ID="BankBox" runat="server" /> 开户地址：<asp:TextBox ID="txtbankaddress" runat="server" /><br />
CPS扣率：<asp:TextBox ID="CPSDrateBox" runat="server" /><br />
状态：<asp:DropDownList ID="UserStatusList" runat="server" /> 费率等级：<asp:DropDownList ID="ddlvip" runat="server" /><br />
所属代理：<asp:TextBox ID="txtproxy" runat="server" />（代理用户名；清空则解除）<br />
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
</form></body></html>
