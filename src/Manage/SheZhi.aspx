<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SheZhi.aspx.cs" Inherits="WebPay.Manage.SheZhi" %>
<html><head><title>设置</title></head><body>欢迎使用后台管理，请从左侧菜单选择要进行的操作。</body></html>
