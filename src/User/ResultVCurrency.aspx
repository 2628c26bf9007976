<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebPay.User.ResultVCurrency" %>
<html><head><meta charset="utf-8" /><title>手工充值</title>
<script type="text/javascript">function selectValue() { document.getElementById("txtBiLi").value = document.getElementById("ddlpayType").value.split(",")[0]; }</script></head>
<body>
<form id="form1" runat="server">
分区：<asp:TextBox ID="txtmdname" runat="server" ReadOnly="true" /><br />
充值方式：<asp:DropDownList ID="ddlpayType" runat="server" /> 赠送比例：<asp:TextBox ID="txtBiLi" runat="server" Width="40" />%<br />
游戏账号：<asp:TextBox ID="TxtUser" runat="server" /><br />
金额：<asp:TextBox ID="TxtMoney" runat="server" /><br />
<asp:Button ID="BtnSend" runat="server" Text="发送" OnClick="BtnSend_Click" /> <a href="MirDivisionManage.aspx">返回</a>
</form>
</body></html>
