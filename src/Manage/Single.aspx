<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Single.aspx.cs" Inherits="WebPay.Manage.Single" %>
<%@ Register Src="News/Controls/HtmlEdit.ascx" TagName="HtmlEdit" TagPrefix="uc1" %>
<html><head><title>单页标签</title></head>
<body>
<form id="form" runat="server">
<a href="Single.aspx?action=List">标签列表</a> | <a href="Single.aspx?action=Add">添加标签</a>
<asp:Panel ID="PanelList" runat="server" Visible="false">
<table border="1"><tr><th>编号</th><th>标签</th><th>说明</th><th>排序</th><th></th></tr>
<asp:Repeater ID="templabel" runat="server"><ItemTemplate>
<tr><td><%# Eval("ID") %></td><td>{$ey<%# Eval("Title") %>$}</td><td><%# Eval("Info") %></td><td><%# Eval("Sort") %></td><td><a href="Single.aspx?action=Edit&id=<%# Eval("ID") %>">修改</a></td></tr>
</ItemTemplate></asp:Repeater></table>
</asp:Panel>
<asp:Panel ID="PanelAdd" runat="server" Visible="false">
标题：<asp:TextBox ID="txtTitle" runat="server" /><br />
说明：<asp:TextBox ID="txtInfo" runat="server" /><br />
排序：<asp:TextBox ID="txtSort" runat="server" Text="0" /><br />
内容：<uc1:HtmlEdit ID="HtmlEdit1" runat="server" /><br />
<asp:Button ID="bt_sub" runat="server" Text="添加" OnClick="bt_sub_Click" />
<asp:Button ID="BtnUpdate" runat="server" Text="修改" OnClick="BtnUpdate_Click" />
</asp:Panel>
</form>
</body></html>
