<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ChartPies.aspx.cs" Inherits="WebPay.User.PieConut" %>
<html><head><meta charset="utf-8" /><title>分区收入饼图</title></head>
<body style="font-size:12px">
<form id="form2" runat="server">
<p>日期：<asp:TextBox ID="StimeBox" runat="server" Width="90" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
<p>数据：[<%=_data %>]</p>
<p>合计：<%=chumoney %> 元</p>
</form>
</body></html>
