<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.vip.myvip" %>
<html><head id="Head1" runat="server"><title>我的VIP</title></head>
<body>
<form id="form1" runat="server">
游戏账号：<asp:Label ID="Label1" runat="server" /><br />
分区：<asp:Label ID="Label2" runat="server" /><br />
可领VIP等级：<asp:Label ID="Label3" runat="server" /><br />
该等级所需充值：<asp:Label ID="Label4" runat="server" /> 元<br />
累计充值：<asp:Label ID="Label5" runat="server" /> 元<br />
<asp:Button ID="Button1" runat="server" Text="领取VIP" OnClick="Button1_Click" />
</form>
</body></html>
