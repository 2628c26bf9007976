<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Loading.aspx.cs" Inherits="WebPay.Loading" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>正在加载</title></head>
<body><p>正在加载，请稍候……</p></body>
</html>
