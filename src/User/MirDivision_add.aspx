<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.MirDivision_add" %>
<html><head><title>添加分区</title></head>
<body>
<form id="form1" runat="server">
分组：<asp:DropDownList ID="ddlmgroup" runat="server" /> <asp:CheckBoxList ID="chkList" runat="server" RepeatLayout="Flow" Visible="false" /><br />
游戏类型：<asp:DropDownList ID="ddlgametype" runat="server" /><br />
分区名称：<asp:TextBox ID="txtgamename" runat="server" /><br />
服务器IP：<asp:TextBox ID="txtgameip" runat="server" /> 网关端口：<asp:TextBox ID="txtgameduan" runat="server" /> 网关密码：<asp:TextBox ID="txtkey" runat="server" /><br />
服务端目录：<asp:TextBox ID="txtenvir" runat="server" Text="D:\Mirserver" /><br />
元宝比例：<asp:TextBox ID="txtyb" runat="server" Text="1" /> 开区时间：<asp:TextBox ID="txtTime" runat="server" /> (如 2024-01-01)<br />
发放方式：<asp:DropDownList ID="ddlNpcFlag" runat="server" onchange="document.getElementById('npctype').style.display=(this.value=='jgs'||this.value=='jf')?'':'none'"><asp:ListItem Value="yb">元宝</asp:ListItem><asp:ListItem Value="jgs">金刚石</asp:ListItem><asp:ListItem Value="jf">积分</asp:ListItem></asp:DropDownList>
<span id="npctype" runat="server" style="display:none">兑换比例：<asp:TextBox ID="txtExtRatio" runat="server" /></span><br />
备注：<asp:TextBox ID="txtbz" runat="server" /><br />
<!-- #include file="game/payform.inc" -->
<asp:Button ID="btnok" runat="server" Text="提交" OnClick="btnok_Click" /> <a href="MirDivisionManage.aspx">返回</a>
<p>本IP已登记的分区：</p>
<table border="1"><tr><th>分区名称</th><th>端口</th><th>目录</th><th>类型</th><th>代理</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%# Eval("MD_Name") %></td><td><%# Eval("MD_Port") %></td><td><%# Eval("MD_Envir") %></td><td><%# Eval("MD_Type") %></td><td><%# Eval("UserName") %></td></tr>
</ItemTemplate></asp:Repeater></table>
</form>
</body></html>
