<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Partner.aspx.cs" Inherits="WebPay.dranelia.Partner" %>
