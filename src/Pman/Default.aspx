<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="WebPay.Pman.Default" %>
<html><head><meta charset="utf-8" /><title>推广员中心<%=welcome %></title></head>
<frameset rows="40,*" frameborder="0">
  <frame name="top" src="Top.aspx" scrolling="no" />
  <frameset cols="160,*">
    <frame name="left" src="Left.aspx" />
    <frame name="main" src="<%=url %>" />
  </frameset>
</frameset>
</html>
