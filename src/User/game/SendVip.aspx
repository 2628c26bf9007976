<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.game.SendVip" %>
<html><head><title>发放VIP</title></head>
<body>
<form id="form1" runat="server">
分区：<asp:TextBox ID="txtmdname" runat="server" ReadOnly="true" /><br />
VIP等级：<asp:DropDownList ID="ddlvip" runat="server" /><br />
游戏账号：<asp:TextBox ID="TxtUser" runat="server" /><br />
<asp:Button ID="BtnSend" runat="server" Text="发放" OnClick="BtnSend_Click" /> <a href="moyulist.aspx">返回</a>
</form>
</body></html>
