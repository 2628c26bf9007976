<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ViewPrice.aspx.cs" Inherits="WebPay.Manage.ViewPrice" %>
<html><head><title>费率</title></head>
<body><form id="form1" runat="server">
等级：<asp:Label ID="txtPri_Type" runat="server" /> 类型：<asp:Label ID="txtType" runat="server" /><br />
网银：<asp:TextBox ID="txtPay_100" runat="server" Width="40" />%<br />
支付宝：<asp:TextBox ID="txtPay_101" runat="server" Width="40" />%<br />
财付通：<asp:TextBox ID="txtPay_102" runat="server" Width="40" />%<br />
神州行：<asp:TextBox ID="txtPay_103" runat="server" Width="40" />%<br />
联通卡：<asp:TextBox ID="txtPay_104" runat="server" Width="40" />%<br />
电信卡：<asp:TextBox ID="txtPay_105" runat="server" Width="40" />%<br />
骏网一卡通：<asp:TextBox ID="txtPay_106" runat="server" Width="40" />%<br />
盛大卡：<asp:TextBox ID="txtPay_107" runat="server" Width="40" />%<br />
征途卡：<asp:TextBox ID="txtPay_108" runat="server" Width="40" />%<br />
Q币卡：<asp:TextBox ID="txtPay_109" runat="server" Width="40" />%<br />
久游卡：<asp:TextBox ID="txtPay_110" runat="server" Width="40" />%<br />
网易卡：<asp:TextBox ID="txtPay_111" runat="server" Width="40" />%<br />
完美卡：<asp:TextBox ID="txtPay_112" runat="server" Width="40" />%<br />
搜狐卡：<asp:TextBox ID="txtPay_113" runat="server" Width="40" />%<br />
纵游卡：<asp:TextBox ID="txtPay_114" runat="server" Width="40" />%<br />
短信：<asp:TextBox ID="txtPay_300" runat="server" Width="40" />%<br />
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
</form></body></html>
