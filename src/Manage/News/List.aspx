<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="List.aspx.cs" Inherits="WebPay.Manage.News.List" %>
<html><head><title>新闻列表</title></head>
<body><form id="form1" runat="server">
分类：<asp:DropDownList ID="ddl_type" runat="server"><asp:ListItem Value="0">全部</asp:ListItem></asp:DropDownList>
<asp:Button ID="Button1" runat="server" Text="查看" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="发布今日提现已出款通知" OnClick="Button2_Click" />
<a href="Index.aspx">发布新闻</a>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" OnPageIndexChanging="GridView1_PageIndexChanging">
  <Columns>
    <asp:BoundField DataField="NewsID" HeaderText="编号" />
    <asp:BoundField DataField="NewsTitle" HeaderText="标题" />
    <asp:BoundField DataField="TypeName" HeaderText="分类" />
    <asp:BoundField DataField="AddTime" HeaderText="时间" />
    <asp:TemplateField><ItemTemplate><a href="Index.aspx?cmd=edit&amp;ID=<%# Eval("NewsID") %>">修改</a></ItemTemplate></asp:TemplateField>
    <asp:TemplateField><ItemTemplate><a href="List.aspx?cmd=del&amp;ID=<%# Eval("NewsID") %>">删除</a></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
</form></body></html>
