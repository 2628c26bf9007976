<%@ Page Language="C#" %>
<html><head><meta charset="utf-8" /><title>菜单</title><style>body{font-size:12px}a{display:block;margin:3px 0}</style></head>
<body>
<h4>账户</h4>
<a href="PmanIndex.aspx" target="main">推广员首页</a>
<a href="UsersInfo.aspx" target="main">账户信息</a>
<a href="PassWord.aspx" target="main">修改密码</a>
<a href="Settlement.aspx" target="main">结算费率</a>
<a href="SiteInfo.aspx" target="main">站点设置</a>
<h4>商户</h4>
<a href="UserList.aspx" target="main">下属商户</a>
<a href="AddReg.aspx" target="main">添加商户</a>
<a href="Pro_regcode.aspx" target="main">推广链接</a>
<h4>订单与统计</h4>
<a href="CPSCount.aspx?status=0" target="main">全部订单</a>
<a href="CPSCount.aspx?status=2" target="main">成功订单</a>
<a href="CPSCount.aspx?status=3" target="main">扣量订单</a>
<a href="liststaffpf.aspx" target="main">提成报表</a>
<a href="DayCount.aspx" target="main">每日统计</a>
<a href="GMDayCount.aspx" target="main">商户统计</a>
<a href="Mir_DayCount.aspx" target="main">分区统计</a>
<a href="GroupConut.aspx" target="main">分组统计</a>
<a href="LineCount.aspx" target="main">时段统计</a>
<h4>财务</h4>
<a href="Getmoney.aspx" target="main">申请提现</a>
<a href="PayLog.aspx" target="main">提现记录</a>
</body></html>
