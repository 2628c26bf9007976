<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditAds.aspx.cs" Inherits="WebPay.Manage.Ads.EditAds" %>
<html><head><title>修改广告</title></head>
<body>
<form id="form1" runat="server">
广告名称：<asp:TextBox ID="AdsNameBox" runat="server" /><br />
描述：<asp:TextBox ID="DescriptionBox" runat="server" /><br />
单价：<asp:TextBox ID="PricesBox" runat="server" /><br />
链接：<asp:TextBox ID="HrefBox" runat="server" /><br />
投放网站：<%= checklist %><br />
<asp:Button ID="Button2" runat="server" Text="修改" OnClick="Button2_Click" />
</form>
</body></html>
