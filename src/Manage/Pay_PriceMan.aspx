<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pay_PriceMan.aspx.cs" Inherits="WebPay.Manage.Pay_PriceMan" %>
<html><head><title>费率管理</title></head>
<body><form id="form1" runat="server">
<asp:Panel ID="panel1" runat="server">
操作密码：<asp:TextBox ID="TextBox2" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TextBox2" ErrorMessage="请输入操作密码" ValidationGroup="pwd" />
<asp:Button ID="Button3" runat="server" Text="确定" OnClick="Button3_Click" ValidationGroup="pwd" /> <asp:Label ID="Label1" runat="server" ForeColor="Red" />
</asp:Panel>
<asp:Panel ID="panel2" runat="server">
<table border="1"><tr><th>等级</th><th>名称</th><th>类型</th><th>枚举</th><th>网银</th><th>支付宝</th><th>财付通</th><th>神州行</th><th>联通卡</th><th>电信卡</th><th>骏网一卡通</th><th>盛大卡</th><th>征途卡</th><th>Q币卡</th><th>久游卡</th><th>网易卡</th><th>完美卡</th><th>搜狐卡</th><th>纵游卡</th><th>短信</th><th>操作</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%#Eval("Pri_Type") %></td><td><%#Eval("Pay_Name") %></td><td><%#Eval("usetypename") %></td><td><%#Eval("MerName") %></td><td><%#Eval("Pay_100") %></td><td><%#Eval("Pay_101") %></td><td><%#Eval("Pay_102") %></td><td><%#Eval("Pay_103") %></td><td><%#Eval("Pay_104") %></td><td><%#Eval("Pay_105") %></td><td><%#Eval("Pay_106") %></td><td><%#Eval("Pay_107") %></td><td><%#Eval("Pay_108") %></td><td><%#Eval("Pay_109") %></td><td><%#Eval("Pay_110") %></td><td><%#Eval("Pay_111") %></td><td><%#Eval("Pay_112") %></td><td><%#Eval("Pay_113") %></td><td><%#Eval("Pay_114") %></td><td><%#Eval("Pay_300") %></td><td><a href="Pay_PriceMan.aspx?Pri_Type=<%#Eval("Pri_Type") %>">修改</a></td></tr>
</ItemTemplate></asp:Repeater></table>
名称：<asp:TextBox ID="txtpay_name" runat="server" /><br />
网银：<asp:TextBox ID="txtPay_100" runat="server" Width="40" />%<br />
支付宝：<asp:TextBox ID="txtPay_101" runat="server" Width="40" />%<br />
财付通：<asp:TextBox ID="txtPay_102" runat="server" Width="40" />%<br />
神州行：<asp:TextBox ID="txtPay_103" runat="server" Width="40" />%<br />
联通卡：<asp:TextBox ID="txtPay_104" runat="server" Width="40" />%<br />
电信卡：<asp:TextBox ID="txtPay_105" runat="server" Width="40" />%<br />
骏网一卡通：<asp:TextBox ID="txtPay_106" runat="server" Width="40" />%<br />
盛大卡：<asp:TextBox ID="txtPay_107" runat="server" Width="40" />%<br />
征途卡：<asp:TextBox ID="txtPay_108" runat="server" Width="40" />%<br />
Q币卡：<asp:TextBox ID="txtPay_109" runat="server" Width="40" />%<br />
久游卡：<asp:TextBox ID="txtPay_110" runat="server" Width="40" />%<br />
网易卡：<asp:TextBox ID="txtPay_111" runat="server" Width="40" />%<br />
完美卡：<asp:TextBox ID="txtPay_112" runat="server" Width="40" />%<br />
搜狐卡：<asp:TextBox ID="txtPay_113" runat="server" Width="40" />%<br />
纵游卡：<asp:TextBox ID="txtPay_114" runat="server" Width="40" />%<br />
短信：<asp:TextBox ID="txtPay_300" runat="server" Width="40" />%<br />
<asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
</asp:Panel>
</form></body></html>
