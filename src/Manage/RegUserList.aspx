<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RegUserList.aspx.cs" Inherits="WebPay.Manage.RegUserList" %>
<%@ Register TagPrefix="cc1" Namespace="OKXR.Common.SpliterBox" Assembly="WebPay" %>
<html><head><title>注册统计</title></head>
<body><form id="form1" runat="server">
商户ID：<asp:TextBox ID="UidBox" runat="server" /> 类型：<asp:DropDownList ID="AdsTypeList" runat="server" />
日期：<asp:TextBox ID="StimeBox" runat="server" />-<asp:TextBox ID="EtimeBox" runat="server" /> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:BoundField DataField="ID" HeaderText="编号" />
    <asp:BoundField DataField="Uid" HeaderText="商户" />
    <asp:BoundField DataField="UserName" HeaderText="用户名" />
    <asp:BoundField DataField="AdsTypeName" HeaderText="类型" />
    <asp:BoundField DataField="UserStatusName" HeaderText="状态" />
    <asp:BoundField DataField="RegTime" HeaderText="注册时间" />
  </Columns>
</asp:GridView>
<cc1:PBox ID="PBox1" runat="server" OnClick="Spliter_Click" />
</form></body></html>
