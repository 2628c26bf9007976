<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RecentCount.aspx.cs" Inherits="WebPay.Manage.RecentCount" %>
<html><head id="Head1" runat="server"><title>近日统计</title></head>
<body><form id="form1" runat="server">
<asp:Label ID="lbTime1" runat="server" /> 总金额：<asp:Label ID="lbmoney" runat="server" /> 商户所得：<asp:Label ID="lbchumoney" runat="server" />
<table border="1"><asp:Repeater ID="GridView1" runat="server"><ItemTemplate><tr><td><%# Eval("ID") %> <%# Eval("UserName") %></td><td><%# Eval("money") %></td><td><%# Eval("gmmoney") %></td></tr></ItemTemplate></asp:Repeater></table>
<asp:Label ID="lbTime2" runat="server" /> 总金额：<asp:Label ID="lbmoney2" runat="server" /> 商户所得：<asp:Label ID="lbchumoney2" runat="server" />
<table border="1"><asp:Repeater ID="GridView2" runat="server"><ItemTemplate><tr><td><%# Eval("ID") %> <%# Eval("UserName") %></td><td><%# Eval("money") %></td><td><%# Eval("gmmoney") %></td></tr></ItemTemplate></asp:Repeater></table>
<asp:Label ID="lbTime3" runat="server" /> 总金额：<asp:Label ID="lbmoney3" runat="server" /> 商户所得：<asp:Label ID="lbchumoney3" runat="server" />
<table border="1"><asp:Repeater ID="GridView3" runat="server"><ItemTemplate><tr><td><%# Eval("ID") %> <%# Eval("UserName") %></td><td><%# Eval("money") %></td><td><%# Eval("gmmoney") %></td></tr></ItemTemplate></asp:Repeater></table>
</form></body></html>
