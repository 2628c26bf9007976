<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Down.aspx.cs" Inherits="WebPay.User.Down" %>
<html><head><meta charset="utf-8" /></head><body style="font-size:12px;text-align:center">会员中心</body></html>
