<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.MirDivisionManage" %>
<html><head><title>分区管理</title></head>
<body>
<form id="form1" runat="server">
<a href="/User/MirDivision_add.aspx">添加分区</a> <a href="/User/Mir_Group.aspx">分区分组</a>
<a href="/User/game/aulist.aspx">劲舞团</a> <a href="/User/game/mir3list.aspx">传奇3</a> <a href="/User/game/moyulist.aspx">魔域</a> <a href="/User/game/zxlist.aspx">诛仙</a><br />
分组：<asp:DropDownList ID="ddlmgroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlmgroup_SelectedIndexChanged" />
<input type="checkbox" id="chkIsShow" runat="server" onclick="new Image().src='/Ajax.aspx?isEditUserInfo='+this.checked" />显示到支付页面
<table border="1">
<tr><th>选择</th><th>编号</th><th>分区名称</th><th>IP</th><th>端口</th><th>类型</th><th>状态</th><th>排序</th><th>操作</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><input type="checkbox" name="ischecked" value="<%# Eval("MD_Id") %>" /></td><td><%# Eval("MD_Id") %></td><td><%# Eval("MD_Name") %></td><td><%# Eval("MD_IP") %></td><td><%# Eval("MD_Port") %></td><td><%# Eval("MD_Type") %></td>
<td><%# Eval("mirstuas").ToString() == "2.gif" ? "在线" : "离线" %></td><td><input name="txt<%# Eval("MD_Id") %>" value="<%# Eval("MD_Sort") %>" size="3" /></td>
<td><a href="/User/MirDivision_Edit.aspx?action=edit&amp;sid=<%# Eval("MD_Id") %>">修改</a> <a href="/User/MirDivision_add.aspx?action=copy&amp;sid=<%# Eval("MD_Id") %>">复制</a> <a href="/User/MirDivision_Edit.aspx?action=jiazai&amp;sid=<%# Eval("MD_Id") %>">重新加载</a> <a href="/User/MirDivision_Edit.aspx?action=del&amp;sid=<%# Eval("MD_Id") %>" onclick="return confirm('确定删除？')">删除</a> <a href="/User/ResultVCurrency.aspx?action=send&amp;sid=<%# Eval("MD_Id") %>">手工充值</a> <a href="/User/MirSend_all.aspx?action=send&amp;sid=<%# Eval("MD_Id") %>">整区补发</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<asp:Button ID="btnsort" runat="server" Text="保存排序" OnClick="btnsort_Click" /> <asp:Button ID="Button1" runat="server" Text="删除所选" OnClick="btndel_Click" OnClientClick="return confirm('确定删除所选分区？')" />
</form>
</body></html>
