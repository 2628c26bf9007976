<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PayList.aspx.cs" Inherits="WebPay.Manage.PayList" %>
<%@ Register TagPrefix="cc1" Namespace="OKXR.Common.SpliterBox" Assembly="WebPay" %>
<html><head><title>充值订单</title></head>
<body><form id="form1" runat="server">
商户ID：<asp:TextBox ID="UidBox" runat="server" /> 状态：<asp:DropDownList ID="StatusList" runat="server" />
时间：<asp:TextBox ID="StimeBox" runat="server" /> 至 <asp:TextBox ID="EtimeBox" runat="server" />
<asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:BoundField DataField="ID" HeaderText="编号" />
    <asp:BoundField DataField="Uid" HeaderText="商户ID" />
    <asp:BoundField DataField="UserName" HeaderText="商户" />
    <asp:BoundField DataField="AdsID" HeaderText="广告ID" />
    <asp:BoundField DataField="Money" HeaderText="金额" />
    <asp:BoundField DataField="UserType" HeaderText="类型" />
    <asp:BoundField DataField="PayStatus" HeaderText="状态" />
    <asp:BoundField DataField="AddTime" HeaderText="时间" />
  </Columns>
</asp:GridView>
<cc1:PBox ID="PBox1" runat="server" OnClick="Spliter_Click" />
</form></body></html>
