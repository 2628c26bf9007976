<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.Mirsql_add" %>
<html><head><title>游戏数据库配置</title></head>
<body>
<form id="form1" runat="server">
数据库类型：<asp:DropDownList ID="ddsqltype" runat="server"><asp:ListItem>mysql</asp:ListItem><asp:ListItem>mssql</asp:ListItem></asp:DropDownList><br />
数据库IP：<asp:TextBox ID="txtgameip" runat="server" /> 端口：<asp:TextBox ID="txtsqlport" runat="server" /><br />
库名：<asp:TextBox ID="txtdbname" runat="server" /> 用户：<asp:TextBox ID="txtdbuser" runat="server" /> 密码：<asp:TextBox ID="txtdbpwd" runat="server" /><br />
<asp:Button ID="btnok" runat="server" Text="保存" OnClick="btnok_Click" />
</form>
</body></html>
