<%@ Page Language="C#" MasterPageFile="MasterPage.master" AutoEventWireup="true" CodeBehind="Index.aspx.cs" Inherits="WebPay.Manage.News.Index" Title="发布新闻" %>
<%@ Register Src="Controls/HtmlEdit.ascx" TagName="HtmlEdit" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="NewsID" runat="server" />
分类：<asp:DropDownList ID="ddl_type" runat="server" /><br />
标题：<asp:TextBox ID="tb_title" runat="server" Columns="60" />
<asp:CheckBox ID="cb_red" runat="server" Text="推荐" /> <asp:CheckBox ID="cb_top" runat="server" Text="置顶" /><br />
时间：<asp:TextBox ID="tb_Time" runat="server" /><br />
<uc1:HtmlEdit ID="HtmlEdit1" runat="server" /><br />
<asp:Button ID="bt_sub" runat="server" Text="保存" OnClick="bt_sub_Click" />
</asp:Content>
