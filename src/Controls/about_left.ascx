<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="about_left.ascx.cs" Inherits="WebPay.Controls.about_left" %>
<div class="box about"><h2>关于我们</h2>
<p><a href="/dranelia/Default.aspx">关于我们</a> <a href="/dranelia/Agent.aspx">代理加盟</a> <a href="/dranelia/Join.aspx">加入我们</a> <a href="/dranelia/Partner.aspx">合作伙伴</a>
<a href="/Contact.aspx">联系方式</a> <a href="/Join.aspx">注册协议</a> <a href="/Rule.aspx">服务条款</a> <a href="/StateSM.aspx">免责声明</a></p>
</div>
