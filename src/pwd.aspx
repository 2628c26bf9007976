<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pwd.aspx.cs" Inherits="WebPay.Pwd" %>
<form id="form1" runat="server"></form>
