<%@ Page Language="C#" MasterPageFile="master.Master" AutoEventWireup="true" CodeBehind="PayMoney.aspx.cs" Inherits="WebPay.Manage.PayMoney" Title="管理中心" %>

<asp:Content ID="Content1" ContentPlaceHolderID="path" runat="server">
	&gt;&gt;&gt;支付金额管理 
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table style="width: 100%; background-color: #FFFFFF" cellpadding="3" cellspacing="1">
            <tr style="background-color: #C5D3C3">
                <td style="background-color: #ECF6EC">
                    支付状态：<asp:DropDownList ID="StatusList" runat="server">
                    </asp:DropDownList>
                    搜索条件：
                    <asp:DropDownList ID="SeachType" runat="server">
                        <asp:ListItem Value="999">—请选择—</asp:ListItem>
                        <asp:ListItem Value="AdsID">应用ID</asp:ListItem>
                        <asp:ListItem Value="ID">应用编号</asp:ListItem>
                    </asp:DropDownList>
                    <asp:TextBox ID="KeyWords" runat="server"></asp:TextBox><asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" />
                    <asp:Button ID="Button2" runat="server" Text="导出EXCEL" OnClick="Button2_Click" />
                    <a href="PayMoney.aspx?Status=0" style="color:Red">点击此处查看 审核通过未结算的</a>
                    <a href="PayMoneyjilu.aspx" style="color:Red">查看已经结算的支出记录</a>
                    <asp:Button ID="Button3" runat="server" Text="结算所有选中" onclick="btnallzf" 
                        onclientclick="return checkGrid()"  />
                </td>
            </tr>
            <tr>
                <td align="center" style="background-color: #FFFFFF">
                    <table width="100%" border="1" cellspacing="0" cellpadding="0">
                    <thead>
                    <tr>
                        <td height="28" align="center" class="td2"><div align="center">
                            <input id="chkAll" type="checkbox" onclick="chkAll_onclick()" name="chkAll" 
                                title="全部选中"/>
                        </div></td>
                        <td height="28" align="center" class="td2"><div align="center"><strong><font color="#FF0000">编号</font></strong></div></td>
                        <td align="center" class="td2"><div align="center"><strong><font color="#FF0000">帐户</font></strong></div></td>
                        <td align="center" class="td2"><div align="center"><strong><font color="#FF0000">账户名</font></strong></div></td>
                        <td align="center" class="td2"><div align="center"><strong><font color="#FF0000">提交日期</font></strong></div></td>
                        <td align="center" class="td2"><div align="center"><strong><font color="#FF0000">交易金额</font></strong></div></td>
                        <td align="center" class="td2"><div align="center"><strong><font color="#FF0000">实缴金额</font></strong></div></td>
                        <td align="center" class="td2"><div align="center"><strong><font color="#FF0000">状态</font></strong></div></td>
                    </tr>
                    </thead>
                    <asp:Repeater ID="Repeater1" runat="server">
                    <ItemTemplate>
                      <tbody class="tbody">
                        <tr class="trbg1" >
                          <td height="28" align="center"><input name="ischecked" type="checkbox" id="ischecked" value='<%# Eval("ID") %>'></td>
                          <td width="8%" align="center"><div align="center"><%# Eval("ID")%></div></td>
                          <td width="16%" align="center"><div align="center"><%# Eval("UserName")%></div></td>
                          <td width="13%" align="center" ><div align="center"><%# Eval("PayeeName")%></div></td>
                          <td width="19%" align="center"><div align="center"><%# Eval("AddTime", "{0:d}")%></div></td>
                          <td width="13%" align="center"><div align="center"><%# Eval("Money", "{0:#0.00}")%></div></td>
                          <td width="13%" align="center" ><div align="center"><%# Convert.ToDecimal(Eval("Money")) - Convert.ToDecimal(Eval("Tax", "{0:#0.00}")) - Convert.ToDecimal(Eval("Charges", "{0:#0.00}"))%></div></td>
                          <td width="18%" align="center" ><div align="center"><strong><%#Eval("StatusText")%></strong></div></td>
                        </tr>
                      </tbody>
                      </ItemTemplate>
                    </asp:Repeater>
                  </table>
                
                </td>
            </tr>
        </table>
</asp:Content>
