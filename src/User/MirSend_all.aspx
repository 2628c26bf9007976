<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.MirSend_all" %>
<html><head><meta charset="utf-8" /><title>整区补发</title></head>
<body>
<form id="form1" runat="server">
分区：<asp:TextBox ID="txtmdname" runat="server" ReadOnly="true" /><br />
日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> 至 <asp:TextBox ID="EtimeBox" runat="server" Width="90" /><br />
<asp:Button ID="BtnallSend" runat="server" Text="补发该区订单" OnClick="BtnallSend_Click" OnClientClick="return confirm('确定补发该时间段内所有成功订单？')" /> <a href="MirDivisionManage.aspx">返回</a>
</form>
</body></html>
