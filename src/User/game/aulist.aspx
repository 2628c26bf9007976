<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.game.AuList" %>
<html><head><title>劲舞团分区</title></head>
<body>
<form id="form1" runat="server">
<a href="AuAdd.aspx">添加分区</a> <a href="/User/MirDivisionManage.aspx">分区管理</a> <a href="/User/Mir_Group.aspx">分区分组</a><br />
分组：<asp:DropDownList ID="ddlmgroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlmgroup_SelectedIndexChanged" />
<input type="checkbox" id="chkIsShow" runat="server" onclick="new Image().src='/Ajax.aspx?isEditUserInfo='+this.checked" />显示到支付页面
<table border="1">
<tr><th>选择</th><th>编号</th><th>分区名称</th><th>IP</th><th>端口</th><th>状态</th><th>排序</th><th>操作</th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><input type="checkbox" name="ischecked" value="<%# Eval("MD_Id") %>" /></td><td><%# Eval("MD_Id") %></td><td><%# Eval("MD_Name") %></td><td><%# Eval("MD_IP") %></td><td><%# Eval("MD_Port") %></td><td><%# Eval("mirstuas").ToString() == "2.gif" ? "在线" : "离线" %></td>
<td><input name="txt<%# Eval("MD_Id") %>" value="<%# Eval("MD_Sort") %>" size="3" /></td>
<td><a href="AuAdd.aspx?action=edit&amp;sid=<%# Eval("MD_Id") %>">修改</a> <a href="AuAdd.aspx?action=copy&amp;sid=<%# Eval("MD_Id") %>">复制</a> <a href="AuAdd.aspx?action=jiance&amp;sid=<%# Eval("MD_Id") %>">重新加载</a> <a href="AuAdd.aspx?action=del&amp;sid=<%# Eval("MD_Id") %>" onclick="return confirm('确定删除？')">删除</a> <%# Eval("mirjiazai") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<asp:Button ID="btnsort" runat="server" Text="保存排序" OnClick="btnsort_Click" />
</form>
</body></html>
