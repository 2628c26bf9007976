<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Edit_Template.aspx.cs" Inherits="WebPay.Manage.Edit_Template" %>
<html><head><title>编辑模板</title></head>
<body><form id="myForm" runat="server">
<div id="msg_update" runat="server" visible="false">保存成功！</div>
编码：<select id="Charset" runat="server"><option>utf-8</option></select><br />
<asp:TextBox ID="Content" runat="server" TextMode="MultiLine" Columns="100" Rows="30" /><br />
<asp:Button ID="Submit" runat="server" Text="保存" OnClick="Submit_Click" />
</form></body></html>
