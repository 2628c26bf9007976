<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="jsgg.ascx.cs" Inherits="WebPay.Controls.jsgg" %>
<div class="box jsgg"><h2>结算公告</h2>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><p><a href="/ReadNews.aspx?newsid=<%# Eval("newsid") %>"><%# Eval("newstitle") %></a><span><%# Eval("AddTime", "{0:MM-dd}") %></span></p></ItemTemplate></asp:Repeater>
</div>
