<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserDayData.aspx.cs" Inherits="WebPay.User.UserDayData" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
    <link rel="stylesheet" href="/Module/bootstrap/css/bootstrap.min.css" />
    <script type="text/javascript" src="/Module/jQuery/jquery.min.js"></script>
    <script type="text/javascript" src="/Module/bootstrap/js/bootstrap.min.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <div class="container">
      <table width="100%" cellpadding="3" cellspacing="1" class="table-bordered table-striped">
        <tbody>
          <tr>
            <td width="100%"><span>开始日期：</span>
              <asp:TextBox ID="StimeBox" 
                        Width="120px" runat="server" class="Wdate" onFocus="WdatePicker({errDealMode:-1})" /><span>结束日期：</span>
              <asp:TextBox ID="EtimeBox" 
                        Width="120px" runat="server" class="Wdate" onFocus="WdatePicker({errDealMode:-1})" />
              <asp:Button ID="Button1" 
                        runat="server" Text="查询" OnClick="Button1_Click" class="Button" /></td>
          </tr>
          <tr>
            <td align="center"><div>
              <asp:GridView ID="GridView2" runat="server" AllowSorting="True" 
                            AutoGenerateColumns="False" AllowPaging="True" width="100%" OnPageIndexChanging="GridView2_PageIndexChanging" OnSorting="GridView2_Sorting" 
                            cellpadding="0" cellspacing="0" 
                  class="table table-condensed table-hover table-bordered table-striped" border="1">
                <RowStyle CssClass="KMTableRow" HorizontalAlign="Center" VerticalAlign="Middle" />
                <Columns>
                  <asp:BoundField DataField="AdsID" HeaderText="应用编号" ReadOnly="True" 
                                    SortExpression="AdsID" />
                  <asp:BoundField DataField="Title" HeaderText="广告名称" SortExpression="Title" />
                  <asp:BoundField DataField="Date" HeaderText="日期" SortExpression="Date" 
                                    DataFormatString="{0:d}" />
                  <asp:BoundField DataField="ShowNumber" HeaderText="展示数" 
                                    SortExpression="ShowNumber">
                    <ItemStyle HorizontalAlign="Right" />
                  </asp:BoundField>
                  <asp:BoundField DataField="ClickNumber" HeaderText="点击数" 
                                    SortExpression="ClickNumber">
                    <ItemStyle HorizontalAlign="Right" />
                  </asp:BoundField>
                  <asp:BoundField DataField="Earning" HeaderText="收入" SortExpression="Earning">
                    <ItemStyle HorizontalAlign="Right" />
                  </asp:BoundField>
                </Columns>
                <FooterStyle CssClass="last" BackColor="#FFFFCC" ForeColor="#330099" />
                <PagerSettings FirstPageText="<<首页" Mode="NextPrevious" NextPageText="下一页>>" 
                                PageButtonCount="8" PreviousPageText="<<上一页>>" />
                <PagerStyle CssClass="pagination" HorizontalAlign="Right" />
                <HeaderStyle BackColor="tomato" ForeColor="white" Font-Bold="True" />
              </asp:GridView>
            </div></td>
          </tr>
        </tbody>
      </table>
    </div>
    </form>
</body>
</html>
