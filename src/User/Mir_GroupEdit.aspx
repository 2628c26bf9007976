<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.Mir_GroupEdit" %>
<html><head><title>编辑分组</title></head>
<body>
<form id="form1" runat="server">
分组名称：<asp:TextBox ID="txtG_Name" runat="server" /><br />
网站名称：<asp:TextBox ID="txtG_WebName" runat="server" /><br />
网站地址：<asp:TextBox ID="txtG_Url" runat="server" /><br />
<asp:Button ID="btnok" runat="server" Text="保存" OnClick="btnok_Click" /> <a href="Mir_Group.aspx">返回</a>
</form>
</body></html>
