<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Left.aspx.cs" Inherits="WebPay.Manage.Left" %>
<html><head><title>菜单</title><base target="main" /></head>
<body>
<b>系统</b><br />
<a href="SiteInfo.aspx">网站设置</a><br />
<a href="Admins.aspx">管理员</a><br />
<a href="ChangePassWord.aspx">修改密码</a><br />
<a href="Paykey.aspx">网站授权</a><br />
<a href="SetCahce.aspx">缓存</a><br />
<a href="SheZhi.aspx">设置首页</a><br />
<b>内容</b><br />
<a href="News/Index.aspx">发布新闻</a><br />
<a href="News/List.aspx">新闻列表</a><br />
<a href="News/demo.aspx">编辑器演示</a><br />
<a href="Single.aspx?action=List">单页标签</a><br />
<a href="Single.aspx?action=Add">添加标签</a><br />
<a href="background_Template.aspx">模板管理</a><br />
<a href="CreateTemplate.aspx">下载模板</a><br />
<a href="Logoup.aspx">上传Logo</a><br />
<a href="Ads/List.aspx">广告列表</a><br />
<a href="Ads/AddAd.aspx">添加广告</a><br />
<a href="Mir_Group.aspx">区组</a><br />
<b>商户</b><br />
<a href="User/UserList.aspx">商户列表</a><br />
<a href="User/Add.aspx">批量添加商户</a><br />
<a href="User/AgeUser.aspx">代理列表</a><br />
<a href="User/WebSiteList.aspx">商户网站</a><br />
<b>财务</b><br />
<a href="PayMoney.aspx">提现处理</a><br />
<a href="PayMoneyjilu.aspx">提现记录</a><br />
<a href="GetDayMoney.aspx">批量结算</a><br />
<a href="PayList.aspx">充值订单</a><br />
<a href="Pay_PriceMan.aspx">费率管理</a><br />
<a href="ViewPrice.aspx?Pri_Type=0">会员费率</a><br />
<a href="PayKey_List.aspx">支付接口</a><br />
<b>订单与统计</b><br />
<a href="CPSCount.aspx">订单查询</a><br />
<a href="Kou_List.aspx">扣量列表</a><br />
<a href="DayCount.aspx">日统计</a><br />
<a href="GMDayCount.aspx">商户日统计</a><br />
<a href="RecentCount.aspx">近日统计</a><br />
<a href="RegUserList.aspx">注册统计</a><br />
<a href="SendErrList.aspx">发送失败</a><br />
<a href="GameModelManage.aspx">游戏币映射</a><br />
<a href="Edit_GameModel.aspx">添加映射</a><br />
<a href="Data_bei.aspx">数据备份</a><br />
<a href="Delete_fill.aspx">清理充值记录</a><br />
<br /><a href="Logout.aspx" target="_top">退出</a>
</body></html>
