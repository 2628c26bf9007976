<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="gg.ascx.cs" Inherits="WebPay.Controls.gg" %>
<div class="box gg"><h2>网站公告</h2>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><p><a href="/ReadNews.aspx?newsid=<%# Eval("newsid") %>"><%# Eval("newstitle") %></a></p></ItemTemplate></asp:Repeater>
</div>
