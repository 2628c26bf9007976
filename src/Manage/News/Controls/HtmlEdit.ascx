<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="HtmlEdit.ascx.cs" Inherits="WebPay.Manage.News.Controls.HtmlEdit" %>
<textarea id="content" runat="server" cols="80" rows="15"></textarea>
