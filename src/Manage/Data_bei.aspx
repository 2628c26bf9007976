<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Data_bei.aspx.cs" Inherits="WebPay.Manage.Data_bei" %>
<html><head><title>数据备份</title></head>
<body><form id="form1" runat="server">
路径：<asp:TextBox ID="txtfilepath" runat="server" Text="/tmp/webpay/" /><br />
文件名：<asp:TextBox ID="txtfilname" runat="server" /><br />
<asp:Button ID="bt_sub" runat="server" Text="备份" OnClick="bt_sub_Click" /> <asp:Label ID="lbmsg" runat="server" />
</form></body></html>
