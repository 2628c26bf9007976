<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FindPwd.aspx.cs" Inherits="WebPay.FindPwd" %>
<form id="form1" runat="server"></form>
