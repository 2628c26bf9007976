<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.vip.Default" %>
<html><head id="Head1" runat="server"><title>VIP领取</title></head>
<body>
<form id="form1" runat="server">
游戏账号：<asp:TextBox ID="txtusername" runat="server" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
</form>
</body></html>
