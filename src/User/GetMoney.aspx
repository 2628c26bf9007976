<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetMoney.aspx.cs" Inherits="WebPay.User.GetMoney" %>
<html><head><meta charset="utf-8" /><title>申请提现</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>帐户余额：<asp:Label ID="MyMoneyLabel" runat="server" /></p>
<p>提现金额：<asp:TextBox ID="GetMoneyBox" runat="server" /> 元（余额满 <%=minmoney %> 元可提现，每天一次）</p>
<p><asp:Button ID="GetmoneyButton" runat="server" Text="申请提现" OnClick="GetmoneyButton_Click" /> <asp:Label ID="Label1" runat="server" /></p>
<p><asp:Label ID="errLabel" runat="server" ForeColor="Red" /></p>
<asp:HiddenField ID="txbox" runat="server" />
</form>
</body></html>
