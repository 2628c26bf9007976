<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SiteInfo.aspx.cs" Inherits="WebPay.Manage.SiteInfo" %>
<html><head id="Head1" runat="server"><title>网站设置</title></head>
<body><form id="form1" runat="server">
<asp:HiddenField ID="hfnum" runat="server" /><asp:HiddenField ID="kfSave" runat="server" /><asp:HiddenField ID="kfnum" runat="server" /><asp:HiddenField ID="JsSave" runat="server" /><asp:HiddenField ID="hdTemplate" runat="server" />
网站名称：<asp:TextBox ID="txtName" runat="server" /><br />
域名：<asp:TextBox ID="txtDomain" runat="server" /><br />
支付地址：<asp:TextBox ID="txtPayUrl" runat="server" /><br />
联系电话：<asp:TextBox ID="txtPhone" runat="server" /><br />
技术QQ（名称,QQ|名称,QQ）：<asp:TextBox ID="txtJSQQ" runat="server" Columns="60" /><span id="jsqqpanle" runat="server"></span><br />
客服QQ（名称,QQ|名称,QQ）：<asp:TextBox ID="txtKFQQ" runat="server" Columns="60" /><span id="kefu" runat="server"></span><br />
网页底部：<asp:TextBox ID="txtFooter" runat="server" TextMode="MultiLine" Columns="60" /><br />
统计代码：<asp:TextBox ID="txtCode" runat="server" TextMode="MultiLine" Columns="60" /><br />
新用户：<asp:DropDownList ID="ddlstatus" runat="server"><asp:ListItem Value="1">注册即开通</asp:ListItem><asp:ListItem Value="0">注册后审核</asp:ListItem></asp:DropDownList>
开放注册：<asp:DropDownList ID="ddlopen" runat="server"><asp:ListItem Value="1">开放</asp:ListItem><asp:ListItem Value="0">关闭</asp:ListItem></asp:DropDownList><br />
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
</form></body></html>
