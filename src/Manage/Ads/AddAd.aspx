<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AddAd.aspx.cs" Inherits="WebPay.Manage.Ads.AddAd" %>
<html><head><title>添加广告</title><link id="css" runat="server" rel="stylesheet" type="text/css" href="" /></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
广告名称：<asp:TextBox ID="AdsNameBox" runat="server" /><br />
描述：<asp:TextBox ID="DescriptionBox" runat="server" /><br />
链接：<asp:TextBox ID="HrefBox" runat="server" /><br />
图片：<input type="file" name="postfile" /><br />
<asp:Button ID="Button2" runat="server" Text="添加" OnClick="Button2_Click" />
</form>
</body></html>
