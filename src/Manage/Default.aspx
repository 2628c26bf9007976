<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="WebPay.Manage.Default" %>
<html><head><title>后台管理</title></head>
<frameset rows="40,*">
  <frame src="Top.aspx" name="topFrame" />
  <frameset cols="180,*">
    <frame src="Left.aspx" name="leftFrame" />
    <frame src="SheZhi.aspx" name="main" />
  </frameset>
</frameset>
</html>
