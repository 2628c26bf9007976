<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Delete_fill.aspx.cs" Inherits="WebPay.Manage.Delete_fill" %>
<html><head><title>清理充值记录</title></head>
<body><form id="form1" runat="server">
<asp:Panel ID="panel1" runat="server">
操作密码：<asp:TextBox ID="TextBox2" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TextBox2" ErrorMessage="请输入操作密码" />
<asp:Button ID="Button3" runat="server" Text="确定" OnClick="Button3_Click" /> <asp:Label ID="Label1" runat="server" />
</asp:Panel>
<asp:Panel ID="panel2" runat="server">
清理此日期之前的记录：<asp:TextBox ID="EtimeBox" runat="server" /><br />
操作密码：<asp:TextBox ID="txtcaozuo" runat="server" TextMode="Password" /><br />
<asp:Button ID="Button1" runat="server" Text="清理" OnClick="btndel_Click" /> <asp:Label ID="lbmsg" runat="server" />
</asp:Panel>
</form></body></html>
