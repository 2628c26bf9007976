<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Logout.aspx.cs" Inherits="WebPay.Manage.Logout" %>
<html><head><title>退出</title></head><body><form id="form1" runat="server"></form></body></html>
