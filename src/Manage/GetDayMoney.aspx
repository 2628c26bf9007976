<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetDayMoney.aspx.cs" Inherits="WebPay.Manage.GetDayMoney" %>
<html><head><title>批量结算</title></head>
<body><form id="form1" runat="server">
余额大于：<asp:TextBox ID="txtumoney" runat="server" Text="100" /> <asp:Button ID="btnserch" runat="server" Text="查询" OnClick="btnserch_Click" />
未支付总额：<%=wzfmoney %> 已支付总额：<%=yzfmoney %>
<table border="1"><tr><th>选择</th><th>ID</th><th>用户名</th><th>等级</th><th>收款人</th><th>开户银行</th><th>帐号</th><th>余额</th><th>结算金额</th><th>手续费</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><input type="checkbox" name="ischecked" value="<%#Eval("ID") %>" /></td><td><%#Eval("ID") %></td><td><%#Eval("UserName") %></td><td><%#Eval("Mername") %></td><td><%#Eval("PayeeName") %></td><td><%#Eval("PayeeBank") %></td><td><%#Eval("Account") %></td><td><%#Eval("Money") %></td>
<td><input name="tm<%#Eval("ID") %>" value="<%#Eval("UM_Money") %>" /></td><td><input name="cg<%#Eval("ID") %>" value="<%#Eval("mcg") %>" /></td></tr>
</ItemTemplate></asp:Repeater></table>
<asp:Button ID="btnpmok" runat="server" Text="生成选中商户的提现" OnClick="btnpmok_Click" /> <asp:Button ID="Button2" runat="server" Text="导出选中商户的银行资料" OnClick="Button2_Click" />
</form></body></html>
