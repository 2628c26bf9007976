<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GMDayCount.aspx.cs" Inherits="WebPay.Manage.GMDayCount" %>
<html><head><title>商户日统计</title></head>
<body><form id="form1" runat="server">
日期：<asp:TextBox ID="StimeBox" runat="server" />-<asp:TextBox ID="EtimeBox" runat="server" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /><br />
总金额：<asp:Label ID="lbmoney" runat="server" /> 商户所得：<asp:Label ID="lbchumoney" runat="server" />
<table border="1"><tr><td>商户</td><td>金额</td><td>商户所得</td></tr>
<asp:Repeater ID="GridView1" runat="server"><ItemTemplate><tr><td><%# Eval("ID") %> <%# Eval("UserName") %></td><td><%# Eval("money") %></td><td><%# Eval("gmmoney") %></td></tr></ItemTemplate></asp:Repeater>
</table>
</form></body></html>
