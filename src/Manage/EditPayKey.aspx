<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditPayKey.aspx.cs" Inherits="WebPay.Manage.EditPayKey" %>
<html><head><title>修改支付接口</title></head>
<body><form id="form1" runat="server">
商户ID：<asp:TextBox ID="txtPayID" runat="server" /><br />
密钥：<asp:TextBox ID="txtPayKey" runat="server" Width="400" /><br />
<div id="payUsername" runat="server" visible="false">帐户：<asp:TextBox ID="txtPayName" runat="server" /></div>
<div id="payCard" runat="server">点卡提交地址：<asp:TextBox ID="txtCard" runat="server" Width="400" /></div>
<div id="payBank" runat="server">网银提交地址：<asp:TextBox ID="txtBank" runat="server" Width="400" /></div>
<div id="paySMS" runat="server">短信提交地址：<asp:TextBox ID="txtSMS" runat="server" Width="400" /></div>
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
</form></body></html>
