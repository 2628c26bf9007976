<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SiteInfo.aspx.cs" Inherits="WebPay.Pman.SiteInfo" %>
<html><head id="Head1" runat="server"><meta charset="utf-8" /><title>站点设置</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<asp:HiddenField ID="JsSave" runat="server" /><asp:HiddenField ID="hfnum" runat="server" /><asp:HiddenField ID="kfSave" runat="server" /><asp:HiddenField ID="kfnum" runat="server" />
<asp:HiddenField ID="hdTemplate" runat="server" Value="1" />
<p>网站名称：<asp:TextBox ID="txtName" runat="server" />　域名：<asp:TextBox ID="txtDomain" runat="server" OnTextChanged="txtDomain_TextChanged" />（不带 http://）</p>
<p>支付地址：<asp:TextBox ID="txtPayUrl" runat="server" />　联系电话：<asp:TextBox ID="txtPhone" runat="server" /></p>
<p>Logo 路径（gif）：<asp:TextBox ID="txtlogpaht" runat="server" />　模板：<select onchange="document.getElementById('hdTemplate').value=this.value"><option value="1">默认模板</option></select></p>
<p>技术QQ（名称,QQ|名称,QQ）：<asp:TextBox ID="txtJSQQ" runat="server" Width="300" /></p><div id="jsqqpanle" runat="server"></div>
<p>客服QQ（名称,QQ|名称,QQ）：<asp:TextBox ID="txtKFQQ" runat="server" Width="300" /></p><div id="kefu" runat="server"></div>
<p>底部版权：<asp:TextBox ID="txtFooter" runat="server" TextMode="MultiLine" Rows="2" Columns="60" /></p>
<p>统计代码：<asp:TextBox ID="txtCode" runat="server" TextMode="MultiLine" Rows="2" Columns="60" /></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
</form>
</body></html>
