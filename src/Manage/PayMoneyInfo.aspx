<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PayMoneyInfo.aspx.cs" Inherits="WebPay.Manage.PayMoneyInfo" %>
<html><head><title>支付详情</title></head>
<body><form id="form1" runat="server">
商户ID：<asp:Label ID="UidLabel" runat="server" /> 用户名：<asp:Label ID="UserNameLabel" runat="server" /> 余额：<asp:Label ID="MoneyLabel" runat="server" /> 状态：<asp:Label ID="UserStatusLabel" runat="server" /><br />
收款人：<asp:Label ID="PayeeNameLabel" runat="server" /> 开户银行：<asp:Label ID="BankLabel" runat="server" /> 开户地址：<asp:Label ID="PayeeaddressLabel" runat="server" /> 帐号：<asp:Label ID="AccountLabel" runat="server" /><br />
申请时间：<asp:Label ID="AddTimeLabel" runat="server" /> 申请金额：<asp:Label ID="PayMoneyLabel" runat="server" /><br />
税费：<asp:TextBox ID="TaxBox" runat="server" Text="0" /> 手续费：<asp:TextBox ID="ChargesBox" runat="server" Text="0" /><br />
<asp:Button ID="PaymoneyButton" runat="server" Text="确认支付" OnClick="PaymoneyButton_Click" /> <asp:Label ID="errLabel" runat="server" />
<a href="PayMoney.aspx">返回</a>
</form></body></html>
