<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Reg.aspx.cs" Inherits="WebPay.User.Reg" %>
<form id="form1" runat="server"><asp:HiddenField ID="regbox" runat="server" Value="注册成功！" /></form>
