<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Admins.aspx.cs" Inherits="WebPay.Manage.Admins" %>
<html><head><title>管理员</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" OnPageIndexChanging="GridView1_PageIndexChanging">
  <Columns>
    <asp:BoundField DataField="ID" HeaderText="编号" />
    <asp:BoundField DataField="UserName" HeaderText="用户名" />
    <asp:BoundField DataField="RelName" HeaderText="姓名" />
    <asp:BoundField DataField="LevelText" HeaderText="级别" />
    <asp:HyperLinkField DataNavigateUrlFields="ID" DataNavigateUrlFormatString="Admins.aspx?cmd=edit&amp;ID={0}" Text="修改" />
    <asp:HyperLinkField DataNavigateUrlFields="ID" DataNavigateUrlFormatString="Admins.aspx?cmd=del&amp;ID={0}" Text="删除" />
  </Columns>
</asp:GridView>
用户名：<asp:TextBox ID="UserNameBox" runat="server" /><br />
密码：<asp:TextBox ID="PassWordBox" runat="server" TextMode="Password" /><br />
姓名：<asp:TextBox ID="RelNameBox" runat="server" /><br />
级别：<asp:DropDownList ID="LevelList" runat="server" /><br />
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
</form>
</body></html>
