<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="background_Template.aspx.cs" Inherits="WebPay.Manage.background_Template" %>
<html><head><title>模板管理</title></head>
<body><form id="myForm" runat="server">
模板：<asp:DropDownList ID="TemplateType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="TemplateType_SelectedIndexChanged" />
<h4>首页模板</h4>
<asp:Repeater ID="replist" runat="server"><ItemTemplate>
<%# Eval("Type") %> (<%# Eval("FileName") %>) <a href="Edit_Template.aspx?file=<%# Eval("TemplateColumn") %>/<%# Eval("FileName") %>">编辑</a> <a href="<%# Eval("T_url") %>" target="_blank">预览</a><br />
</ItemTemplate></asp:Repeater>
<h4>单页及其他模板</h4>
<asp:Repeater ID="repSingle" runat="server"><ItemTemplate>
<%# Eval("F_Group") %>：<%# Eval("Type") %> (<%# Eval("FileName") %>) <a href="Edit_Template.aspx?file=<%# Eval("TemplateColumn") %>/<%# Eval("FileName") %>">编辑</a> <a href="<%# Eval("T_url") %>" target="_blank">预览</a><br />
</ItemTemplate></asp:Repeater>
</form></body></html>
