<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Edit_GameModel.aspx.cs" Inherits="WebPay.Manage.Edit_GameModel" %>
<html><head><title>游戏币映射</title></head>
<body><form id="form1" runat="server">
游戏：<asp:DropDownList ID="ddlbs" runat="server" /><br />
名称：<asp:TextBox ID="txtgamename" runat="server" /><br />
职业：<asp:TextBox ID="txtgamejob" runat="server" /><br />
数据库类型：<asp:DropDownList ID="ddlsqltype" runat="server"><asp:ListItem>mysql</asp:ListItem><asp:ListItem>mssql</asp:ListItem></asp:DropDownList><br />
数据库：<asp:TextBox ID="txtdbname" runat="server" /><br />
端口：<asp:TextBox ID="txtdbport" runat="server" /><br />
用户：<asp:TextBox ID="txtsqluser" runat="server" /><br />
表：<asp:TextBox ID="txttablename" runat="server" /><br />
帐号字段：<asp:TextBox ID="txtuserfield" runat="server" /><br />
金额字段：<asp:TextBox ID="txtmoneyfield" runat="server" /><br />
<asp:Button ID="btnok" runat="server" Text="保存" OnClick="btnok_Click" />
</form></body></html>
