<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Promotion.aspx.cs" Inherits="WebPay.User.Promotion" %>
<html><head><meta charset="utf-8" /><title>推广链接</title></head>
<body style="font-size:12px">
<form id="form1" runat="server">
<p>您的推广地址：<a href="<%=userurl %>" target="_blank"><%=userurl %></a></p>
<p>推广包（充值页面与广告选择页）：<asp:Button ID="Button1" runat="server" Text="下载推广包" OnClick="Button1_Click" /></p>
<h4>广告代码</h4>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>广告</th><th>尺寸</th><th>预览</th><th>代码</th></tr>
<asp:Repeater ID="adlist" runat="server"><ItemTemplate>
<tr><td><%#Eval("Title") %></td><td><%#Eval("GetPhotoXY") %></td><td><img src="<%#Eval("AdsPicPath") %>" width="<%#Eval("SizeX") %>" height="<%#Eval("SizeY") %>" /></td>
<td><textarea cols="60" rows="3" readonly="readonly">&lt;iframe src="<%=_url %>User/Show.aspx?PCID=<%#Eval("PicId") %>|<%=UserId %>|<%=_gid %>" width="<%#Eval("SizeX") %>" height="<%#Eval("SizeY") %>" frameborder="0" scrolling="no"&gt;&lt;/iframe&gt;</textarea></td></tr>
</ItemTemplate></asp:Repeater>
</table>
</form>
</body></html>
