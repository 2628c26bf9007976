<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Left.aspx.cs" Inherits="WebPay.User.Left" %>
<html><head><meta charset="utf-8" /><title>菜单</title><style>body{font-size:12px}a{display:block;margin:3px 0}</style></head>
<body>
<h4>账户</h4>
<a href="Index.aspx" target="main">会员首页</a>
<a href="Index2.aspx" target="main">今日概况</a>
<a href="UsersInfo.aspx" target="main">账户信息</a>
<a href="PassWord.aspx" target="main">修改密码</a>
<a href="Settlement.aspx" target="main">结算费率</a>
<h4>分区</h4>
<a href="MirDivisionManage.aspx" target="main">分区管理</a>
<a href="MirDivision_add.aspx" target="main">添加分区</a>
<a href="game/mir3list.aspx" target="main">传奇3分区</a>
<a href="game/moyulist.aspx" target="main">魔域分区</a>
<a href="game/zxlist.aspx" target="main">诛仙分区</a>
<a href="game/aulist.aspx" target="main">劲舞团分区</a>
<a href="Mir_Group.aspx" target="main">分组管理</a>
<a href="ResultVCurrency.aspx" target="main">手工充值</a>
<a href="MirSend_all.aspx" target="main">整区补发</a>
<a href="SendErrList.aspx" target="main">失败补发</a>
<a href="SendMsg_list.aspx" target="main">发送记录</a>
<h4>财务</h4>
<a href="FillMoneyList.aspx" target="main">充值记录</a>
<a href="GetMoney.aspx" target="main">申请提现</a>
<a href="user_pay.aspx" target="main">提现记录</a>
<h4>统计</h4>
<a href="Mir_DayCount.aspx" target="main">分区统计</a>
<a href="GroupConut.aspx" target="main">分组统计</a>
<a href="PayConut3.aspx" target="main">充值方式金额</a>
<a href="PayConut2.aspx" target="main">充值方式笔数</a>
<a href="UserPayTop.aspx" target="main">玩家排行</a>
<a href="ChartPies.aspx" target="main">分区收入饼图</a>
<a href="UserDayData.aspx" target="main">广告统计</a>
<a href="Promotion.aspx" target="main">推广链接</a>
<h4>&nbsp;</h4>
<a href="Logout.aspx" target="main">退出登录</a>
</body></html>
