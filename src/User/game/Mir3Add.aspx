<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.game.Mir3Add" %>
<html><head id="Head1" runat="server"><title>传奇3分区</title></head>
<body>
<form id="form1" runat="server">
分组：<asp:DropDownList ID="ddlmgroup" runat="server" /><br />
分区名称：<asp:TextBox ID="txtgamename" runat="server" /><br />
服务器IP：<asp:TextBox ID="txtgameip" runat="server" /> 网关端口：<asp:TextBox ID="txtgameduan" runat="server" /> 网关密码：<asp:TextBox ID="txtkey" runat="server" /><br />
元宝比例：<asp:TextBox ID="txtyb" runat="server" Text="1" /> 备注：<asp:TextBox ID="txtbz" runat="server" /><br />
数据库IP：<asp:TextBox ID="txtdataip" runat="server" Text="127.0.0.1" /> 端口：<asp:TextBox ID="txtsqlport" runat="server" Text="1433" /> 库名：<asp:TextBox ID="txtdbname" runat="server" /><br />
用户：<asp:TextBox ID="txtdbuser" runat="server" Text="sa" /> 密码：<asp:TextBox ID="txtdbpwd" runat="server" /><br />
表名：<asp:TextBox ID="txtgametable" runat="server" /> 货币字段：<asp:TextBox ID="txtgamefield" runat="server" /> 账号字段：<asp:TextBox ID="txtuserfield" runat="server" /><br />
<!-- #include file="payform.inc" -->
<asp:Button ID="btnok" runat="server" Text="提交" OnClick="btnok_Click" /> <a href="mir3list.aspx">返回</a>
</form>
</body></html>
