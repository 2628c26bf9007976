<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="WebPay.User.Default" %>
<html><head><meta charset="utf-8" /><title>会员中心</title></head>
<frameset rows="60,*,30" frameborder="0">
  <frame name="top" src="Top.aspx" scrolling="no" />
  <frameset cols="160,*">
    <frame name="left" src="Left.aspx" />
    <frame name="main" src="Index.aspx" />
  </frameset>
  <frame name="down" src="Down.aspx" scrolling="no" />
</frameset>
</html>
