<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PayKey_List.aspx.cs" Inherits="WebPay.Manage.PayKey_List" %>
<html><head id="Head1" runat="server"><title>支付接口</title></head>
<body><form id="Form1" runat="server">
<asp:Panel ID="panel1" runat="server">
操作密码：<asp:TextBox ID="TextBox2" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TextBox2" ErrorMessage="请输入操作密码" ValidationGroup="pwd" />
<asp:Button ID="Button3" runat="server" Text="确定" OnClick="Button3_Click" ValidationGroup="pwd" /> <asp:Label ID="Label1" runat="server" ForeColor="Red" />
</asp:Panel>
<asp:Panel ID="panel2" runat="server">
点卡接口：<asp:DropDownList ID="ddlisurl" runat="server"><asp:ListItem Value="102">易宝</asp:ListItem><asp:ListItem Value="101">支付宝</asp:ListItem><asp:ListItem Value="74">骑士</asp:ListItem><asp:ListItem Value="70">卡70</asp:ListItem><asp:ListItem Value="51">新趣通</asp:ListItem><asp:ListItem Value="95588">在线</asp:ListItem><asp:ListItem Value="100">财付通</asp:ListItem><asp:ListItem Value="15173">15173</asp:ListItem><asp:ListItem Value="365">易卡</asp:ListItem><asp:ListItem Value="500">盛付通</asp:ListItem><asp:ListItem Value="300">快币(短信)</asp:ListItem><asp:ListItem Value="400">67支付</asp:ListItem></asp:DropDownList> <asp:Button ID="purlok" runat="server" Text="启用" OnClick="purlok_Click" /><br />
网银接口：<asp:DropDownList ID="ddlbankurl" runat="server"><asp:ListItem Value="102">易宝</asp:ListItem><asp:ListItem Value="101">支付宝</asp:ListItem><asp:ListItem Value="74">骑士</asp:ListItem><asp:ListItem Value="70">卡70</asp:ListItem><asp:ListItem Value="51">新趣通</asp:ListItem><asp:ListItem Value="95588">在线</asp:ListItem><asp:ListItem Value="100">财付通</asp:ListItem><asp:ListItem Value="15173">15173</asp:ListItem><asp:ListItem Value="365">易卡</asp:ListItem><asp:ListItem Value="500">盛付通</asp:ListItem><asp:ListItem Value="300">快币(短信)</asp:ListItem><asp:ListItem Value="400">67支付</asp:ListItem></asp:DropDownList> <asp:Button ID="btnbankok" runat="server" Text="启用" OnClick="btnbankok_Click" />
<table border="1"><tr><th>接口</th><th>商户ID</th><th>密钥</th><th>帐户</th><th>操作</th></tr>
<tr><td>易宝</td><td><%=yeeid %></td><td><%=yeekey %></td><td></td><td><a href="EditPayKey.aspx?ID=102">修改</a></td></tr>
<tr><td>支付宝</td><td><%=aliid %></td><td><%=alikey %></td><td><%=aliemail %></td><td><a href="EditPayKey.aspx?ID=101">修改</a></td></tr>
<tr><td>骑士</td><td><%=qishiid %></td><td><%=qishikey %></td><td></td><td><a href="EditPayKey.aspx?ID=74">修改</a></td></tr>
<tr><td>卡70</td><td><%=card70id %></td><td><%=card70Key %></td><td></td><td><a href="EditPayKey.aspx?ID=70">修改</a></td></tr>
<tr><td>新趣通</td><td><%=xqtid %></td><td><%=xqtkey %></td><td></td><td><a href="EditPayKey.aspx?ID=51">修改</a></td></tr>
<tr><td>在线</td><td><%=zxid %></td><td><%=zxkey %></td><td></td><td><a href="EditPayKey.aspx?ID=95588">修改</a></td></tr>
<tr><td>财付通</td><td><%=tenid %></td><td><%=tenkey %></td><td><%=tenemial %></td><td><a href="EditPayKey.aspx?ID=100">修改</a></td></tr>
<tr><td>15173</td><td><%=c15 %></td><td><%=c15key %></td><td></td><td><a href="EditPayKey.aspx?ID=15173">修改</a></td></tr>
<tr><td>易卡</td><td><%=ekaid %></td><td><%=ekakey %></td><td></td><td><a href="EditPayKey.aspx?ID=365">修改</a></td></tr>
<tr><td>盛付通</td><td><%=shengpayid %></td><td><%=shengpaykey %></td><td></td><td><a href="EditPayKey.aspx?ID=500">修改</a></td></tr>
<tr><td>快币(短信)</td><td><%=kbid %></td><td><%=kbkey %></td><td></td><td><a href="EditPayKey.aspx?ID=300">修改</a></td></tr>
<tr><td>67支付</td><td><%=pay67id %></td><td><%=pay67key %></td><td></td><td><a href="EditPayKey.aspx?ID=400">修改</a></td></tr>
</table>
</asp:Panel>
</form></body></html>
