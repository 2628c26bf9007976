<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Logout.aspx.cs" Inherits="WebPay.User.Logout" %>
<html><head><meta charset="utf-8" /></head><body><form id="form1" runat="server"></form></body></html>
