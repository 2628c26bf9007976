<%@ Page Language="C#" AutoEventWireup="true" Trace="false" CodeBehind="List.aspx.cs" Inherits="WebPay.Manage.Ads.List" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>应用列表</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
          <tr>
            <td background="/images/s1.gif"><span class="Reverse">&gt;&gt;&gt; 应用列表</span></td>
          </tr>
        </table>
        <table style="width: 100%; background-color: #FFFFFF" cellpadding="3" cellspacing="1">
            <tr style="background-color: #C5D3C3">
                <td style="background-color: #ECF6EC">
                    应用类型：<asp:DropDownList ID="AdsTypeList" runat="server">
                    </asp:DropDownList>
                        &nbsp;
                        展示方式：<asp:DropDownList ID="ShowStyleList" runat="server">
                        </asp:DropDownList>
                    应用状态：<asp:DropDownList ID="AdsStatusList" runat="server">
                    </asp:DropDownList>
                    搜索条件：
                    <asp:DropDownList ID="SeachType" runat="server">
                        <asp:ListItem Value="999">—请选择—</asp:ListItem>
                        <asp:ListItem Value="Title">应用名</asp:ListItem>
                        <asp:ListItem Value="AdsID">应用ID</asp:ListItem>
                        <asp:ListItem Value="ID">应用编号</asp:ListItem>
                        <asp:ListItem Value="UserName">所属用户</asp:ListItem>
                    </asp:DropDownList>
                    <asp:TextBox ID="KeyWords" runat="server"></asp:TextBox><asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></td>
            </tr>
            <tr>
                <td align="center" style="background-color: #FFFFFF">
                    <asp:GridView ID="GridView1" runat="server" AllowSorting="True" AutoGenerateColumns="False"
                        BackColor="White" BorderColor="#CC9966" BorderStyle="None" BorderWidth="1px" 
                        CellPadding="4" OnPageIndexChanging="GridView1_PageIndexChanging" 
                        PageSize="20" Width="100%">
                        <RowStyle CssClass="KMTableRow" HorizontalAlign="Center" VerticalAlign="Middle" />
                        <Columns>
                            <asp:BoundField DataField="ID" HeaderText="编号" SortExpression="ID">
                                <ItemStyle HorizontalAlign="Center" Width="80px" />
                            </asp:BoundField>
                            <asp:BoundField DataField="AdsID" HeaderText="应用ID" SortExpression="AdsID">
                                <ItemStyle HorizontalAlign="Center" />
                            </asp:BoundField>
                            <asp:BoundField DataField="Title" HeaderText="广告名称" SortExpression="Title" />
                            <asp:BoundField DataField="AdsTypeName" HeaderText="App类型" ReadOnly="True" 
                                SortExpression="AdsTypeName">
                                <ItemStyle HorizontalAlign="Center" />
                            </asp:BoundField>
                            <asp:BoundField DataField="ShowStyleName" HeaderText="展示方式" 
                                SortExpression="ShowStyleName">
                                <ItemStyle HorizontalAlign="Center" />
                            </asp:BoundField>
                            <asp:BoundField DataField="StatusText" HeaderText="应用状态" HtmlEncode="False"
                                SortExpression="StatusText" />
                            <asp:BoundField DataField="Price" HeaderText="单价" SortExpression="Price" />
                            <asp:BoundField DataField="DayShow" HeaderText="日展示限" SortExpression="DayShow">
                                <ItemStyle HorizontalAlign="Right" />
                            </asp:BoundField>
                            <asp:HyperLinkField DataTextField="ShowNumber" HeaderText="展示数" 
                                SortExpression="ShowNumber" 
                                DataNavigateUrlFormatString="/manage/DayData.aspx?Pid={0}">
                                <ItemStyle HorizontalAlign="Right" />
                            </asp:HyperLinkField>
                            <asp:BoundField DataField="ClickNumber" HeaderText="点击数" DataFormatString="{0:N0}"
                                    SortExpression="ClickNumber">
                                </asp:BoundField>
                            <asp:HyperLinkField DataNavigateUrlFields="ID" DataNavigateUrlFormatString="EditDay.aspx?ID={0}" 
                                HeaderText="设置单价" Text="设置单价">
                                <ItemStyle HorizontalAlign="Center" />
                            </asp:HyperLinkField>
                            <asp:HyperLinkField DataNavigateUrlFields="ID" DataNavigateUrlFormatString="EditAds.aspx?AdsId={0}" 
                                HeaderText="修改" Text="修改">
                                <ItemStyle HorizontalAlign="Center" />
                            </asp:HyperLinkField>
                            <asp:HyperLinkField DataNavigateUrlFields="ID" DataNavigateUrlFormatString="List.aspx?ID={0}&amp;cmd=status" 
                                HeaderText="上下架" Text="上下架">
                                <ItemStyle HorizontalAlign="Center" />
                            </asp:HyperLinkField>
                            <asp:HyperLinkField DataNavigateUrlFields="ID" DataNavigateUrlFormatString="List.aspx?ID={0}&amp;cmd=del" 
                                HeaderText="删除" Text="删除">
                                <ItemStyle HorizontalAlign="Center" />
                            </asp:HyperLinkField>
                        </Columns>
                        <FooterStyle BackColor="#FFFFCC" ForeColor="#330099" />
                        <PagerStyle  />
                        <HeaderStyle BackColor="#FFFFCC" Font-Bold="True" ForeColor="#663399" />
                        <SelectedRowStyle BackColor="#FFCC66" Font-Bold="True" ForeColor="#663399" />
                    </asp:GridView>
                </td>
            </tr>
        </table>
    </div>
    </form>
</body>
</html>
