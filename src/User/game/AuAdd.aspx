<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.game.AuAdd" %>
<html><head><title>劲舞团分区</title></head>
<body>
<form id="form1" runat="server">
分组：<asp:DropDownList ID="ddlmgroup" runat="server" /><br />
分区名称：<asp:TextBox ID="txtgamename" runat="server" /><br />
服务器IP：<asp:TextBox ID="txtgameip" runat="server" /> 网关端口：<asp:TextBox ID="txtgameduan" runat="server" /> 网关密码：<asp:TextBox ID="txtkey" runat="server" /><br />
元宝比例：<asp:TextBox ID="txtyb" runat="server" Text="1" /> 协议：<asp:RadioButtonList ID="rdtypelist" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">协议0</asp:ListItem><asp:ListItem Value="1">协议1</asp:ListItem></asp:RadioButtonList><br />
备注：<asp:TextBox ID="txtbz" runat="server" /><br />
数据库：<asp:TextBox ID="txtdbname" runat="server" Text="audition" /> 物品库：<asp:TextBox ID="txtdbjsname" runat="server" Text="itemdb" /> 公告表：<asp:TextBox ID="dbgonggao" runat="server" Text="gonggao" /><br />
积分表：<asp:TextBox ID="ggjftable" runat="server" Text="rudolf_mark_jifen" /> 积分字段：<asp:TextBox ID="ggjfzd" runat="server" Text="JiFen" /><br />
端口：<asp:TextBox ID="txtdbport" runat="server" Text="3306" /> 用户：<asp:TextBox ID="txtdbuser" runat="server" Text="root" /> 密码：<asp:TextBox ID="txtdbpwd" runat="server" /><br />
<!-- #include file="payform.inc" -->
<asp:Button ID="btnok" runat="server" Text="提交" OnClick="btnok_Click" /> <a href="aulist.aspx">返回</a>
</form>
</body></html>
