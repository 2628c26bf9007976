<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReadNews.aspx.cs" Inherits="WebPay.User.ReadNews" %>
<html><head><meta charset="utf-8" /><title><%=mstitle %></title></head>
<body style="font-size:12px"><h3><%=mstitle %></h3><div><%=mscontent %></div></body></html>
